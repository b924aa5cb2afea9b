/*
 * Unlocks the holder when the required entity is selected: the item is consumed, the large battery
 * fades out while the small battery and the OK indicator fade in, and the room opens when the
 * indicator's one-second fade completes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level081Holder : MonoBehaviour, IPointerClickHandler {

    // Entity to open holder
    public Entity requiredEntity;

    // spriter renderer
    public SpriteRenderer batteryRenderer;
    public SpriteRenderer okRenderer;
    public SpriteRenderer smallBatteryRenderer;

    // level controller
    public LevelController controller;

    // Variable for audio lock open
    public AudioClip lockOpenSound;


    // OnPointerClick
    public void OnPointerClick(PointerEventData eventData) {
        var cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (cell != null && cell.GetEntity().Equals(requiredEntity)) {
            cell.Clean();
            batteryRenderer.DOFade(0, 1);
            smallBatteryRenderer.DOFade(1, 1);
            okRenderer.DOFade(1, 1).OnComplete(()=> {
                controller.OpenRoom();
            });
            // The sound starts at once, before any of the fades complete.
            AudioManager.Instance.PlaySound(lockOpenSound);
        }
    }
}
