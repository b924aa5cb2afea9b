/*
 * Opens the fifth level's lock when clicked with the target entity selected. It disables its
 * collider so it can't be clicked again, fires its own "Open" trigger, plays the lock sound and
 * empties the selected cell, using up the item. The room itself opens only when OpenDoors is
 * called.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level005Lock : MonoBehaviour, IDragHandler, IBeginDragHandler, IPointerClickHandler{	
	public Entity targetEntity;
	public LevelController controller;

	public AudioClip openLockSound;

	public AudioClip washSound;

	private float cleanDistance;

	private GameManager gameManager;
	private bool done;

	private AudioManager audioManager;

	private float lastWashPlayTime;

	// Use this for initialization
	void Start () {
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		audioManager = GameObject.Find ("GameManager").GetComponent<AudioManager> ();
		done = false;
		cleanDistance = 0;
	}
	
	public void OpenDoors(){
		controller.OpenRoom ();
	}
	// Drag
	public void OnBeginDrag(PointerEventData eventData){
	}
	public void OnDrag(PointerEventData eventData){
	}
	public void OnPointerClick(PointerEventData eventData)
	{
		// FindSelectedCell is called three times; nothing changes the selection in between, so
		// each call returns the same cell.
		if (GameManager.Instance.GetInventoryController ().FindSelectedCell () != null && GameManager.Instance.GetInventoryController ().FindSelectedCell ().GetEntity ().Equals (targetEntity)) {
			done = true;
			gameObject.GetComponent<Collider2D> ().enabled = false;
			GetComponent<Animator> ().SetTrigger ("Open");
			audioManager.PlaySound (openLockSound);
			GameManager.Instance.GetInventoryController ().FindSelectedCell ().Clean ();

		}
	}
}
