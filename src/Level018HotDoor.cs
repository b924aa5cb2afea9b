/*
 * Lets the required item break the hot door. On a matching click the Hit trigger fires and the
 * item leaves the inventory. The door nudges to x -0.44 and back to -0.4, then fades over one
 * second after a one-second delay. Once the fade ends, the door is deactivated and the carpet
 * script is enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level018HotDoor : MonoBehaviour, IPointerClickHandler
{
    public Entity requiredEntity;
    public Animator animator;
    private GameManager gameManager;
    private System.Action onDoorHideComplete;
    public Level002Carpet carpetScript;
    public AudioClip hitSound;
    private AudioManager audioManager;

    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
        onDoorHideComplete = OnDoorHideComplete;
    }

    private void OnDoorHideComplete()
    {
        gameObject.SetActive(false);
        // The carpet script stays disabled until the door is gone, so its behaviour starts only
        // from this point.
        carpetScript.enabled = true;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
        if ((selectedCell != null) && selectedCell.GetEntity().Equals(requiredEntity))
        {
            animator.SetTrigger("Hit");
            selectedCell.Clean();
            LeanTween.moveLocalX(gameObject, -0.44f, 0.5f).setEase(LeanTweenType.easeInOutCirc).setDelay(0.5f);
            LeanTween.moveLocalX(gameObject, -0.4f, 0.5f).setEase(LeanTweenType.easeInOutCirc).setDelay(0.75f);
            LeanTween.alpha(gameObject, 0, 1).setDelay(1).setOnComplete(onDoorHideComplete);
            audioManager.PlaySound(hitSound, 0.5f);
            audioManager.PlaySound(hitSound, 0.8f);
            return;
        }
    }
}
