/*
 * Opens the room when tapped while the selected inventory item is the required entity. The item
 * leaves the inventory, a sound plays, and the lock fades out over one second before OpenRoom is
 * called. Any other tap is ignored.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level058Lock : MonoBehaviour, IPointerClickHandler
{
    public Entity requiredEntity;
    public LevelController controller;
    public AudioClip sound;

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell selectedCell = GameManager.Instance.GetInventoryController().FindSelectedCell();

        if (selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity))
        {
            // Disabled first so taps during the fade are not received and cannot consume another
            // item.
            gameObject.GetComponent<Collider2D>().enabled = false;
            selectedCell.Clean();
            AudioManager.Instance.PlaySound(sound);
            GetComponent<SpriteRenderer>().DOFade(0f, 1f).OnComplete(() =>
            {
                controller.OpenRoom();
            });
        }
    }
}
