/*
 * Moves a room between two positions through a hole. The first tap on a surface hole fades the
 * hole out and its opened door in, plays the door sound and then raises onOpened. Later taps slide
 * the room up to local y 6 and raise onGoDown, while an underground hole slides it back to the
 * origin and raises onGoUp.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class MagicHole : MonoBehaviour,IPointerClickHandler
{
    public bool undergroundHole;
    public bool holeOpened;
    public GameObject openedDoor;
    public GameObject room;
    public AudioClip doorOpenSound;
    private Vector3 insidePosition;
    private Vector3 outsidePosition;
    private AudioManager audioManager;

    public Action onOpened;
    public Action onGoDown;
    public Action onGoUp;

    void Start()
    {
        insidePosition = new Vector3(0, 0, 0);
        outsidePosition = new Vector3(0, 6f, 0);
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!undergroundHole) {

            if (!holeOpened) {
                // The flag is set before the fades start, so a second tap during them already
                // begins the move.
                holeOpened = true;
                LeanTween.alpha(this.gameObject, 0f, 0.5f);
				LeanTween.alpha(this.openedDoor, 1f, 0.5f).setOnComplete(() => { if (this.onOpened != null) onOpened(); });
                audioManager.PlaySound(doorOpenSound);
            }
            else
            {
				LeanTween.moveLocal(this.room, outsidePosition, 1.0f).setEase(LeanTweenType.easeInOutQuad).setOnComplete(()=> { if (this.onGoDown != null) onGoDown(); });   
            }
        
        }
        else
        {
            LeanTween.moveLocal(this.room, insidePosition, 1.0f).setEase(LeanTweenType.easeInOutQuad).setOnComplete(() => { if (this.onGoUp != null) onGoUp(); });
        }
    }
}
