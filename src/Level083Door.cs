/*
 * Blows the door open in two steps: selecting the TNT entity consumes it and fades this object's
 * sprite in, and the zippo takes effect only after that one-second fade completes. The zippo click
 * hides the TNT, disables the collider and raises and fades a smoke puff. It also swaps the intact
 * door halves for the broken sprite and marks the room opened at once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level083Door : MonoBehaviour, IPointerClickHandler {

    // TNT entity
    public Entity tntEntity;

    // Zippo entity to blast tnt
    public Entity zippoEntity;

    // record for tnt placement 
    private bool tntPlaced;

    public SpriteRenderer smokeRenderer;
    public SpriteRenderer doorLeft;
    public SpriteRenderer doorRight;
    public SpriteRenderer doorsBroken;

    // Level controller
    public LevelController controller;

    // Variable for audio explosion sound
    public AudioClip explosionSound;

    // OnPointerClick
    public void OnPointerClick(PointerEventData eventData) {
        var cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (cell != null && cell.GetEntity().Equals(tntEntity)) {
            cell.Clean();
            GetComponent<SpriteRenderer>().DOFade(1, 1).OnComplete(()=> {
                // The flag is set in the callback, so a zippo click during the fade matches no
                // branch and the zippo stays in the inventory.
                tntPlaced = true;
            });
        }
        else if (cell != null && cell.GetEntity().Equals(zippoEntity) && tntPlaced) {
            cell.Clean();
            GetComponent<SpriteRenderer>().DOFade(0, 0.5f);
            GetComponent<BoxCollider2D>().enabled = false;
            
            smokeRenderer.DOFade(1, 0.2f);
            smokeRenderer.transform.DOLocalMoveY(smokeRenderer.transform.localPosition.y + 2, 3);
            // The smoke fade-out waits 0.3 s, just after the 0.2 s fade-in, and runs for 2 s while
            // the 3 s rise continues.
            smokeRenderer.DOFade(0, 2).SetDelay(0.3f);

            doorLeft.DOFade(0, 0.2f);
            doorRight.DOFade(0, 0.2f);
            doorsBroken.DOFade(1, 0.2f);
            AudioManager.Instance.PlaySound(explosionSound);
            controller.SetRoomOpened();
        }
    }
}
