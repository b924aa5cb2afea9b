/*
 * Lets the player pull the chain vertically: a pointer press arms dragging, the drag start records
 * the pointer's world position and the chain's position, and each drag event moves the chain by
 * the pointer's vertical change only. The top is clamped at y 4.2. Reaching the lower limit ends
 * the interaction: the component disables itself, the holder's collider is disabled and the holder
 * slides, then the chain eases to local y 1.8 and the box is activated.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level084Chain : MonoBehaviour, IBeginDragHandler, IDragHandler, IPointerDownHandler {
    
    // variable for initialposition
    private Vector3 initialPosition;
    
    // variable to save touch position
    private Vector3 touchPosition;
    
    // variable for target position
    private Vector3 targetPosition;
    
    // box
    public GameObject box;

    // variable for audio on drag sound
    public AudioClip onDragSound;
    
    // variable for chain holder
    public Transform chainHolder;

    // dragging
    private bool dragging;

    // sound manager
    private AudioManager audioManager;

    // OnStart
    private void Start() {
        targetPosition = new Vector3();
    }

    // OnBeginDrag
    public void OnBeginDrag(PointerEventData eventData) {

        if (dragging) {
            touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
            initialPosition = transform.position;

            if (onDragSound != null) {
                AudioManager.Instance.PlaySound(onDragSound);
            }
        }
    }

    // OnDrag
    public void OnDrag(PointerEventData eventData) {
        if (dragging) {

            // x and z stay at the start values; with the touch starting at world y 3 and the
            // pointer now at y 2, the target y is the start y minus 1.
            targetPosition.Set(initialPosition.x, initialPosition.y + (Camera.main.ScreenToWorldPoint(eventData.position).y - touchPosition.y), initialPosition.z);

            float lowerLimit;
            // The lower limit depends on the chain's world x: outside the range -1.1 to 0.7 the
            // chain stops at 2.6, and inside it the chain can go down to 0 before the release
            // sequence runs.
            if (transform.position.x <= -1.1f || transform.position.x >= 0.7f) {
                lowerLimit = 2.6f;
            }
            else {
                lowerLimit = 0;
            }
            if (targetPosition.y <= lowerLimit) {
                targetPosition.y = lowerLimit;
                GetComponent<Level084Chain>().enabled = false;
                chainHolder.GetComponent<BoxCollider2D>().enabled = false;
                chainHolder.DOLocalMoveX(0.03f, 1).OnComplete(()=> {
                    transform.DOLocalMoveY(1.8f, 1);
                });
                box.SetActive(true);
                dragging = false;
                return;
            }

            if (targetPosition.y >= 4.2f) {
                targetPosition.y = 4.2f;
            }

            transform.position = targetPosition;
        }
    }

    // OnPointerDown
    public void OnPointerDown(PointerEventData eventData) {
        dragging = true;
    }
}
