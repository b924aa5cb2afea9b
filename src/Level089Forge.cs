/*
 * Works in two steps. Placing the pliers uses them up and shows the hot pliers on the forge. A
 * later tap with the hammer, accepted only after that first step, hides the hot pliers and fades
 * in the pliers with the key, whose collider is turned on when the fade ends. The hammer stays in
 * the inventory. locked is set before the check and cleared in every branch, after the fade where
 * there is one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level089Forge : MonoBehaviour, IPointerClickHandler {

    public Entity pliersEntity;
    public Entity pliersWithKeyEntity;
    public Entity hammer;
    public SpriteRenderer hotPliers;
    bool pliersPlaced;
    bool locked;
    public AudioClip sound;

    public void OnPointerClick(PointerEventData eventData) {
        if (!locked) {
            locked = true;
            Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
            if (cell != null && cell.GetEntity().Equals(pliersEntity)) {
                cell.Clean();
                hotPliers.DOFade(1, 1).OnComplete(() => {
                    locked = false;
                    pliersPlaced = true;
                });
            } else if (cell != null && cell.GetEntity().Equals(hammer) && pliersPlaced) {
                AudioManager.Instance.PlaySound(sound);
                hotPliers.DOFade(0, 1);
                pliersWithKeyEntity.GetComponent < SpriteRenderer > ().DOFade(1, 1).OnComplete(() => {
                    pliersWithKeyEntity.GetComponent < BoxCollider2D > ().enabled = true;
                    locked = false;
                });
            } else {
                locked = false;
            }
        }
    }
}
