/*
 * Opens the box with the required entity: the item is consumed, and near-instant fades hide the
 * closed sprite and show the opened box and the TNT. When the opened sprite's fade completes, the
 * closed object is deactivated and the colliders on the opened box and the TNT are enabled so they
 * can be clicked.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level083Box : MonoBehaviour, IPointerClickHandler {

    // Entity tnt
    public Entity requiredEntity;

    // spriter renderers
    public SpriteRenderer closedRenderer;
    public SpriteRenderer openedRenderer;
    public SpriteRenderer tntRenderer;

    // audio to play when user hit box
    public AudioClip hitBoxSound;


    // OnPointerClicked
    public void OnPointerClick(PointerEventData eventData) {
        var cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (cell != null && cell.GetEntity().Equals(requiredEntity)) {
            cell.Clean();
            
            closedRenderer.DOFade(0, 0.01f);
            tntRenderer.DOFade(1, 0.01f);
            AudioManager.Instance.PlaySound(hitBoxSound);
            openedRenderer.DOFade(1, 0.01f).OnComplete(()=> {
                closedRenderer.gameObject.SetActive(false);
                openedRenderer.GetComponent<BoxCollider2D>().enabled = true;
                tntRenderer.gameObject.GetComponent<BoxCollider2D>().enabled = true;
            });
        }
    }
}
