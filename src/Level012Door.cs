using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

/// <summary>
/// Tapping the door with the required inventory item triggers the key's Unlock animation. The item
/// is used up and the unlock sound plays.
/// </summary>
public class Level012Door : MonoBehaviour, IPointerClickHandler
{
	public Entity requiredEntity;
	private GameManager gameManager;
	public Animator keyAnimator;

	public AudioClip unlockSound;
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
		// The null check comes first because GetEntity is called on the selected cell.
		if (selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity))
        {
			keyAnimator.SetTrigger("Unlock");
			selectedCell.Clean();
			audioManager.PlaySound(unlockSound, 0.5f);
        }
    }
}
