using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Tapping shows the password keyboard, and a valid password opens the room and hides the keyboard.
/// </summary>
public class Level013Keyboard : MonoBehaviour, IPointerClickHandler
{
	private LevelKeyboardController controller;
	public LevelController levelController;

	// Use this for initialization
	void Start()
	{
		// The keyboard controller is taken from this same GameObject. Both handlers use it, so
		// they expect Start to have run.
		controller = gameObject.GetComponent<LevelKeyboardController>();
	}

	public void OnKeyboardValidPasswordEntered()
	{
		levelController.OpenRoom();
		controller.HideKeyboard();
	}

	public void OnPointerClick(PointerEventData eventData) {
		controller.ShowKeyboard();
	}
}
