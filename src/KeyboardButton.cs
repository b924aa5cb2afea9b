/*
 * Forwards this key's character to the keyboard on click; there "c" clears and "x" closes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class KeyboardButton : MonoBehaviour, IPointerClickHandler {
	public string character;
	public KeyboardController controller;

	public void OnPointerClick(PointerEventData eventData)
	{
		controller.EnterChar (character);
	}
}
