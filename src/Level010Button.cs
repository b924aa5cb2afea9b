using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A pressure button turns on the first time a trigger collider enters it. It then shows a green
/// sprite and asks Level010Controller whether all buttons are on. It stays on after that.
/// </summary>
public class Level010Button : MonoBehaviour
{
	public Sprite greenButtonDrawable;
	public Level010Controller controller;
	
	private bool isOn;

	// Use this for initialization
	void Start()
	{
		isOn = false;
		audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
	}

	public bool IsOn()
	{
		return isOn;
	}

	public AudioClip switchSound;
	private AudioManager audioManager;

	private void OnTriggerEnter2D(Collider2D collider)
	{
		// isOn is set before CheckLevel, so this button already counts as on when the controller
		// checks all the buttons.
		if(!isOn)
        {
			isOn = true;
			gameObject.GetComponent<SpriteRenderer>().sprite = greenButtonDrawable;
			controller.CheckLevel();
			audioManager.PlaySound(switchSound);
		}
	}
}
