using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds the night flags for this level and opens the room when the keyboard reports a valid
/// password. The clock sets nightOn and the switcher reads it. The switcher flips deepNight.
/// </summary>
public class Level008Controller : MonoBehaviour
{	
	/// <summary>
	/// Set once by SetNightOn and never cleared here. As a bool field it starts false.
	/// </summary>
	private bool nightOn;
	private bool deepNight;
	public LevelKeyboardController controller;

	// Use this for initialization
	void Start()
	{
		deepNight = false;
	}

	public void ToggleDeepNight() {
		deepNight = !deepNight;
	}

	public bool IsDeepNight() {
		return deepNight;
	}

	public void SetNightOn() {
		nightOn = true;
	}

	public bool IsNightOn() {
		return nightOn;
	}

	public void OnKeyboardValidPasswordEntered()
    {
		// Opens the room through the LevelController on this same GameObject, then hides the
		// keyboard.
		gameObject.GetComponent<LevelController>().OpenRoom();
		controller.HideKeyboard();
    }
}
