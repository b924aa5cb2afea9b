using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

/// <summary>
/// One side of the wire is taped once the wire is placed and the required item is selected. The
/// position string picks the animation trigger for that side.
/// </summary>
public class Level015TapOnWire : MonoBehaviour, IPointerClickHandler
{
	public Entity requiredEntity;
	public Animator tapeAnimator;
	public string position;
	private GameManager gameManager;
	public Level015Wire wireController;

	public AudioClip fixSound;
	private AudioManager audioManager;

	public LevelController controller;

	// Use this for initialization
	void Start()
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
	}

	public void OnPointerClick(PointerEventData eventData) {
		Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
		// Needs Level015Wire's placed flag, so this works only after the wire tap has succeeded.
		if (selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity) && wireController.placed)
        {
			// Locks the level controller. Level015Tape.Unlock releases it.
			controller.Lock();
			// For example, a position of "Left" fires the "PlaceLeft" trigger. This tap does not
			// use up the selected item.
			tapeAnimator.SetTrigger("Place" + position);
			audioManager.PlaySound(fixSound, 0.5f);
			enabled = false;
		}
	}
}
