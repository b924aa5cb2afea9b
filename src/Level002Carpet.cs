/*
 * Slides the object sideways by dragging. Each drag event shifts its starting x by the pointer's
 * world-space x movement, while y and z stay put.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level002Carpet : MonoBehaviour, IBeginDragHandler,IDragHandler {
	public float leftBounce;
	public float rightBounce;

	private Vector3 initialPosition;

	private Vector3 touchPosition;
	private Vector3 targetPosition;
	public AudioClip onDragSound;
	private AudioManager audioManager;

	// Use this for initialization
	void Start () {
		targetPosition = new Vector3 ();
		audioManager = GameObject.FindObjectOfType<AudioManager> ();
	}
	public void OnBeginDrag(PointerEventData eventData){
		touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
		initialPosition = transform.position;

		if (audioManager != null && onDragSound != null) {
			audioManager.PlaySound (onDragSound);
		} 
	}
	public void OnDrag(PointerEventData eventData){
		targetPosition.Set (initialPosition.x + (Camera.main.ScreenToWorldPoint (eventData.position).x - touchPosition.x), initialPosition.y, initialPosition.z);

		// Example: start x 0 and pointer moved 2.5 give target 2.5; with rightBounce 2 the move is
		// skipped, so the object stays at its last in-range spot instead of clamping.
		if (targetPosition.x > leftBounce && targetPosition.x < rightBounce) {
			transform.position = targetPosition;
		}
	}
}
