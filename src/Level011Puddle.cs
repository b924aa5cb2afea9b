using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

/// <summary>
/// A puddle can be cleaned with the required inventory item, but only after the mask is worn. A
/// valid tap plays the clear sound, triggers Clean and uses up the item. OpenDoors opens the room.
/// </summary>
public class Level011Puddle : MonoBehaviour, IPointerClickHandler
{
	public Entity requiredEntity;
	public LevelController levelController;
	public Animator puddleAnimator;
	public bool maskWeared;

	private GameManager gameManager;

	public AudioClip clearSound;
	private AudioManager audioManager;

	// Use this for initialization
	void Start()
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
		// Reset at start. Level011Mask sets it to true on its single tap.
		maskWeared = false;
	}

	public void OpenDoors()
	{
		levelController.OpenRoom();
	}

	public void OnPointerClick(PointerEventData eventData) {
		Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
		// All three conditions must hold. The null check stays ahead of GetEntity.
		if (maskWeared && selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity))
		{
			audioManager.PlaySound(clearSound);
			puddleAnimator.SetTrigger("Clean");
			selectedCell.Clean();
		}
	}
}
