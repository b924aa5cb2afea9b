/*
 * Each click toggles the lever, swaps its sprite and plays the lever sound. The pillar controller
 * moves its roller while the lever is on. In this file, only switching the lever off asks the
 * controller whether a roller lines up with its holder.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level019Lever : MonoBehaviour, IPointerClickHandler
{
    public Sprite offDrawable;
    public Sprite onDrawable;
    private bool on;
    public Level019Controller controller;
    public AudioClip leverSound;
    private AudioManager audioManager;

    void Start()
    {
        on = false;
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public bool IsOn()
    {
        return on;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        audioManager.PlaySound(leverSound);
        on ^= true;
        if (on)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = onDrawable;
        } else
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = offDrawable;
            controller.CheckCombination();
        }
    }
}
