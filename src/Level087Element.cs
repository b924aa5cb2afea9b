/*
 * Gives a puzzle piece a quarter turn per tap, cycling its state from 0 to 3, and reports to the
 * controller once the turn ends. Taps count only when unlocked is set and no turn is running.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level087Element : MonoBehaviour, IPointerClickHandler {

    public int state;
    bool locked;
    public bool unlocked;
    public Level087Controller controller;
    public AudioClip tapSound;

    public void OnPointerClick(PointerEventData eventData) {
        if (unlocked && !locked) {
            AudioManager.Instance.PlaySound(tapSound);
            // locked marks a turn in progress. It is cleared in the callback, after CheckPuzzle
            // has seen the new state.
            locked = true;
            state++;
            if (state >= 4) {
                state = 0;
            }
            // Example: state 3 wraps to 0, so the target angle is 0°.
            transform.DORotate(new Vector3(0, 0, 90 * state), 1).OnComplete(() => {
                controller.CheckPuzzle();
                locked = false;
            });
        }
    }
}
