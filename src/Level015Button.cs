using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The button opens the room only when both tape sprites are fully opaque. Level015Tape makes them
/// so with ShowTapeLeft and ShowTapeRight.
/// </summary>
public class Level015Button : MonoBehaviour, IPointerClickHandler
{
	public LevelController levelController;
	public SpriteRenderer tapeLeft;
	public SpriteRenderer tapeRight;
	public Sprite activeButtonDrawable;
	private GameManager gameManager;

	public AudioClip switchSound;
	private AudioManager audioManager;

	// Use this for initialization
	void Start()
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
	}

	public void OnPointerClick(PointerEventData eventData) {
		// The exact comparison with 1.0 works because the tape methods set alpha to exactly 1.
		if(tapeLeft.color.a == 1.0f)
        {
			if(tapeRight.color.a == 1.0f)
            {
				// Turning this component off keeps the event system from sending it more clicks,
				// so the room opens only once.
				enabled = false;
				GetComponent<SpriteRenderer>().sprite = activeButtonDrawable;
				levelController.OpenRoom();
			}
        }
    }
}
