using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class Level016Froze : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public float unfreezeTime;
	private float timer;
	private bool touched;

	public AudioClip breathingSound;
	private AudioManager audioManager;

	// Use this for initialization
	void Start()
	{
		timer = 0;
		audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
	}

	// Update is called once per frame
	void Update()
	{
		// The timer runs only while the object is touched. Once unfreezeTime is reached it acts a
		// single time: it disables the collider and fades to 0.55 alpha over 1 s.
		if (touched) timer += Time.deltaTime;
		if(timer >= unfreezeTime)
        {
			enabled = false;
			audioManager.PlaySound(breathingSound);
			gameObject.GetComponent<Collider2D>().enabled = false;
			LeanTween.alpha(gameObject, 0.55f, 1);
		}
	}

	public void OnPointerDown(PointerEventData eventData)
    {
		touched = true;
	}

	public void OnPointerUp(PointerEventData eventData)
    {
		touched = false;
	}
}
