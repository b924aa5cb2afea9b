/*
 * A single tap fires "Show" on a separate tip animator and disables this collider, so the tip is
 * shown once.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level050Tip : MonoBehaviour, IPointerClickHandler {

    public Animator tipAnimator;

    public void OnPointerClick(PointerEventData eventData) {

        tipAnimator.SetTrigger("Show");
        gameObject.GetComponent<Collider2D>().enabled = false;

    }

}
