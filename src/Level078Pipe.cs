/*
 * Repairs the pipe through inventory clicks: the two pipe parts can be placed in either order,
 * each fading its sprite in and turning its steam, and the welding tool works only after both are
 * placed. Welding fades in the hot overlays and, when the second one finishes, opens the room and
 * hides both steam objects.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level078Pipe : MonoBehaviour, IPointerClickHandler {

    // enitity pipe first part
    public Entity pipePart00;

    // enitity pipe second part
    public Entity pipePart01;

    // welding entity
    public Entity weldingTool;
    // steam first part
    public Transform steam00;

    // steam second part
    public Transform steam01;

    // Variable for pipe spriter renderer parts
    public SpriteRenderer pipe00;
    public SpriteRenderer pipe01;
    public SpriteRenderer hot00;
    public SpriteRenderer hot01;

    private bool part00Placed;

    private bool part01Placed;

    // Level Controller
    public LevelController controller;

    // Variable for audio welding sound
    public AudioClip weldingSound;


    // OnPointerClick
    public void OnPointerClick(PointerEventData eventData) {
        var cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (cell != null && cell.GetEntity().Equals(pipePart00)) {
            cell.Clean();
            pipe00.DOFade(1, 0.5f);
            steam00.eulerAngles = Vector3.zero;
            part00Placed = true;
        }
        else if (cell != null && cell.GetEntity().Equals(pipePart01)) {
            cell.Clean();
            pipe01.DOFade(1,  0.5f);
            steam01.eulerAngles = new Vector3(0,0,180);
            part01Placed = true;
        }
        else if (cell != null && cell.GetEntity().Equals(weldingTool) && part00Placed && part01Placed) {
            AudioManager.Instance.PlaySound(weldingSound); 
            hot00.DOFade(1, 1);
            // Only the second overlay's completion opens the room; both fades last one second, so
            // they end together.
            hot01.DOFade(1, 1).OnComplete(() => {
                 controller.OpenRoom();
                 steam00.gameObject.SetActive(false);
                 steam01.gameObject.SetActive(false);
            });
            cell.Clean();
        }
    }
}
