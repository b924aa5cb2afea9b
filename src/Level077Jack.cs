/*
 * Opens the pump by holding a pointer down: while a press is held, Update pushes the pump's left
 * and right parts and both doors apart every frame. Once the left part is far enough out, the jack
 * disables its own collider and reports the room opened to the level controller. Releasing the
 * pointer stops the motion, and a new press resumes it from wherever it was left.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class Level077Jack : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    // is touching
    public bool activated;

    // left wheels of pomp
    public Transform pompLeft;

    // right wheels of pomp
    public Transform pompRight;

    // left door 
    public Transform doorLeft;

    // right door
    public Transform doorRight;

    // pomp speed
    private float speed = 0.5f;
    // temp position
    private Vector3 tempPosition;

    // level controller
    public LevelController controller;

    // wind sound
    public AudioClip windSound;

    // OnPointerDown
    public void OnPointerDown(PointerEventData eventData) {
        activated = true;
        AudioManager.Instance.PlaySound(windSound);
    }

    // OnPointerUp
    public void OnPointerUp(PointerEventData eventData) {
        activated = false;
    }

    // Update
    void Update() {
        if (activated) {
            tempPosition = pompLeft.position;
            // At speed 0.5 and 60 frames per second each part moves about 0.0083 units per frame,
            // or 0.5 units per second held; the left-side parts move toward negative x and the
            // right-side parts toward positive x.
            tempPosition.x -= speed * Time.deltaTime;
            pompLeft.position = tempPosition;

            tempPosition = pompRight.position;
            tempPosition.x += speed * Time.deltaTime;
            pompRight.position = tempPosition;

            tempPosition = doorLeft.position;
            tempPosition.x -= speed * Time.deltaTime;
            doorLeft.position = tempPosition;

            tempPosition = doorRight.position;
            tempPosition.x += speed * Time.deltaTime;
            doorRight.position = tempPosition;

            // The stop test reads the left part's local x while the movement above is applied in
            // world space, so the threshold depends on its parent's transform; disabling the
            // collider stops further presses from reaching this object.
            if (pompLeft.localPosition.x < -0.67f) {
                activated = false;
                GetComponent<BoxCollider2D>().enabled = false;
                controller.SetRoomOpened();
            }
        }
    }
}
