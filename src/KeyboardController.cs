/*
 * Runs an on-screen password keypad. Callers set the valid password and callbacks, then call Show.
 * Each EnterChar appends a character; once the typed text is as long as the password, it is
 * compared, the matching callback runs, SUCCESS or ERROR is shown and the buffer resets. Hide
 * clears the buffer and both callbacks, so they must be set again before the next Show.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyboardController : MonoBehaviour {
	
	public Text passwordText;

	private string validPassword;
	private string currentPassword;
	private System.Action onValidPasswordEntered;
	private System.Action onInvalidPasswordEntered;

	private AudioManager audioManager;
	public AudioClip	showSound;
	public AudioClip	tapSound;
	public 	AudioClip	errorSound;
	public AudioClip	successSound;

	public bool Visible{
		get;
		private set;
	}

	// Use this for initialization
	void Start () {
		// Needs an object named GameManager that carries an AudioManager.
		audioManager = GameObject.Find ("GameManager").GetComponent<AudioManager> ();
	}
	public void SetValidPassword(string validPassword){
		this.validPassword = validPassword;
	}
	public void SetOnValidPasswordEntered(System.Action onValidPasswordEntered){
		this.onValidPasswordEntered = onValidPasswordEntered;
	}
	public void SetOnInvalidPasswordEntered(System.Action onInvalidPasswordEntered){
		this.onInvalidPasswordEntered = onInvalidPasswordEntered;
	}
	public void Show(){
		Visible = true;
		passwordText.text = "";
		GetComponent<Animator>().SetTrigger("Show");
		audioManager.PlaySound (showSound);
	}
	public void Hide(){
		Visible = false;
		currentPassword = "";
		passwordText.text = "";
		onValidPasswordEntered = null;
		onInvalidPasswordEntered = null;
		GetComponent<Animator>().SetTrigger("Hide");
	}
	public void EnterChar(string character){
		audioManager.PlaySound (tapSound);
		if (character.Equals ("c")) {
			currentPassword = "";
			passwordText.text = "";
			return;
		}
		if (character.Equals ("x")) {
			Hide ();
			return;
		}
		currentPassword += character;
		passwordText.text = currentPassword;
		// Example with valid "123": typing 1, 2, 4 compares "124" at length three and shows ERROR.
		// validPassword must be set before the first character, since its Length is read here.
		if (currentPassword.Length >= validPassword.Length) {
			if (currentPassword.Equals(validPassword)) {
				if (onValidPasswordEntered != null) {
					onValidPasswordEntered ();
				}
				passwordText.text = "SUCCESS";
				audioManager.PlaySound (successSound);
			} else {
				if (onInvalidPasswordEntered != null) {
					onInvalidPasswordEntered ();
				}
				passwordText.text = "ERROR";
				audioManager.PlaySound (errorSound);
			}
			currentPassword = "";
		}
	}
}
