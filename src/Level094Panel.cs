/*
 * Installs the selected battery. The item leaves the inventory, both sprites fade in over 0.2s,
 * and the controller's batteryPlaced is set when the battery's fade ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level094Panel : MonoBehaviour, IPointerClickHandler {

    public SpriteRenderer successRenderer;
    public SpriteRenderer batteryRenderer;
    public Entity targetEntity;
    public Level094Controller controller;
    public Level094Lighten lighten;
    public AudioClip putSound;

    public void OnPointerClick(PointerEventData eventData) {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (cell != null && cell.GetEntity().Equals(targetEntity)) {
            AudioManager.Instance.PlaySound(putSound);
            cell.Clean();
            successRenderer.DOFade(1, 0.2f);
            batteryRenderer.DOFade(1, 0.2f).OnComplete(() => {
                controller.batteryPlaced = true;
            });
            // Clearing the first entry stops the light from switching that object's collider from
            // now on, so the collider stays as it is.
            lighten.objects[0] = null;
        }
    }
}
