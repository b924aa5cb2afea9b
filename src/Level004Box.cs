/*
 * Runs the box puzzle. The first pointer release opens the box and shows the handle. After that,
 * holding the pointer lowers the handle and releasing lets it rise back, at 0.2 units per second.
 * On each frame it moves, the handle's depth picks one of ten number indices to light, and
 * reaching index 0 stops the puzzle and opens the room.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level004Box : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	private bool opened;
	public Sprite openedBoxDrawable;
	public GameObject handler;
	public LevelController controller;

	public Level004Number[] numbers;
	private bool movingDown;
	private float maxY;
	private float minY;
	private float step;
	private float speed;
	private bool indexChanged;

	private GameManager gameManager;

	private bool active;

	public AudioClip openDoorSound;
	public AudioClip tapSound;
	private AudioManager audioManager;

	void Start () {
		speed = 0.2f;
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		audioManager = GameObject.Find ("GameManager").GetComponent<AudioManager> ();

		opened = false;
		maxY = handler.transform.position.y;
		// The handle travels 0.47 below its start, and step is 0.47 / 9, so the full travel spans
		// indices 9 down to 0.
		minY = handler.transform.position.y - 0.47f;
		step = 0.052222222f;

		active = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (active) {
			indexChanged = false;
			if (movingDown) {
				if (handler.transform.position.y > minY) {
					handler.transform.position = new Vector3 (
						handler.transform.position.x, 
						handler.transform.position.y - speed * Time.deltaTime, 
						handler.transform.position.z
					);
					indexChanged = true;
				}
			} else {
				if (handler.transform.position.y < maxY) {
					handler.transform
						.position = new Vector3 (
						handler.transform.position.x, 
						handler.transform.position.y + speed * Time.deltaTime, 
						handler.transform.position.z
					);
					indexChanged = true;
				}
			}
			if (indexChanged) {
				// Example: 0.26 below maxY gives 0.26 / 0.0522 ≈ 4.98, rounded to 5, so id 4.
				// Reaching id 0 needs about 0.444 of travel, which is about 2.2 seconds of
				// holding.
				int id = 9 - Mathf.RoundToInt ((maxY - handler.transform.position.y) / step);
				for (int i = 0; i < numbers.Length; i++) {
					if (i == id) {
						if (!numbers [i].IsActive ()) {
							audioManager.PlaySound (tapSound);
							numbers [i].SetActive (true);
						}
					} else {
						numbers [i].SetActive (false);
					}
				}
				if (id == 0) {
					active = false;
					controller.OpenRoom ();
				}
			}
		}
	}
	public void OnPointerDown (PointerEventData eventData)
	{
		if (opened) {
			movingDown = true;
		}
	}
	public void OnPointerUp (PointerEventData eventData)
	{
		if (!opened) {
			opened = true;
			GetComponent<SpriteRenderer> ().sprite = openedBoxDrawable;
			audioManager.PlaySound (openDoorSound);
			handler.SetActive (true);
		}
		movingDown = false;

	}
}
