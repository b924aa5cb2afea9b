/*
 * Watches the device accelerometer and fires onShakeComplete once enough sampled movement has
 * built up. Every inputReadFrequency seconds, Update compares the acceleration vector with the
 * previous sample. Each sample whose direction changed by at least minimalAngleDifference degrees
 * adds one interval to shakeTimer. The handler added in Start disables the collider and drops the
 * object with a fly sound and a hit sound.
 */
using DG.Tweening;
using UnityEngine;

public class Level058Head : MonoBehaviour
{
    public delegate void OnShakedHandler();

    public event OnShakedHandler onShakeComplete;

    public bool active;
    public float minimalAngleDifference = 2f;
    public float inputReadFrequency = 0.3f;
    public float timeToShake = 1f;
    private Vector3 prevAccelData;
    private float inputReadTimer;
    private float shakeTimer;

    public AudioClip soundFly;
    public AudioClip soundHit;

    void Start()
    {
        // Subscribed before Activate so the event already has a handler whenever Update invokes
        // it.
        onShakeComplete += () =>
        {
            gameObject.GetComponent<Collider2D>().enabled = false;
            AudioManager.Instance.PlaySound(soundFly);
            transform.DOLocalMoveY(-1.157f, 1f)
                .SetEase(Ease.InExpo)
                .OnComplete(() =>
                {
                    AudioManager.Instance.PlaySound(soundHit);
                });
        };
        Activate();
    }

    public void Activate()
    {
        // Takes a fresh baseline so the first comparison is not made against an old vector.
        prevAccelData = Input.acceleration;
        active = true;
        inputReadTimer = 0f;
    }

    void Update()
    {
        if (active)
        {
            inputReadTimer += Time.deltaTime;
            if (inputReadTimer >= inputReadFrequency)
            {
                inputReadTimer = 0f;

                // Angle in degrees between the two vectors, so a change in strength alone along
                // the same direction does not count.
                float angle = Vector3.Angle(prevAccelData, Input.acceleration);

                if (angle >= minimalAngleDifference)
                {
                    // Adds the sample interval, and shakeTimer is never reset, so the required
                    // shaking accumulates across pauses.
                    shakeTimer += inputReadFrequency;
                    // With the defaults of 0.3 s samples and timeToShake 1, four qualifying
                    // samples are needed (0.3, 0.6, 0.9, 1.2).
                    if (shakeTimer >= timeToShake)
                    {
                        // Cleared before the event fires so the drop runs once.
                        active = false;
                        onShakeComplete();
                    }
                }

                prevAccelData = Input.acceleration;
            }
        }
    }
}
