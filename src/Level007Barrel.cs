/*
 * A barrel breaks when tapped with the required inventory item. A tap only triggers the Break
 * animation and uses up the item. ChangeView then swaps in the broken sprite, shows the lever and
 * plays the break sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class Level007Barrel : MonoBehaviour, IPointerClickHandler
{
	public Sprite brokenSprite;
	public Entity requiredEntity;
	public GameObject lever;

	public AudioClip breakBarrelSound;

	private GameManager gameManager;
	private AudioManager audioManager;

	// Use this for initialization
	void Start()
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
	}

	public void ChangeView()
	{
		GetComponent<SpriteRenderer>().sprite = brokenSprite;
		lever.SetActive(true);
		audioManager.PlaySound(breakBarrelSound);
	}

	public void OnPointerClick(PointerEventData eventData) {
		Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
		// The null check must come first, because GetEntity is called on the selected cell.
		if (selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity)) {
			GetComponent<Animator>().SetTrigger("Break");
			selectedCell.Clean();
		}
	}
}
