/*
 * While its lever is on, the roller moves up and down every frame in local y, between about -1.755
 * and 2.635. At each end it reverses direction and plays the hit sound.
 */
using UnityEngine;

public class Level019PillarController : MonoBehaviour
{
    public float velocity;
    private float yPosition;
    public Level019Lever lever;
    public GameObject roller;
    public AudioClip hitSound;
    private AudioManager audioManager;

    void Start()
    {
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
        // The inspector value is overwritten here, so the roller always starts at y 0 moving up at
        // 10 units per second.
        velocity = 10;
        yPosition = 0;
    }

    void Update()
    {
        if (lever.IsOn())
        {
            yPosition += velocity * Time.deltaTime;
            if (yPosition < -1.76f)
            {
                yPosition = -1.755f;
                velocity *= -1;
                audioManager.PlaySound(hitSound);
            }
            else if (yPosition > 2.64) {
                yPosition = 2.635f;
                velocity *= -1;
                audioManager.PlaySound(hitSound);
            }
            roller.transform.localPosition = new Vector3(roller.transform.localPosition.x, yPosition, -0.03f);
        }
    }
}
