/*
 * Drags this object so that it keeps the offset it had from the pointer when the drag began, and
 * stays on its original z. During the drag, every listed object within 1.5 units has its
 * BoxCollider2D turned on and every other one has it turned off. Null entries are skipped and keep
 * their current collider state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level094Lighten : MonoBehaviour, IDragHandler, IBeginDragHandler {

	public float leftBounce;
	public float rightBounce;
	Vector3 initialPosition;
	Vector3 touchPosition;
	Vector3 targetPosition;
	public Transform[] objects;

	void Start () {
		targetPosition = new Vector3();
	}

	public void OnBeginDrag(PointerEventData eventData) {
		touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
		initialPosition = transform.position;
	}

    public void OnDrag(PointerEventData eventData) {
		// x and y shift by the world-space distance the pointer has moved since OnBeginDrag.
		targetPosition.Set(initialPosition.x + (Camera.main.ScreenToWorldPoint(eventData.position).x - touchPosition.x), initialPosition.y + (Camera.main.ScreenToWorldPoint(eventData.position).y - touchPosition.y), initialPosition.z);
		transform.position = targetPosition;


		for (int i = 0 ; i < objects.Length ; i++) {
			if (objects[i] != null && Vector3.Distance(transform.position, objects[i].position) < 1.5f) {
				objects[i].gameObject.GetComponent<BoxCollider2D>().enabled = true;
			} else if (objects[i] != null) {
				objects[i].gameObject.GetComponent<BoxCollider2D>().enabled = false;
			}
		}
	}
}
