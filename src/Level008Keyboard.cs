using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Tapping this object shows the password keyboard through the assigned LevelKeyboardController.
/// </summary>
public class Level008Keyboard : MonoBehaviour, IPointerClickHandler
{
	public LevelKeyboardController controller;

	public void OnPointerClick(PointerEventData eventData) {
		controller.ShowKeyboard();
	}
}
