/*
 * Sweeps one full clockwise turn in four seconds with a sonar sound, and briefly lights each
 * sprite its trigger touches.
 */
using UnityEngine;
using DG.Tweening;

public class Level091Radar : MonoBehaviour {

    public AudioClip sonarSound;

    public void Rotate() {
        AudioManager.Instance.PlaySound(sonarSound);
        // FastBeyond360 makes -360 a real full turn, not a rotation of zero.
        transform.DORotate(new Vector3(0, 0, -360), 4, RotateMode.FastBeyond360);
    }

    void OnTriggerEnter2D(Collider2D collider) {
        // The touched object needs a SpriteRenderer. It fades in over 0.5s, then the delayed tween
        // fades it out from 0.5s to 1s.
        collider.gameObject.GetComponent < SpriteRenderer > ().DOFade(1, 0.5f);
        collider.gameObject.GetComponent < SpriteRenderer > ().DOFade(0, 0.5f).SetDelay(0.5f);
    }
}
