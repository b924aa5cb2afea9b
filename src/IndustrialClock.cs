/*
 * Toggles a scene between past and future on each tap. If the animator's base layer is in the
 * GoPast state, it triggers GoFuture and raises onGoFuture; otherwise it triggers GoPast and
 * raises onGoPast. The time sound plays either way.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class IndustrialClock : MonoBehaviour,IPointerClickHandler
{
    public Animator industrialAnimator;
    public AudioClip timeAudio;
    private AudioManager audioManager;

    public Action onGoFuture;
    public Action onGoPast;

    void Start()
    {
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {  
        if (industrialAnimator.GetCurrentAnimatorStateInfo(0).IsName("GoPast"))
        {
            industrialAnimator.SetTrigger("GoFuture");
            if (onGoFuture != null) onGoFuture();
        }
        else
        {
            industrialAnimator.SetTrigger("GoPast");
            if (onGoPast != null) onGoPast();
        }
        audioManager.PlaySound(timeAudio);
    }
}
