/*
 * Clicking the table enables the paper and disk colliders so they can take clicks. It also turns
 * off its own collider, so this runs only once, and slides the table to local y -1.38 with an
 * accelerating ease while the open sound plays.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level020Table : MonoBehaviour, IPointerClickHandler
{
    public Collider2D paper;
    public Collider2D disk;
    public AudioClip openSound;
    private AudioManager audioManager;

    void Start()
    {
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        paper.enabled = true;
        disk.enabled = true;
        gameObject.GetComponent<Collider2D>().enabled = false;
        LeanTween.moveLocalY(gameObject, -1.38f, 0.5f).setEase(LeanTweenType.easeInExpo);
        audioManager.PlaySound(openSound);
    }
}
