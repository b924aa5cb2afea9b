/*
 * Clicking the closed oven door reveals the opened door and the oven region, cross-fades the two
 * door sprites over one second and plays the door sound. This object is deactivated once its own
 * fade-out finishes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level016OvenDoor : MonoBehaviour, IPointerClickHandler
{ 
    public GameObject doorOpened;
    public GameObject ovenRegion;
    private System.Action onDoorOpened;
    public AudioClip doorSound;
    private AudioManager audioManager;

    void Start()
    {
        onDoorOpened = OnDoorOpened;
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    private void OnDoorOpened()
    {
        gameObject.SetActive(false);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Unity sends no pointer events to a disabled component, so the oven opens once.
        enabled = false;
        doorOpened.SetActive(true);
        ovenRegion.SetActive(true);
        // Deactivation waits for the fade callback, so the closed door fades out rather than
        // vanishing at once.
        LeanTween.alpha(gameObject, 0, 1).setOnComplete(onDoorOpened);
        LeanTween.alpha(doorOpened, 1, 1);
        audioManager.PlaySound(doorSound);
    }
}
