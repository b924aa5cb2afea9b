/*
 * Detects shaking of the device. Every inputReadFrequency seconds it compares the accelerometer
 * direction with the previous sample. When enough samples differ by at least
 * minimalAngleDifference degrees, the picture slides down and a wind sound plays, once.
 */
using UnityEngine;
using DG.Tweening;

public class Level054Picture : MonoBehaviour {

    public delegate void OnShakedHandler();
    public event OnShakedHandler onShakeComplete;

    public bool active;
    public float minimalAngleDifference = 2.0f;
    public float inputReadFrequency = 0.3f;
    public float timeToShake = 1f;
    /// <summary>
    /// The accelerometer reading from the previous sample, used to measure how far the direction
    /// has moved.
    /// </summary>
    private Vector3 prevAccelData;
    private float inputReadTimer;
    private float shakeTimer;
    public AudioClip windSound;

    private void Start() {

        // The handler is subscribed in Start before Activate, so it is in place when a shake
        // completes.
        onShakeComplete += new OnShakedHandler(() => { transform.DOLocalMoveY(-1.04f, 1f); AudioManager.Instance.PlaySound(windSound); });
        Activate();

    }

    public void Activate() {

        // Sets the baseline so the first sample is compared with the pose at activation;
        // shakeTimer is left as it is.
        prevAccelData = Input.acceleration;
        active = true;
        inputReadTimer = 0;

    }

    private void Update() {

        if (active) {

            inputReadTimer += Time.deltaTime;

            if (inputReadTimer >= inputReadFrequency) {

                inputReadTimer = 0f;

                // With the defaults of 0.3 s and 1 s, four qualifying samples are needed: 0.9 s is
                // short, 1.2 s passes. Samples below the angle do not reset the count, so they
                // need not be consecutive.
                if (Vector3.Angle(prevAccelData, Input.acceleration) >= minimalAngleDifference) {

                    // Each qualifying sample adds its whole interval, so timeToShake counts
                    // seconds of shaking.
                    shakeTimer += inputReadFrequency;

                    if (shakeTimer >= timeToShake) {
                        // Cleared before invoking, so the event fires only once per activation.
                        active = false;
                        onShakeComplete();
                    }

                }

                // The baseline moves on at every sample, qualifying or not, so only change between
                // samples counts.
                prevAccelData = Input.acceleration;

            }

        }

    }



}
