/*
 * Blows up a lock when tapped while the required item is selected. It hides itself, plays an
 * explosion effect and a sound, and has the ceiling check whether both locks are gone.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level055Lock : MonoBehaviour, IPointerClickHandler{

    public Entity requiredEntity;
    public ParticleSystem explodeEffect;
    public Level055Ceil ceil;
    public AudioClip fire;

    public void OnPointerClick(PointerEventData eventData) {

        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();

        if (cell != null && cell.GetEntity().Equals(requiredEntity)) {

            // Deactivated before CheckLocks so the ceiling sees this lock as gone.
            gameObject.SetActive(false);
            explodeEffect.Play();
            // The selected item is not cleaned, so it stays selected for the other lock.
            ceil.CheckLocks();
            AudioManager.Instance.PlaySound(fire);

        }

    }

}
