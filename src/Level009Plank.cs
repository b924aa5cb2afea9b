/*
 * A plank can be dragged within set bounds and falls away when pulled far enough. OnBeginDrag
 * records where the plank and the finger start. OnDrag moves the plank by the finger's offset from
 * that point. On release, OnEndDrag either drops the plank and opens the room, or moves it back to
 * its starting spot.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

public class Level009Plank : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public float leftBounce;
	public float rightBounce;
	public float downBounce;
	public float topBounce;

	private Vector3 initialPosition;
	private Vector3 touchPosition;
	private Vector3 targetPosition;
	/// <summary>
	/// The position when the scene starts, used both to measure the pull distance and as the return
	/// point.
	/// </summary>
	private Vector3 defaultPosition;

	public LevelController controller;
	private Action onDropComplete;

	private AudioManager audioManager;
	public AudioClip dragSound;
	public AudioClip hitSound;

	// Use this for initialization
	void Start() {
		audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
		targetPosition = new Vector3();
		defaultPosition = transform.position;
		// Caches the method as a delegate for LeanTween's completion callback.
		onDropComplete = OnDropComplete;
	}

	void OnDropComplete()
	{
		controller.OpenRoom();
		audioManager.PlaySound(hitSound);
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
		initialPosition = transform.position;
		audioManager.PlaySound(dragSound);
	}

	public void OnDrag(PointerEventData eventData)
	{
		// The plank moves by the finger's world offset from the drag start, so it keeps its grip
		// point instead of jumping to the finger. x is clamped to the left and right bounds. y is
		// clamped from the drag's starting y up to topBounce, so it can only be lifted.
		targetPosition = new Vector3(
			Mathf.Clamp(initialPosition.x + (Camera.main.ScreenToWorldPoint(eventData.position).x - touchPosition.x), leftBounce, rightBounce),
			Mathf.Clamp(initialPosition.y + (Camera.main.ScreenToWorldPoint(eventData.position).y - touchPosition.y), initialPosition.y, topBounce),
			initialPosition.z);
		transform.position = targetPosition;
	}

	public void OnEndDrag(PointerEventData eventData)
    {
		// A pull of more than 0.7 world units counts as a release. For example, moving 0.5 in both
		// x and y gives a distance of about 0.707 and drops the plank.
		if(Vector3.Distance(defaultPosition, transform.position) > 0.7f)
        {
			// The collider is turned off so the falling plank can't be grabbed again.
			GetComponent<Collider2D>().enabled = false;
			LeanTween.move(gameObject, new Vector3(defaultPosition.x, -1f, -2f), 0.5f).setOnComplete(onDropComplete);
		}
        else
        {
			LeanTween.move(gameObject, defaultPosition, 0.5f);
		}
	}
}
