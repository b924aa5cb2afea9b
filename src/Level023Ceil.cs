/*
 * Using the required item on the ceiling fires the axe view's Hit animation, consumes the item and
 * plays the hit sound at 0.9 volume. With any other item, or no item, the click does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level023Ceil : MonoBehaviour, IPointerClickHandler
{
    public Entity requiredEntity;
    public Animator axeViewAnimator;
    private GameManager gameManager;
    public AudioClip hitSound;
    public AudioClip powerSound;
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
            axeViewAnimator.SetTrigger("Hit");
            selectedCell.Clean();
            audioManager.PlaySound(hitSound, 0.9f);
        }
    }
}
