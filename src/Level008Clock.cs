/*
 * On the first tap, the clock turns night on in Level008Controller, triggers the Night animation
 * and plays the time sound. Later taps do nothing because the night flag stays set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Level008Clock : MonoBehaviour, IPointerClickHandler
{
	public Animator animator;
	public Level008Controller controller;

	private AudioManager audioManager;
	public AudioClip timeSound;

	// Use this for initialization
	void Start()
	{
		audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
	}

	public void OnPointerClick(PointerEventData eventData) {
		if (!controller.IsNightOn()) {
			controller.SetNightOn();
			animator.SetTrigger("Night");
			audioManager.PlaySound(timeSound);
		}
	}
}
