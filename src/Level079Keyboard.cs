using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level079Keyboard : MonoBehaviour, IPointerClickHandler {

    // Tip transform
    public Transform tip;

    // Level Controller
    public LevelController controller;

    // Keyboard controller
    private LevelKeyboardController keyboardController;

    // Start is called before the first frame update
    void Start() {
        // Both handlers rely on a LevelKeyboardController on this same object.
        keyboardController = GetComponent<LevelKeyboardController>();
    }

    // Called when level opened
    public void OnLevelOpened() {
        keyboardController.HideKeyboard();
        tip.DOLocalMoveY(6, 2).OnComplete(()=> {
            controller.OpenRoom();
        });
    }

    // OnPointerClick
    public void OnPointerClick(PointerEventData eventData) {
        keyboardController.ShowKeyboard();
    }
}
