using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level091Point : MonoBehaviour, IPointerClickHandler {

    SpriteRenderer renderer;
    public bool turnedOn;
    public Level091Controller controller;
    public AudioClip tapSound;

    void Start() {
        renderer = GetComponent < SpriteRenderer > ();
    }

    /// <summary>
    /// The flag clears at once but the fade takes 0.5s, so for a moment a point can look lit while
    /// already counted as off. A fade-in still running is killed, so it cannot turn the point on.
    /// </summary>
    public void TurnOff() {
        renderer.DOKill();
        renderer.DOFade(0, 0.5f);
        turnedOn = false;
    }

    public void TurnOn() {
        AudioManager.Instance.PlaySound(tapSound);
        renderer.DOFade(1, 0.5f).OnComplete(() => {
            // The flag is set only when the fade completes.
            turnedOn = true;
            controller.CheckPuzzle();
        });
    }

    public void OnPointerClick(PointerEventData eventData) {
        TurnOn();
    }
}
