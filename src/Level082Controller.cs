/*
 * Runs a rotating-circles puzzle: each circle holds an ordered ring of positions, and each
 * position has a current colour type, a required type and a figure transform. RotateCircle shifts
 * every figure one slot forward and moves the last one to the front. When the move ends,
 * CheckPuzzle compares every position, and the room opens only if every current type matches its
 * required type.
 */
using UnityEngine;
using DG.Tweening;

public class Level082Controller : MonoBehaviour {

    // color types
    public enum Type
    {
        RED,
        GREEN        
    }

    // Declaration of circles
    [System.Serializable]
    public struct Circle
    {
        public Level082Position[] positions;
    }

    // circles elements
    public Circle[] circles;

    // Level Controller
    public LevelController controller;

    // locked when new animation started
    private bool locked;

    // Variable for audio rotate sound
    public AudioClip rotateSound;

    // Variable for audio success sound
    public AudioClip successSound;

    // Check resolution
    public void CheckPuzzle() {
        for(int i = 0; i < circles.Length; i++) {
            for(int j = 0; j < circles[i].positions.Length; j++) {
                // A single mismatch returns early, so the success sound and the shrink run only
                // when all positions in all circles match.
                if (!circles[i].positions[j].currentType.Equals(circles[i].positions[j].requiredType)) {
                    return;
                }
            }
        }

        AudioManager.Instance.PlaySound(successSound);
        transform.DOScale(0, 1).OnComplete(()=> {
            controller.OpenRoom();
        });
    }
  
    // Rotate circle
    public void RotateCircle(int id) {
        if (!locked) {
            locked = true;
            AudioManager.Instance.PlaySound(rotateSound);
            var circle = circles[id];
            // The last position's type and figure are saved first because the loop overwrites
            // them; for example, three positions holding A, B, C hold C, A, B after the loop and
            // the wrap.
            var tempType = circle.positions[circle.positions.Length-1].currentType;
            var tempFigure = circle.positions[circle.positions.Length - 1].figure;
            for (int i = circle.positions.Length-1; i > 0; i--) {
                circle.positions[i].currentType = circle.positions[i - 1].currentType;
                circle.positions[i].figure = circle.positions[i - 1].figure;
                // Setting the parent keeps the figure's world position, so the local move to zero
                // then slides it into its new slot over one second.
                circle.positions[i].figure.parent = circle.positions[i].transform;
                circle.positions[i].figure.DOLocalMove(Vector3.zero, 1);
            }
            circle.positions[0].currentType = tempType;
            circle.positions[0].figure = tempFigure;
            circle.positions[0].figure.parent = circle.positions[0].transform;
            // Only the move at position 0 carries the callback; every move lasts one second, so
            // the check and the unlock follow the whole rotation.
            circle.positions[0].figure.DOLocalMove(Vector3.zero, 1).OnComplete(()=> {
                CheckPuzzle();
                locked = false;
            });
        }
    }
}
