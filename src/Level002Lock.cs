/*
 * Removes the lock when clicked while the selected inventory cell holds the required entity. It
 * fires the level Animator's "RemoveLock" trigger, empties that cell so the item is used up, and
 * plays the unlock sound. Clicks with no selection or another item do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level002Lock : MonoBehaviour , IPointerClickHandler{
	public Entity requiredEntity;

	public LevelController levelController;

	private GameManager gameManager;
	public AudioClip unlockSound;

	// Use this for initialization
	void Start () {
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}
	public void OnPointerClick(PointerEventData eventData)
	{
		Cell activeCell = gameManager.GetInventoryController ().FindSelectedCell ();
		if (activeCell != null && activeCell.GetEntity ().Equals (requiredEntity)) {
			levelController.GetComponent<Animator> ().SetTrigger ("RemoveLock");
			activeCell.Clean ();

			AudioManager.Instance.PlaySound (unlockSound);
		}
	}
}
