/*
 * Opens the room when the selected key is used on the lock. The key leaves the inventory, the
 * lock's collider is turned off at once before the fade, and the sprite fades out over one second
 * before OpenRoom.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level089Lock : MonoBehaviour, IPointerClickHandler {

    public Entity keyEntity;
    public LevelController controller;
    public AudioClip sound;

    public void OnPointerClick(PointerEventData eventData) {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (cell != null && cell.GetEntity().Equals(keyEntity)) {
            cell.Clean();
            GetComponent < BoxCollider2D > ().enabled = false;
            AudioManager.Instance.PlaySound(sound);
            GetComponent < SpriteRenderer > ().DOFade(0, 1).OnComplete(() => {
                controller.OpenRoom();
            });
        }
    }
}
