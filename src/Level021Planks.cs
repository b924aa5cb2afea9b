/*
 * Placing the required item on the planks fires the TNT view's Place animation, enables the
 * assigned collider so it can take pointer events, and consumes the item.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level021Planks : MonoBehaviour, IPointerClickHandler
{
    public Entity requiredEntity;
    public Animator tntViewAnimator;
    public Collider2D collider;
    private GameManager gameManager;
    public AudioClip winddSound;
    private AudioManager audioManager;

    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
        if ((selectedCell != null) && selectedCell.GetEntity().Equals(requiredEntity))
        {
            tntViewAnimator.SetTrigger("Place");
            collider.enabled = true;
            selectedCell.Clean();
        }
    }
}
