/*
 * Detects a device shake after the ceiling is opened. OnCeilHit reveals the opened ceiling and
 * arms detection. Update then samples the accelerometer every inputReadFrequency seconds and
 * counts the intervals in which its direction turned by at least minimalAngleDifference degrees.
 * When the counted time reaches timeToShake, detection stops and the completion event fires. That
 * event disables this component, triggers Show on the turel animator and plays the power sound.
 */
using UnityEngine;

public class Level023Axe : MonoBehaviour
{
    public delegate void OnShakedHandler();

    public GameObject openedCeil;
    public GameObject turel;

    public float minimalAngleDifference = 2f;
    public float inputReadFrequency = 0.3f;
    public float timeToShake = 1f;
    public bool active;
    private Vector3 prevAccelData;
    private float inputReadTimer;
    private float shakeTimer;
    public AudioClip powerSound;

    public event OnShakedHandler onShakeComplete;

    public void OnCeilHit()
    {
        openedCeil.SetActive(true);
        LeanTween.alpha(openedCeil, 1, 1f);
        active = true;
    }
    // Use this for initialization
    void Start()
    {
        onShakeComplete += () => {
            enabled = false;
            turel.GetComponent<Animator>().SetTrigger("Show");
            AudioManager.Instance.PlaySound(powerSound, 1.8f);
        };
        Activate();
    }

    public void Activate()
    {
        // Activate only records a baseline sample and leaves detection off. OnCeilHit later turns
        // detection on without refreshing that baseline.
        prevAccelData = Input.acceleration;
        active = false;
        inputReadTimer = 0;
    }
    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            inputReadTimer += Time.deltaTime;
            if (inputReadTimer >= inputReadFrequency)
            {
                inputReadTimer = 0;
                if (Vector3.Angle(prevAccelData, Input.acceleration) >= minimalAngleDifference)
                {
                    // Each qualifying sample adds its whole interval. shakeTimer is never reset.
                    shakeTimer += inputReadFrequency;
                    // With the defaults 0.3 and 1, the fourth qualifying sample brings the total
                    // to 1.2 and completes the shake, and those samples need not be consecutive.
                    if (shakeTimer >= timeToShake)
                    {
                        active = false;
                        onShakeComplete();
                    }
                }
                prevAccelData = Input.acceleration;
            }
        }
    }
}
