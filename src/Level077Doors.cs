using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

/// <summary>
/// Clicking with the required item slides both doors apart, and the pomp can then be placed to show
/// the jack.
/// </summary>
public class Level077Doors : MonoBehaviour, IPointerClickHandler {

    // Entity to open doors
    public Entity requiredEntity;

    // entity for toy robot pomp
    public Entity pompEntity;

    // door left
    public Transform leftDoor;

    // door right
    public Transform rightDoor;

    // Variable for bool doors preopened
    public bool doorsPreopened;

    // Variable for bool ready for placing
    public bool readyForPlacing;

    // left door target X
    public float leftTargetX;

    // right door target X
    public float rightTargetX;

    // show jack
    public GameObject jack;

    // Variable for audio scrap sound
    public AudioClip scrapSound;

    // OnPointerClick
    public void OnPointerClick(PointerEventData eventData) {

        var cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        // The door opening runs only once. The cell is not cleaned here, so the required item
        // stays in the inventory.
        if (cell != null && cell.GetEntity().Equals(requiredEntity) && !doorsPreopened) {
            doorsPreopened = true;
            // readyForPlacing becomes true only when the left door's one-second move ends, so the
            // pomp is refused mid-animation.
            leftDoor.DOLocalMoveX(leftTargetX, 1).OnComplete(() => {
                readyForPlacing = true;
            });

            AudioManager.Instance.PlaySound(scrapSound);
            rightDoor.DOLocalMoveX(rightTargetX, 1);
        }
        else if (cell != null && cell.GetEntity().Equals(pompEntity) && readyForPlacing) {
            cell.Clean();
            jack.SetActive(true);
            // Turning this collider off stops all further clicks once the jack is visible.
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
