/*
 * Opens when clicked while the inventory's selected cell holds requiredEntity: the door hides, the
 * room opens and cell.Clean is called. Clicks with no selection or with another entity do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level110Doors : MonoBehaviour, IPointerClickHandler
{
    public LevelController controller;
    public Entity requiredEntity;

	public AudioClip unlockSound;

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (cell != null)
        {
            if (cell.GetEntity().Equals(requiredEntity))
            {
                gameObject.SetActive(false);
                controller.OpenRoom();
                cell.Clean();
                AudioManager.Instance.PlaySound(unlockSound);
            }
        }
    }
}
