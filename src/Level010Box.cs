/*
 * A box is dragged only horizontally between leftBounce and rightBounce. Pointer down makes the
 * rigidbody kinematic so physics stops moving it while it is held. Pointer up hands it back to
 * physics. OnBeginDrag stores the start points that OnDrag offsets from.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class Level010Box : MonoBehaviour, IBeginDragHandler, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
	public float leftBounce;
	public float rightBounce;
	private Vector3 initialPosition;
	private Vector3 touchPosition;
	private Vector3 targetPosition;

	// Use this for initialization
	void Start()
	{
		targetPosition = new Vector3();
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// Kinematic while held, so gravity set by Level010Controller doesn't pull the box away
		// from the finger.
		gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
		initialPosition = transform.position;
	}

	public void OnDrag(PointerEventData eventData)
	{
		// Only x follows the finger. y and z stay where the drag began.
		targetPosition = new Vector3(initialPosition.x + (Camera.main.ScreenToWorldPoint(eventData.position).x - touchPosition.x), initialPosition.y, initialPosition.z);
		// An if/else clamp: x below leftBounce snaps to it, and x above rightBounce snaps to that.
		if(targetPosition.x < leftBounce)
        {
			targetPosition.x = leftBounce;
        } else if(targetPosition.x > rightBounce)
        {
			targetPosition.x = rightBounce;
        }
		transform.position = targetPosition;
	}
}
