using UnityEngine;
using UnityEngine.EventSystems;

public class Level084Box : MonoBehaviour, IPointerClickHandler{
    
    // Entity hammer
    public Entity hammer;

    // box opened position
    public GameObject openedBox;

    // card position
    public GameObject card;

    // Variable for audio hit the box sound
    public AudioClip hitBoxSound;

    // OnPointerClick
    public void OnPointerClick(PointerEventData eventData) {
        
        var cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        // The hammer is used up, and the closed box is replaced by the opened box and the card.
        if(cell != null && cell.GetEntity().Equals(hammer)) {
            cell.Clean();
            openedBox.SetActive(true);
            card.SetActive(true);
            // Deactivating this object does not stop this method, so the sound still plays.
            gameObject.SetActive(false);
            AudioManager.Instance.PlaySound(hitBoxSound);
        }
    }

}
