/*
 * A cannon moves left while the device is tilted left, locks once it reaches leftBounce, and then
 * takes two inventory items in turn by tap. Update drives the tilt phase until locked is set and
 * the sprites cross-fade. After that, OnPointerClick walks state from ROTATED to READY (cannonball
 * used) and then fires (matches used). The Fire and OpenRoom methods show the explosion and open
 * the room.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

public class Level006Canon : MonoBehaviour, IPointerClickHandler
{
	// 0. UNDEFINED
	// 1. PLACED
	// 2. ROTATED
	// 3. READY
	public enum State { UNDEFINED, PLACED, ROTATED, READY };

	public float dragSpeed = 3.0f;
	public float leftBounce;
	public float rightBounce;

	private Vector3 initialPosition;
	private Vector3 touchPosition;
	private Vector3 targetPosition;

	private bool locked;
	/// <summary>
	/// Starts as UNDEFINED and is set to ROTATED by Update at the moment the cannon locks.
	/// </summary>
	private State state;

	private GameManager gameManager;
	private AudioManager audioManager;

	public AudioClip dragCanonSound;
	public AudioClip explosionSound;
	public AudioClip matchesSound;

	public GameObject canonRight;
	public GameObject canonCenter;
	public GameObject doorLeft;
	public GameObject doorRight;
	public Sprite doorLeftDrawable;
	public Sprite doorRightDrawable;

	public Entity canonBall;
	public Entity matches;

	public LevelController controller;
	public GameObject explosion;

	// Use this for initialization
	void Start() {
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		targetPosition = new Vector3();
		locked = false;
		state = State.UNDEFINED;
		audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
	}

	// Update is called once per frame
	void Update() {
		// Tilt only moves the cannon while locked is false, so once it locks the tilt input has no
		// further effect.
		if (!locked) {
			if (transform.position.x > leftBounce) {
				// The cannon moves only on a strong tilt (x below -0.8) and moves dragSpeed units
				// per second. At 3.0 and 60 fps, one frame moves it about 0.05.
				if (Input.acceleration.x < -0.8f) {
					targetPosition = transform.position;
					targetPosition.x -= dragSpeed * Time.deltaTime;
					transform.position = targetPosition;
				}
			}

			// The bound is checked before each step, so the last step can land just left of
			// leftBounce. The difference is then negative and still passes this <= 0.15 test. The
			// test runs every frame even without tilt, so a cannon starting within 0.15 locks on
			// the first frame.
			if ((transform.position.x - leftBounce) <= 0.15f) {
				locked = true;
				state = State.ROTATED;
				// Cross-fades over 0.5 s: canonRight fades out while canonCenter fades in.
				LeanTween.alpha(canonRight, 0, 0.5f);
				LeanTween.alpha(canonCenter, 1.0f, 0.5f);
			}
		}
	}

	public void OnPointerClick(PointerEventData eventData) {
		if (locked) {
			if (state.Equals(State.PLACED)) {
				state = State.ROTATED;
			}
			else if (state.Equals(State.ROTATED) && gameManager.GetInventoryController().FindSelectedCell() != null && gameManager.GetInventoryController().FindSelectedCell().GetEntity().Equals(canonBall)) {
				gameManager.GetInventoryController().FindSelectedCell().Clean();
				state = State.READY;
			}
			else if (state.Equals(State.READY) && gameManager.GetInventoryController().FindSelectedCell() != null && gameManager.GetInventoryController().FindSelectedCell().GetEntity().Equals(matches)) {
				gameManager.GetInventoryController().FindSelectedCell().Clean();
				// Setting READY in the branch above makes the matches branch reachable on a later
				// tap. Here the matches are used up and the Fire trigger starts the cannon
				// animation.
				GetComponent<Animator>().SetTrigger("Fire");
				audioManager.PlaySound(matchesSound);
			}
		}
	}

	public void Fire() {
		audioManager.PlaySound(explosionSound);
		doorLeft.GetComponent<SpriteRenderer>().sprite = doorLeftDrawable;
		doorRight.GetComponent<SpriteRenderer>().sprite = doorRightDrawable;
		explosion.SetActive(true);
		explosion.GetComponent<Animator>().SetTrigger("Blowup");
	}

	public void OpenRoom() {
		controller.OpenRoom();
	}
}
