using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

/// <summary>
/// Tapping the cheese with the required inventory item triggers the Crop animation. The item is
/// used up and the cut sound plays.
/// </summary>
public class Level014Cheese : MonoBehaviour, IPointerClickHandler
{
	public Entity requiredEntity;
	private GameManager gameManager;
	public Animator cheeseAnimator;

	public AudioClip cutSound;
	private AudioManager audioManager;

	// Use this for initialization
	void Start()
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
	}

	public void OnPointerClick(PointerEventData eventData) {
		Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
		// The null check stays ahead of GetEntity. Without a matching item selected, the tap does
		// nothing.
		if (selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity))
        {
			cheeseAnimator.SetTrigger("Crop");
			selectedCell.Clean();
			audioManager.PlaySound(cutSound, 0.5f);
        }
    }
}
