/*
 * Runs a two-stage rotation puzzle over four elements, and each element calls CheckPuzzle after
 * its quarter turn ends. In the first stage, elements 00, 01 and 02 at states 2, 0 and 2 unlock
 * element03 and give it a new sprite. In the second stage, elements 00, 01 and 03 at states 0, 0
 * and 2 shrink this object and then open the room.
 */
using UnityEngine;
using DG.Tweening;

public class Level087Controller : MonoBehaviour {

    public Level087Element element00;
    public Level087Element element01;
    public Level087Element element02;
    public Level087Element element03;
    public Sprite element03UnlockedSprite;
    public LevelController controller;
    public AudioClip unlockSound;
    private bool opened;

    public void CheckPuzzle() {
        if (!element03.unlocked) {
            if (element00.state == 2 && element01.state == 0 && element02.state == 2) {
                AudioManager.Instance.PlaySound(unlockSound);
                element03.unlocked = true;
                element03.GetComponent < SpriteRenderer > ().sprite = element03UnlockedSprite;
                // State 1 goes with the 90° angle below, because each element's angle is 90 times
                // its state.
                element03.state = 1;
                element03.transform.eulerAngles = new Vector3(0, 0, 90);
            }
        } else if (!opened && element00.state == 0 && element01.state == 0 && element03.state == 2) {
            // Set once, so a later tap does not start another scale-down and OpenRoom.
            opened = true;
            AudioManager.Instance.PlaySound(unlockSound);
            transform.DOScale(0, 1).OnComplete(() => {
                controller.OpenRoom();
            });
        }
    }
}
