using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// After night is on, each tap plays a switch sound and swaps which of the night and deepNight
/// objects is active. It then flips the controller's deepNight flag. Before night is on, taps do
/// nothing.
/// </summary>
public class Level008Switcher : MonoBehaviour, IPointerClickHandler
{
	public GameObject night;
	public GameObject deepNight;
	public Level008Controller controller;
	public AudioClip switchSound;

	private AudioManager audioManager;

	// Use this for initialization
	void Start()
	{
		audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
	}

	public void OnPointerClick(PointerEventData eventData) {
		if (controller.IsNightOn()) {
			audioManager.PlaySound(switchSound);
			// The objects are chosen from the current flag, and then the flag is flipped, so the
			// flag always matches the visible object. Example: with the flag false, deepNight is
			// shown and the flag becomes true.
			if(controller.IsDeepNight())
			{
				night.SetActive(true);
				deepNight.SetActive(false);
			} else {
				night.SetActive(false);
				deepNight.SetActive(true);
			}
			controller.ToggleDeepNight();
		}
	}
}
