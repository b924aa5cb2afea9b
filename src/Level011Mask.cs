/*
 * One tap puts on the mask. It triggers Wear on both animators, plays a sound and sets the
 * puddle's maskWeared flag so the puddle will accept its cleaning item.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class Level011Mask : MonoBehaviour, IPointerClickHandler
{
	public Animator partsAnimator;
	public Animator maskAnimator;
	public Level011Puddle puddleController;

	private GameManager gameManager;

	public AudioClip putOnSound;
	private AudioManager audioManager;

	// Use this for initialization
	void Start()
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		// Turning off the collider and this component makes the tap act only once.
		GetComponent<Collider2D>().enabled = false;
		enabled = false;
		partsAnimator.SetTrigger("Wear");
		maskAnimator.SetTrigger("Wear");
		puddleController.maskWeared = true;
		audioManager.PlaySound(putOnSound);
	}
}
