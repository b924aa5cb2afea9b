/*
 * Sends a floor cog into an opened box when it is tapped. The cog slides to the box's x and y over
 * 1 s, and a 0.4 s shrink starts at 0.5 s; when the shrink ends the cog is hidden and box.AddCog
 * is called. A tap while the box is closed does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level049CogOnFloor : MonoBehaviour, IPointerClickHandler {

    public Level049Box box;

    private System.Action onCogsInserted;

    public AudioClip pushSound;

    private void Start() {

        // The completion delegate is built once in Start and reused by each tween, so Start must
        // have run before the first tap.
        onCogsInserted = OnCogsInserted;

    }


    private void OnCogsInserted() {

        gameObject.SetActive(false);
        box.AddCog();

    }

    public void OnPointerClick(PointerEventData eventData) {


        // Only an opened box accepts the cog; the collider stays on otherwise, so the cog can be
        // tapped again later.
        if (box.IsOpened()) {

            // A cog on its way takes no more taps, so it reaches the box once.
            GetComponent<Collider2D>().enabled = false;
            AudioManager.Instance.PlaySound(pushSound);
            Vector3 position = new Vector3(box.gameObject.transform.position.x, box.gameObject.transform.position.y, -1f);
            LeanTween.move(gameObject, position, 1f).setEase(LeanTweenType.easeOutExpo);
            LeanTween.scale(gameObject, new Vector3(0f, 0f, 0f), 0.4f).setDelay(0.5f).setOnComplete(onCogsInserted);
        }
    }
}
