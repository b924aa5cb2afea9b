/*
 * Opens the room when tapped while the required inventory item is selected. That item is removed,
 * and the door collider is turned off so this happens once.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level054Door : MonoBehaviour, IPointerClickHandler {

    public Entity requiredEntity;
    public LevelController levelController;
    public AudioClip unlockSound;

    private Collider2D _collider;

    private void Start() {

        // The collider is cached in Start, so it must run before the first successful tap.
        _collider = GetComponent<Collider2D>();

    }

    public void OnPointerClick(PointerEventData eventData) {

        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();

        if (cell != null && cell.GetEntity().Equals(requiredEntity)) {

            _collider.enabled = false;
            cell.Clean();
            levelController.OpenRoom();
            AudioManager.Instance.PlaySound(unlockSound);

        }

    }

}
