/*
 * Quenches the selected pliers. They leave the inventory, and smoke fades in, then fades out
 * during the second second while it rises two units. The key fades in and its collider is turned
 * on when that fade ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level089Water : MonoBehaviour, IPointerClickHandler {

    public Entity pliersEntity;
    public Entity key;
    public SpriteRenderer smoke;
    public AudioClip sound;

    public void OnPointerClick(PointerEventData eventData) {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (cell != null && cell.GetEntity().Equals(pliersEntity)) {
            cell.Clean();
            smoke.DOFade(1, 1);
            smoke.DOFade(0, 1).SetDelay(1);
            // The target height is read now, two units above the smoke's current local y.
            smoke.transform.DOLocalMoveY(smoke.transform.localPosition.y + 2, 2);
            AudioManager.Instance.PlaySound(sound);
            key.GetComponent < SpriteRenderer > ().DOFade(1, 1).OnComplete(() => {
                key.GetComponent < BoxCollider2D > ().enabled = true;
            });
        }
    }
}
