/*
 * On its first tap the opened box grows the field to full scale over 1 s and turns off its own
 * collider.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level052BoxOpened : MonoBehaviour, IPointerClickHandler {

    public GameObject field;

    public void OnPointerClick(PointerEventData eventData) {

        gameObject.GetComponent<Collider2D>().enabled = false;
        field.transform.DOScale(1f, 1f);

    }

}
