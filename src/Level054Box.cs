/*
 * On its first tap the box enables the handle, shows the handle's parent and grows it to full size
 * over 0.5 s, then turns off its own collider.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level054Box : MonoBehaviour, IPointerClickHandler {

    public Level054Handle handle;
    public void OnPointerClick(PointerEventData eventData) {

        // Enabling the handle starts its Update timer, which drives the light puzzle.
        handle.enabled = true;
        handle.transform.parent.gameObject.SetActive(true);
        handle.gameObject.transform.parent.DOScale(1f, 0.5f);
        GetComponent<Collider2D>().enabled = false;

    }

}
