/*
 * Connects a level to the shared keyboard found on "KeyboardWrapper". ShowKeyboard registers the
 * success callback and password before showing it, which is needed each time because the
 * keyboard's Hide clears callbacks. A correct password sends the configured message name to the
 * configured component's GameObject.
 */
using UnityEngine;

public class LevelKeyboardController : MonoBehaviour {

	public string validPassword;

	public string onValidPasswordEntered;
	public Component onValidPasswordEnteredComponent;
	System.Action onValidPasswordEnteredAction;


	private KeyboardController controller;

	// Use this for initialization
	void Start () {
		controller = GameObject.Find ("KeyboardWrapper").GetComponent<KeyboardController> ();
		onValidPasswordEnteredAction = new System.Action (OnValidPasswordEntered);
	}

	public void ShowKeyboard () {
		controller.SetOnValidPasswordEntered (onValidPasswordEnteredAction);
		controller.SetValidPassword (validPassword);
		controller.Show ();
	}
	public void HideKeyboard() {
		controller.Hide ();
	}
	void OnValidPasswordEntered(){
		if (onValidPasswordEnteredComponent != null && onValidPasswordEntered != null) {
			onValidPasswordEnteredComponent.SendMessage (onValidPasswordEntered);
		}
	}
}
