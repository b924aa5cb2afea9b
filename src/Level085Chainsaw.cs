using UnityEngine;
/// <summary>
/// Tilting the device right past 0.8 pushes the chainsaw right, but only while it is strictly
/// between the two bounds.
/// </summary>
public class Level085Chainsaw : MonoBehaviour {
    // right bounding coordinate
    public float rightBounce;

    // left bounding coordinate
    public float leftBounce;

    // speed of drag
    public float dragSpeed = 1;

    // target position
    private Vector3 targetPosition;

    // Start is called before the first frame update
    private void Start() {
        // set pickup action
        GetComponent<Entity>().SetOnPushAction(() => {
            OnPickUp();
        });
    }

    // On Pick up
    public void OnPickUp() {
        // Disabling the component stops Update, so tilting no longer moves the picked-up chainsaw.
        enabled = false;
    }

    private void Update() {
        if (transform.position.x > leftBounce && transform.position.x < rightBounce) {
            if (Input.acceleration.x > 0.8f) {
                targetPosition = transform.position;
                // At a dragSpeed of 1 and 60 fps, each frame moves it about 0.017 units.
                targetPosition.x += dragSpeed * Time.deltaTime;
                transform.position = targetPosition;
            }
        }
    }
}
