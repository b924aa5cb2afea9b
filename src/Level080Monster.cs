/*
 * Handles the monster as a small state machine, with a locked flag that drops clicks while an
 * animation runs. The ice stick freezes the monster and enables the axe collider. Once it is
 * frozen, the first axe hit cracks it and the second shatters it, opening the room. Any other
 * click before freezing plays a stop animation with the hands.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level080Monster : MonoBehaviour, IPointerClickHandler {

    // Entity to freeze
    public Entity stickIceEntity;

    // Entity to break
    public Entity axeEntity;

    // Spriter renderer
    public SpriteRenderer body;
    public SpriteRenderer hand00;
    public SpriteRenderer hand01;
    public SpriteRenderer bodyFrozen;
    public SpriteRenderer crack;
    public SpriteRenderer ice;

    // collider enabled once frozen
    public BoxCollider2D axeCollider;

    // locked while action is not completed
    private bool locked;
    // is cracked
    private bool cracked;
    // is frozen
    private bool frozen;

    // level controller
    public LevelController controller;

    // Variable for audio freeze sound
    public AudioClip freezeSound;

    // Variable for audio break sound
    public AudioClip breakSound;

    // Variable for audio stop sound.
    public AudioClip stopSound;


    // OnPointerClick
    public void OnPointerClick(PointerEventData eventData) {

        // Branches that start a tween clear locked in their completion callback, and the fallback
        // branch clears it at once; the shattering branch leaves it set, since it also disables
        // the collider.
        if(!locked) {
            locked = true;
            var cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
            if (cell != null && cell.GetEntity().Equals(stickIceEntity)) {
                frozen = true;
                AudioManager.Instance.PlaySound(freezeSound);
                cell.Clean();
                hand00.DOFade(0, 1);
                hand01.DOFade(0, 1);
                body.DOFade(0, 1);
                bodyFrozen.DOFade(1, 1).OnComplete(() => {
                    axeCollider.enabled = true;
                    locked = false;
                });
            }
            else if (frozen && cell != null && cell.GetEntity().Equals(axeEntity)) {
                AudioManager.Instance.PlaySound(breakSound);
                if (!cracked) {
                    cracked = true;
                    crack.DOFade(1, 0.5f).OnComplete(() => {
                        locked = false;
                    });
                }
                else {
                    GetComponent<BoxCollider2D>().enabled = false;
                    crack.DOFade(0, 1);
                    bodyFrozen.DOFade(0, 1);
                    ice.DOFade(1, 1).OnComplete(() => {
                        controller.OpenRoom();
                    });
                }
            }
            else if (!frozen && !cracked) {
                AudioManager.Instance.PlaySound(stopSound);
                hand00.DOFade(0, 1);
                hand00.DOFade(1, 1).SetDelay(1);
                hand01.DOFade(1, 1);
                hand01.DOFade(0, 1).SetDelay(1).OnComplete(() => {
                    locked = false;
                });
            }
            else {
                locked = false;
            }
        }
    }
}
