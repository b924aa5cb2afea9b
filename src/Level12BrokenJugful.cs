/*
 * Clicking the object while the required inventory item is selected triggers the Clean animation
 * on the mop and the jug, consumes the item, and plays the clean sound twice with second arguments
 * 0.5 and 1.3. Other clicks do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level12BrokenJugful : MonoBehaviour, IPointerClickHandler
{
    public Entity requiredEntity;
    public LevelController levelController;

    private GameManager gameManager;

    public AudioClip cleanSound;
    private AudioManager audioManager;

    public Animator mopAnimator;
    public Animator jugfulAnimator;


    void Start()
    {
        // Both components are read from the same scene object named GameManager.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();

        if(selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity))
        {
            mopAnimator.SetTrigger("Clean");
            jugfulAnimator.SetTrigger("Clean");
            selectedCell.Clean();
            audioManager.PlaySound(cleanSound, 0.5f);
            audioManager.PlaySound(cleanSound, 1.3f);
        }
    } 
}
