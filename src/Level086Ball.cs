using UnityEngine;
using DG.Tweening;

/// <summary>
/// The ball is rolled by tilting the device. Entering a trigger named exactly "Hole" opens the
/// room.
/// </summary>
public class Level086Ball : MonoBehaviour
{
    // current acceleration
    private Vector3 acceleration;

    // rigidbody
    private Rigidbody2D rigidbody;

    // default parent
    public Transform defaultParent;

    // Level Controller
    public LevelController controller;

    // controllable
    private bool controllable;

    // Variable for audio hit sound
    public AudioClip hitSound;

    // Variable for audio success sound
    public AudioClip successSound;

    // time
    private float timeFromLastSound = 4;

    // Start is called before the first frame update
    void Start()
    {
        controllable = true;
        rigidbody = GetComponent<Rigidbody2D>();
    }

    // OnTrigger Enter
    private void OnTriggerEnter2D(Collider2D collider) {
        if (collider.gameObject.name.Equals("Hole")) {
            Rigidbody2D r = GetComponent<Rigidbody2D>();
            // Making the body kinematic with zero velocity freezes the ball, and clearing
            // controllable stops the tilt forces.
            r.isKinematic = true;
            r.velocity = Vector3.zero;
            controllable = false;
            AudioManager.Instance.PlaySound(successSound);
            transform.DOScale(0, 1).OnComplete(()=> {
                controller.OpenRoom();
            });
        }
    }

    // On collision enter
    private void OnCollisionEnter2D(Collision2D collision) {
        // The hit sound plays at most once per second, however many contacts occur.
        if (timeFromLastSound > 1) {
            timeFromLastSound = 0;
            AudioManager.Instance.PlaySound(hitSound);
        }
    }

    // On Collision stay
    private void OnCollisionStay2D(Collision2D collision) {
        // The ball is parented to whatever it touches so it follows that surface. Exiting a
        // contact restores defaultParent.
        transform.parent = collision.gameObject.transform;
    }

    // On collision exit
    private void OnCollisionExit2D(Collision2D collision) {
        transform.parent = defaultParent;
    }

    // Update is called once per frame
    void Update()
    {
        timeFromLastSound += Time.deltaTime;
        if (controllable) {
            acceleration = Input.acceleration;
            // Only sideways tilt is used. For example, an x tilt of 0.5 becomes an impulse of 0.1
            // each frame.
            acceleration.y = 0;
            acceleration *= 0.2f;
            rigidbody.AddForce(acceleration, ForceMode2D.Impulse);
        }
    }
}
