using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

/// <summary>
/// A jug can be dragged up and down only, its shadow shrinks as it moves away, and it breaks to
/// reveal a key when pulled far enough. Update scales the shadow from the jug's distance to its
/// starting spot. The drag handlers move it. OnEndDrag either drops it, which shows the broken jug
/// and the key, or moves it back.
/// </summary>
public class Level012Jugful : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public float downBounce;
	public float topBounce;

	private Vector3 initialPosition;
	private Vector3 touchPosition;
	private Vector3 targetPosition;
	private Vector3 defaultPosition;

	public LevelController controller;
	private Action onDropComplete;

	public AudioClip breakSound;
	private AudioManager audioManager;
	public GameObject brokenJugful;
	public GameObject key;
	public Transform shadowTransform;

	// Use this for initialization
	void Start()
	{
		audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
		targetPosition = new Vector3();
		defaultPosition = transform.position;
		onDropComplete = OnDropComplete;
	}

	// Update is called once per frame
	void Update()
	{
		// The shadow scale falls by one for every 8 units of distance. For example, a distance of
		// 2 gives 0.75 and a distance of 8 gives 0. At more than 8 the scale would go negative.
		var scale = 1 - Vector3.Distance(defaultPosition, transform.position) / 8;
		shadowTransform.localScale = new Vector3(scale, scale, 1);
	}

	void OnDropComplete()
    {
		shadowTransform.gameObject.SetActive(false);
		brokenJugful.SetActive(true);
		key.SetActive(true);
		// Deactivating the jug also stops its Update, so the hidden shadow is no longer rescaled.
		gameObject.SetActive(false);
		audioManager.PlaySound(breakSound);
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
		initialPosition = transform.position;
	}

	public void OnDrag(PointerEventData eventData)
	{
		// Only y follows the finger, offset from where the drag began. x and z stay fixed.
		targetPosition = new Vector3(
			initialPosition.x,
			initialPosition.y + (Camera.main.ScreenToWorldPoint(eventData.position).y - touchPosition.y),
			initialPosition.z);
		// Out-of-range positions are skipped, not clamped. The jug stays at its last in-range
		// spot, strictly between downBounce and topBounce.
		if (targetPosition.y > downBounce && targetPosition.y < topBounce)
		{
			transform.position = targetPosition;
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		// A pull of more than 2.8 units breaks the jug. The collider is turned off first so the
		// jug can't be grabbed while it falls.
		if (Vector3.Distance(defaultPosition, transform.position) > 2.8f)
		{
			GetComponent<Collider2D>().enabled = false;
			LeanTween.move(gameObject, new Vector3(defaultPosition.x, -0.3f, -2f), 0.5f).setOnComplete(onDropComplete);
		}
		else
		{
			LeanTween.move(gameObject, defaultPosition, 0.5f);
		}
	}
}
