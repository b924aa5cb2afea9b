/*
 * Tracks what has been placed at the lock. The detonator must go first, and TNT is accepted only
 * after it. Placing the TNT sets the ready flag that the detonator's click handler reads through
 * isReadyToExplode. Each placement fires its animator's Place trigger, clears the inventory cell
 * and plays the wind sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level018Lock : MonoBehaviour, IPointerClickHandler
{
    public Entity detonator;
    public Entity tnt;
    public Animator detonatorAnimator;
    public Animator tntAnimator;
    private GameManager gameManager;
    private bool detonatorPlaced;
    private bool readyToExplode;
    public AudioClip windSound;
    private AudioManager audioManager;

    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
        detonatorPlaced = false;
        readyToExplode = false;
    }

    public bool isReadyToExplode()
    {
        return readyToExplode;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
        if ((selectedCell != null) && selectedCell.GetEntity().Equals(detonator))
        {
            detonatorAnimator.SetTrigger("Place");
            selectedCell.Clean();
            detonatorPlaced = true;
            audioManager.PlaySound(windSound);
            return;
        }
        // If the TNT is selected before the detonator is placed, both branches are skipped and the
        // item stays in the inventory.
        if ((selectedCell != null) && selectedCell.GetEntity().Equals(tnt) && detonatorPlaced)
        {
            tntAnimator.SetTrigger("Place");
            selectedCell.Clean();
            readyToExplode = true;
            audioManager.PlaySound(windSound);
            return;
        }
    }
}
