using UnityEngine;
using DG.Tweening;

public class Level091Controller : MonoBehaviour {

    public Level091Point[] points;
    public AudioClip successSound;
    public LevelController controller;
    private bool solved;

    /// <summary>
    /// Opens the room only when every point is on, and only once. An empty array counts as solved.
    /// </summary>
    public void CheckPuzzle() {
        if (solved) {
            return;
        }
        for (int i = 0 ; i < points.Length ; i++) {
            if (!points[i].turnedOn) {
                return;
            }
        }
        solved = true;
        AudioManager.Instance.PlaySound(successSound);
        transform.DOScale(0, 1).OnComplete(() => {
            controller.OpenRoom();
        });
    }
}
