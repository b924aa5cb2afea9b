/*
 * On a click with the required entity selected, fires the left or right door trigger, chosen by
 * whether this object is named "DoorLeft".
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level003Door : MonoBehaviour,IPointerClickHandler{
	public Entity requiredEntity;
	public Animator animator;

	private GameManager gameManager;

	// Use this for initialization
	void Start () {
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();

	}

	public void OnPointerClick(PointerEventData eventData){
		Cell activeCell = gameManager.GetInventoryController ().FindSelectedCell ();
		if (activeCell != null && activeCell.GetEntity ().Equals (requiredEntity)) {
			// Disabling the collider stops further clicks. The item stays in its cell, so it can
			// open the other door too.
			gameObject.GetComponent<Collider2D> ().enabled = false;
			if (gameObject.name.Equals ("DoorLeft")) {
				animator.SetTrigger ("OpenLeftDoor");
			} else {
				animator.SetTrigger ("OpenRightDoor");
			}
		}
	}
}
