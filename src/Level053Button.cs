/*
 * A button that opens the room once it has been unlocked. A tap while locked plays an error sound
 * and flashes the red light, and taps are blocked until the flash ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level053Button : MonoBehaviour, IPointerClickHandler {

    public Sprite buttonOn;
    /// <summary>
    /// Set to true by the cut wire once its fade completes.
    /// </summary>
    public bool unlocked;
    public SpriteRenderer redLight;
    public LevelController controller;
    public AudioClip errorSound;
    public AudioClip successSound;

    public void OnPointerClick(PointerEventData eventData) {

        if(unlocked) {

            AudioManager.Instance.PlaySound(successSound);
            // Disabled for good here, so the room is opened only once.
            GetComponent<Collider2D>().enabled = false;
            controller.OpenRoom();
            GetComponent<SpriteRenderer>().sprite = buttonOn;

        } else {

            AudioManager.Instance.PlaySound(errorSound);
            GetComponent<Collider2D>().enabled = false;
            // The light fades in over 0.5 s and out over 0.5 s; the collider is re-enabled only
            // after both, so a second error tap waits 1 s.
            redLight.DOFade(1, 0.5f).OnComplete(() => { redLight.DOFade(0, 0.5f).OnComplete(() => {
                GetComponent<Collider2D>().enabled = true;
            }); });

        }

    }

}
