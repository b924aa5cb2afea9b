/*
 * Clearing the alga needs the selected inventory item to be the required entity; that item is
 * consumed, the collider is disabled and the sprite fades out over one second.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level078Alga : MonoBehaviour, IPointerClickHandler {

    // Entity to clean
    public Entity requiredEntity;

    public void OnPointerClick(PointerEventData eventData) {

        var cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (cell != null && cell.GetEntity().Equals(requiredEntity)) {
            cell.Clean();
            GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<SpriteRenderer>().DOFade(0, 1);
        }
    }
}
