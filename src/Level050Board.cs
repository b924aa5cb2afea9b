/*
 * Plays the board's "Move" animation on the first tap, then turns off its collider so it reacts
 * only once.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level050Board : MonoBehaviour, IPointerClickHandler{

    public void OnPointerClick(PointerEventData eventData) {

        gameObject.GetComponent<Animator>().SetTrigger("Move");
        gameObject.GetComponent<Collider2D>().enabled = false;

    }

}
