using UnityEngine;
using DG.Tweening;

public class Level091Controller : MonoBehaviour {

    public Level091Point[] points;
    public AudioClip successSound;
    public LevelController controller;

    /// <summary>
    /// Opens the room only when every point is on. An empty array counts as solved.
    /// </summary>
    public void CheckPuzzle() {
        for (int i = 0 ; i < points.Length ; i++) {
            if (!points[i].turnedOn) {
                return;
            }
        }
        AudioManager.Instance.PlaySound(successSound);
        transform.DOScale(0, 1).OnComplete(() => {
            controller.OpenRoom();
        });
    }
}
