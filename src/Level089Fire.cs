/*
 * Swaps the selected pliers for the hot pliers. The pliers leave the inventory and the hot pliers
 * fade in, and the hot pliers' collider is turned on only after the one-second fade ends. A tap
 * with any other item, or with nothing selected, does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level089Fire : MonoBehaviour, IPointerClickHandler {

    public Entity pliersEntity;
    public Entity hotPliersEntity;
    public AudioClip sound;

    public void OnPointerClick(PointerEventData eventData) {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (cell != null && cell.GetEntity().Equals(pliersEntity)) {
            cell.Clean();
            AudioManager.Instance.PlaySound(sound);
            hotPliersEntity.GetComponent < SpriteRenderer > ().DOFade(1, 1).OnComplete(() => {
                hotPliersEntity.GetComponent < BoxCollider2D > ().enabled = true;
            });
        }
    }
}
