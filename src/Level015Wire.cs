using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

/// <summary>
/// Tapping the wire with the required inventory item places it. This plays the Place animation,
/// uses up the item, sets placed for Level015TapOnWire and plays the place sound.
/// </summary>
public class Level015Wire : MonoBehaviour, IPointerClickHandler
{
	public Entity requiredEntity;
	public Animator wireAnimator;
	private GameManager gameManager;
	public bool placed;

	public AudioClip placeSound;
	private AudioManager audioManager;

	// Use this for initialization
	void Start()
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
		placed = false;
	}

	public void OnPointerClick(PointerEventData eventData) {
		Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
		if (selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity))
		{
			wireAnimator.SetTrigger("Place");
			selectedCell.Clean();
			placed = true;
			audioManager.PlaySound(placeSound);
			// Turning off the collider stops later taps, so the item is used up and placed is set
			// only once.
			GetComponent<Collider2D>().enabled = false;
		}
	}
}
