/*
 * Lets the player drag a body with a distance joint anchored at the pointer. Pressing makes the
 * body dynamic, so physics pulls it toward the pointer. Releasing disables the joint, stops the
 * body and makes it kinematic. Touching the object named PlayerPlatform wins and opens the room.
 * Touching any other collider plays an error, shakes the level and puts the body back at its
 * start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level092Player : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler {

    public DistanceJoint2D joint;
    Vector2 previousPosition;
    float timeFromLast;
    public LevelController controller;
    public AudioClip errorSound;
    public AudioClip successSound;

    void Start() {}
    void Update() {}

    public void OnDrag(PointerEventData eventData) {
        // The Vector3 from ScreenToWorldPoint converts to a Vector2 here, which drops z.
        joint.connectedAnchor = Camera.main.ScreenToWorldPoint(eventData.position);
        timeFromLast += Time.deltaTime;
        if (timeFromLast >= 0.1f) {
            timeFromLast = 0;
            previousPosition = eventData.position;
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
        joint.connectedAnchor = Camera.main.ScreenToWorldPoint(eventData.position);
        joint.enabled = true;
        GetComponent < Rigidbody2D > ().bodyType = RigidbodyType2D.Dynamic;
    }

    public void OnPointerUp(PointerEventData eventData) {
        joint.enabled = false;
        GetComponent < Rigidbody2D > ().velocity = Vector2.zero;
        GetComponent < Rigidbody2D > ().bodyType = RigidbodyType2D.Kinematic;
    }

    void OnTriggerEnter2D(Collider2D collider) {
        if (collider.gameObject.name.Equals("PlayerPlatform")) {
            AudioManager.Instance.PlaySound(successSound);
            // The parent shrinks over one second and is deactivated before OpenRoom.
            transform.parent.DOScale(0, 1).OnComplete(() => {
                transform.parent.gameObject.SetActive(false);
                controller.OpenRoom();
            });
            // The joint, body motion and collider all stop at once, so no more motion or trigger
            // events follow during the shrink.
            joint.enabled = false;
            GetComponent < Rigidbody2D > ().isKinematic = true;
            GetComponent < Collider2D > ().enabled = false;
        } else {
            AudioManager.Instance.PlaySound(errorSound);
            controller.Shake(1, 0.1f);
            joint.enabled = false;
            GetComponent < Rigidbody2D > ().velocity = Vector2.zero;
            GetComponent < Rigidbody2D > ().isKinematic = true;
            // The body returns to a fixed local position. The next press makes it dynamic again.
            transform.localPosition = new Vector3(0.039f, -2.071f, -1);
        }
    }
}
