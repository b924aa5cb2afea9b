/*
 * Blows open a door with the required inventory item. Both halves get broken sprites and a sound
 * plays, and a smoke puff runs: it fades in over 0.2 s, rises 1 unit over 2 s and fades out over
 * the last second. Then the room opens.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level056Door : MonoBehaviour, IPointerClickHandler {

    public SpriteRenderer doorLeft;
    public SpriteRenderer doorRight;
    public LevelController controller;
    public Entity requiredEntity;
    public Sprite brokenLeftDoor;
    public Sprite brokenRightDoor;
    public SpriteRenderer smoke;
    public AudioClip sound;

    public void OnPointerClick(PointerEventData eventData) {

        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();

        if(cell != null && cell.GetEntity().Equals(requiredEntity)) {

            doorLeft.sprite = brokenLeftDoor;
            doorRight.sprite = brokenRightDoor;
            AudioManager.Instance.PlaySound(sound);
            // Timing: the fade-in ends at 0.2 s and the fade-out starts 1 s later and lasts 1 s,
            // so OpenRoom runs about 2.2 s after the tap.
            smoke.DOFade(1f, 0.2f).OnComplete(() => { smoke.transform.DOLocalMoveY(1f, 2f); smoke.DOFade(0f, 1f).SetDelay(1f).OnComplete(() => { controller.OpenRoom(); }); });
            // The item is removed at once, not when the animation ends.
            cell.Clean();

        }

    }

}
