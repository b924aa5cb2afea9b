/*
 * Tips a barrel over when the device is tilted to one side. Time with x acceleration above 0.8 is
 * summed, and once it reaches 0.1 s the barrel rotates to -90 degrees over 1 s and a sound plays.
 */
using UnityEngine;
using DG.Tweening;

public class Level055Barrel : MonoBehaviour {

    private float dropTimer;
    public AudioClip sound;

    void Update() {

        if(Input.acceleration.x > 0.8f) {

            // The timer is never reset, so tilts shorter than 0.1 s add up.
            dropTimer += Time.deltaTime;

            if(dropTimer >= 0.1f) {

                // Disabling first stops Update, so the rotation starts only once.
                this.enabled = false;
                transform.DORotate(new Vector3(0, 0, -90f), 1f, RotateMode.Fast).OnComplete(() => { AudioManager.Instance.PlaySound(sound); });

            }

        }

    }

}
