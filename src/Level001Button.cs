/*
 * Opens the first level's room on demand. OpenDoors plays the click sound when an AudioManager
 * exists, turns on the light and starts the room opening. It does nothing once the room counts as
 * opened.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level001Button : MonoBehaviour {
	public GameObject light;
	public LevelController levelController;
	public AudioClip onClickSound;

	private AudioManager audioManager;


	// Use this for initialization
	void Start () {
		audioManager = GameObject.FindObjectOfType<AudioManager> ();
	}

	public void OpenDoors(){
		if (!levelController.isRoomOpened ()) {
			if (audioManager != null) {
				audioManager.PlaySound (onClickSound);
			}
			light.SetActive (true);
			levelController.OpenRoom ();
		}
	}
}
