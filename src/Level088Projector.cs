/*
 * Shows a hint when the player taps with one of three inventory items selected. The matching sign
 * and the shared light fade in over one second, hold, then fade out, and the item stays in the
 * inventory. A locked flag blocks new taps until the light's fade-out ends. Any other item
 * releases the flag at once, and a tap with nothing selected does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level088Projector : MonoBehaviour, IPointerClickHandler {

    public Entity element00;
    public Entity element01;
    public Entity element02;
    public SpriteRenderer sign00;
    public SpriteRenderer sign01;
    public SpriteRenderer sign02;
    public SpriteRenderer light;
    bool locked;
    public AudioClip insertBatterySound;

    public void OnPointerClick(PointerEventData eventData) {
        if (!locked) {
            Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
            if (cell != null) {
                locked = true;
                AudioManager.Instance.PlaySound(insertBatterySound);
                if (cell.GetEntity().Equals(element00)) {
                    sign00.DOFade(1, 1);
                    // Both tweens start now. The delay makes the fade-out run from second two to
                    // second three, so the sign stays fully shown for one second.
                    sign00.DOFade(0, 1).SetDelay(2);
                    light.DOFade(1, 1);
                    // Only the light's tween clears locked, because it ends at the same moment as
                    // the sign's.
                    light.DOFade(0, 1).SetDelay(2).OnComplete(() => {
                        locked = false;
                    });
                } else if (cell.GetEntity().Equals(element01)) {
                    sign01.DOFade(1, 1);
                    sign01.DOFade(0, 1).SetDelay(2);
                    light.DOFade(1, 1);
                    light.DOFade(0, 1).SetDelay(2).OnComplete(() => {
                        locked = false;
                    });
                } else if (cell.GetEntity().Equals(element02)) {
                    sign02.DOFade(1, 1);
                    sign02.DOFade(0, 1).SetDelay(2);
                    light.DOFade(1, 1);
                    light.DOFade(0, 1).SetDelay(2).OnComplete(() => {
                        locked = false;
                    });
                } else {
                    locked = false;
                }
            }
        }
    }
}
