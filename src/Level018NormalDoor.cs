/*
 * Using the heating item on the normal door fires its HeatUp animation and consumes the item.
 * After one second the hot door starts fading in over two seconds. When that fade finishes, this
 * door is deactivated and the hot door's collider is turned back on.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level018NormalDoor : MonoBehaviour, IPointerClickHandler
{
    public Entity autogen;
    public GameObject hotDoor;
    public Animator autogenAnimator;
    private GameManager gameManager;
    private System.Action onHeatUpComplete;
    public AudioClip heatingSound;
    private AudioManager audioManager;

    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
        onHeatUpComplete = OnHeatUpComplete;
    }

    private void OnHeatUpComplete()
    {
        gameObject.SetActive(false);
        hotDoor.GetComponent<Collider2D>().enabled = true;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
        if ((selectedCell != null) && selectedCell.GetEntity().Equals(autogen))
        {
            autogenAnimator.SetTrigger("HeatUp");
            selectedCell.Clean();
            hotDoor.SetActive(true);
            // Keeping the collider off until the fade completes stops the hot door from taking
            // clicks while it is still appearing.
            hotDoor.GetComponent<Collider2D>().enabled = false;
            LeanTween.alpha(hotDoor, 1, 2).setDelay(1).setOnComplete(onHeatUpComplete);
            audioManager.PlaySound(heatingSound, 0.7f);
        }
    }
}
