/*
 * Tracks the two doors of the third level. Hiding either door checks whether both are now inactive
 * and, if so, marks the room opened, so the doors may open in either order. Lock and Unlock
 * forward to the level's input masks, and PlayDoorSound plays the door clip.
 */
using UnityEngine;

public class Level003 : MonoBehaviour {
	public Transform leftDoor;
	public Transform rightDoor;

	public LevelController controller;

	private AudioManager audioManager;

	public AudioClip doorAudio;

	// Use this for initialization
	void Start () {
		audioManager = GameObject.Find ("GameManager").GetComponent<AudioManager> ();
	}

	public void Lock () {
		controller.Lock ();
	}
	public void Unlock() {
		controller.Unlock ();
	}
	public void UpdateLeftDoor ()
	{
		leftDoor.gameObject.SetActive (false);
		if (!leftDoor.gameObject.activeSelf && !rightDoor.gameObject.activeSelf) {
			controller.SetRoomOpened ();
		}

	}
	public void UpdateRightDoor()
	{
		rightDoor.gameObject.SetActive (false);
		if (!leftDoor.gameObject.activeSelf && !rightDoor.gameObject.activeSelf) {
			controller.SetRoomOpened ();
		}
	}

	public void PlayDoorSound(){
		audioManager.PlaySound (doorAudio);
	}
}
