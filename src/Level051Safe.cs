/*
 * Tapping the safe shows a keyboard from the LevelKeyboardController on the same object. OpenSafe
 * swaps the closed safe for the opened one and hides that keyboard.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level051Safe : MonoBehaviour, IPointerClickHandler {

    public GameObject safeClosed;
    public GameObject safeOpened;

    public void OpenSafe() {

        safeClosed.SetActive(false);
        safeOpened.SetActive(true);
        gameObject.GetComponent<LevelKeyboardController>().HideKeyboard();

    }

    public void OnPointerClick(PointerEventData eventData) {



        gameObject.GetComponent<LevelKeyboardController>().ShowKeyboard();

    }



}
