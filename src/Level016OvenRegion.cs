/*
 * Handles clicks on the oven interior, using whichever inventory item is selected. The two
 * firewood pieces can be placed in either order: each fires its animator's Place trigger, clears
 * the inventory cell and sets its flag. The matches are accepted only after both flags are set.
 * They light the fire and, after a three-second delay, fade out the frozen and ice overlays. The
 * room opens when the ice fade completes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level016OvenRegion : MonoBehaviour, IPointerClickHandler
{
    private GameManager gameManager;
    public Animator firewoodView01;
    public Animator firewoodView02;
    public Entity firewood01;
    public Entity firewood02;
    public Entity matches;
    public GameObject fire;
    public GameObject frozen;
    public GameObject ice;
    public LevelController controller;
    private bool firewood01Placed;
    private bool firewood02Placed;
    private System.Action onAlphaComplete;
    public AudioClip matchesSound;
    public AudioClip fireSound;
    public AudioClip windSound;
    private AudioManager audioManager;

    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        firewood01Placed = false;
        firewood02Placed = false;
        onAlphaComplete = OnAnimationComplete;
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    void OnAnimationComplete()
    {
        controller.OpenRoom();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
        if ((selectedCell != null) && selectedCell.GetEntity().Equals(firewood01))
        {
            audioManager.PlaySound(windSound);
            firewoodView01.SetTrigger("Place");
            selectedCell.Clean();
            firewood01Placed = true;
            return;
        }
        if ((selectedCell != null) && selectedCell.GetEntity().Equals(firewood02))
        {
            audioManager.PlaySound(windSound);
            firewoodView02.SetTrigger("Place");
            selectedCell.Clean();
            firewood02Placed = true;
            return;
        }
        // Matches chosen before both firewood flags are set fall through every branch, so nothing
        // happens and the cell keeps them.
        if ((selectedCell != null) && selectedCell.GetEntity().Equals(matches) && firewood01Placed && firewood02Placed)
        {
            audioManager.PlaySound(matchesSound);
            audioManager.PlaySound(fireSound, 0.3f);
            fire.SetActive(true);
            selectedCell.Clean();
            LeanTween.alpha(frozen, 0, 1).setDelay(3);
            // Only this tween carries the callback. Both fades share the same delay and duration,
            // so they end together about four seconds after the click.
            LeanTween.alpha(ice, 0, 1).setDelay(3).setOnComplete(onAlphaComplete);
            return;
        }
    }
}
