/*
 * A lever switch flips the gravity on a box, and the room opens when every button reports on.
 * Start sets the lever on and applies the state. Each tap flips isOn and applies it again.
 * CheckLevel is called by the buttons when they turn on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class Level010Controller : MonoBehaviour, IPointerClickHandler
{
	public Sprite onDrawable;
	public Sprite offDrawable;
	public GameObject leverOn;
	public GameObject leverOff;
	public SpriteRenderer labelRenderer;
	public Rigidbody2D boxRigidbody;
	public Level010Box boxController;
	public Level010Button[] buttons;
	public LevelController controller;
	public Animator boxAnimator;

	private bool isOn;

	public AudioClip switchSound;
	private AudioManager audioManager;

	// Use this for initialization
	void Start()
	{
		audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
		isOn = true;
		// Applies the starting state, including the switch sound, when the scene starts.
		UpdateState();
	}

	public void CheckLevel()
	{
		// Does nothing once the room is open. Otherwise it returns at the first button that is
		// off, so the room opens only when all buttons are on. An empty array opens the room at
		// once.
		if(!controller.isRoomOpened())
        {
			foreach(Level010Button button in buttons)
            {
				if(!button.IsOn())
                {
					return;
                }
            }
			controller.OpenRoom();
		}
	}

	private void UpdateState()
	{
		audioManager.PlaySound(switchSound);
		if (isOn)
		{
			labelRenderer.sprite = onDrawable;
			leverOff.SetActive(false);
			leverOn.SetActive(true);
			// Gravity on: the box falls, dragging is turned off, and the animator's Gravity bool
			// is true.
			boxRigidbody.gravityScale = 1.0f;
			boxController.enabled = false;
			boxAnimator.SetBool("Gravity", true);
		} else
		{
			labelRenderer.sprite = offDrawable;
			leverOff.SetActive(true);
			leverOn.SetActive(false);
			// Negative gravity scale pulls the box upward. Setting isKinematic false makes sure
			// physics acts on it, and turning the box controller back on allows horizontal
			// dragging.
			boxRigidbody.gravityScale = -1.0f;
			boxRigidbody.isKinematic = false;
			boxController.enabled = true;
			boxAnimator.SetBool("Gravity", false);
		}
	}

	public void OnPointerClick(PointerEventData eventData)
    {
		isOn = !isOn;
		UpdateState();
	}
}
