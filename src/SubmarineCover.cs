/*
 * Lets an object be dragged horizontally. OnBeginDrag records the touch's world point and the
 * object's position, and OnDrag shifts x by the pointer's travel while keeping y and z. A move
 * lands only if x stays strictly between leftBounce and rightBounce, so with bounds -2 and 2, a
 * drag from x 1 by +1.5 is ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SubmarineCover : MonoBehaviour, IBeginDragHandler,IDragHandler
{
    public float leftBounce;
    public float rightBounce;
    private Vector3 initialPosition;
    private Vector3 touchPosition;
    private Vector3 targetPosition;
    private AudioManager audioManager;
    public AudioClip dragSound;
    public HelpBehaviour help;

    void Start()
    {
        targetPosition = new Vector3();
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
        initialPosition = this.transform.position;
        audioManager.PlaySound(dragSound);
    }
    public void OnDrag(PointerEventData eventData)
    {
		targetPosition.Set(initialPosition.x + (Camera.main.ScreenToWorldPoint(eventData.position).x - touchPosition.x), initialPosition.y, initialPosition.z);
        if ((targetPosition.x > leftBounce) && (targetPosition.x < rightBounce))
        {
			this.transform.position = targetPosition;
        }
    }
}
