using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

/// <summary>
/// Tapping the parrot with the required inventory item triggers the Eat animation on its own
/// Animator. The item is used up and the bird sound plays.
/// </summary>
public class Level014Parrot : MonoBehaviour, IPointerClickHandler
{
	public Entity requiredEntity;
	private GameManager gameManager;

	public AudioClip birdSound;
	private AudioManager audioManager;

	// Use this for initialization
	void Start()
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
		// The null check stays ahead of GetEntity. A different or missing item leaves the parrot
		// unchanged.
		if (selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity))
		{
			gameObject.GetComponent<Animator>().SetTrigger("Eat");
			selectedCell.Clean();
			audioManager.PlaySound(birdSound, 0.5f);
		}
	}
}
