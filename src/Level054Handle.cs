/*
 * Runs a dial puzzle over a row of lights. Each tap turns the handle 30 degrees and moves value
 * one step through 0 to 11. While the handle is idle, every 2 s Update toggles the light at index
 * value and checks whether all lights match. Once they do, the panel shrinks, the box is shown
 * open and this component disables itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level054Handle : MonoBehaviour, IPointerClickHandler {

    public LevelController controller;
    /// <summary>
    /// Indexed by value, which ranges 0 to 11, so the array needs at least 12 lights.
    /// </summary>
    public Level054Light[] lights;

    /// <summary>
    /// A 30 degree step each tap; twelve taps make a full turn, which matches value wrapping after
    /// 11.
    /// </summary>
    private Vector3 rotation = new Vector3(0f, 0f, -30f);
    private bool locked;
    private int value;
    float lightSwitchTimer;
    public GameObject boxClosed;
    public GameObject boxOpened;
    public AudioClip tapSound;
    public AudioClip successSound;

    private void Start() {

        value = 0;

    }

    public void CheckPuzzle() {

        for(int i = 0; i < lights.Length; ++i) {

            if(!lights[i].Valid()) {

                return;

            }

        }

        // Success shrinks the handle's parent, the same object the box enlarged.
        transform.parent.DOScale(0f, 0.5f);
        boxClosed.SetActive(false);
        boxOpened.SetActive(true);
        AudioManager.Instance.PlaySound(successSound);
        // Disabling stops Update, so no light is toggled after the puzzle is solved.
        this.enabled = false;

    }

    public void OnPointerClick(PointerEventData eventData) {

        if (!locked) {
            
            AudioManager.Instance.PlaySound(tapSound);
            locked = true;
            // After the turn, value advances, for example from 11 back to 0, and the timer
            // restarts, so the new light gets a full 2 s before its first toggle.
            transform.DORotate(rotation, 0.5f, RotateMode.LocalAxisAdd).OnComplete(() => { value++; if (value > 11) value = 0; lightSwitchTimer = 0; locked = false; });

        }

    }

    private void Update() {

        // The timer pauses while the handle is turning.
        if(!locked) {

            lightSwitchTimer += Time.deltaTime;

            // For example, with value 3 the light at index 3 flips once every 2 s until the handle
            // is turned again.
            if(lightSwitchTimer > 2f) {

                lights[value].ToggleState();
                CheckPuzzle();
                lightSwitchTimer = 0;

            }

        }

    }

}
