/*
 * Moves and animates a hint pointer through one shared instance. Tap places it and fires the
 * Animator "Tap" trigger. Drag fires "Drag", places it at the start and loops a DOTween move to
 * the end. Hide turns the pointer off and back on after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// DOTween	
using DG.Tweening;

public class Help : MonoBehaviour {
	public enum Action{
		Tap, Drag
	}
	// Your pointer
	public Transform pointer;
	public Animator pointerAnimator;
	IEnumerator HideCoroutine(float seconds) {
		yield return new WaitForSeconds(seconds);
		pointer.gameObject.SetActive (true);
		yield return true;
	}
	public static Help Instance {
		get;
		private set;
	}

	void Awake () {
		if (Instance == null) {
			Instance = this;
		}
	}
	void SetPosition(Vector2 position){
		pointer.localPosition = position;
	}
	void SetAction(Action action){
		switch (action){
		case Action.Tap:
			pointerAnimator.SetTrigger("Tap");
			break;
		case Action.Drag:
			pointerAnimator.SetTrigger ("Drag");
			break;
		}
	}
	//Hide for seconds
	public void Hide(float seconds){
		pointer.gameObject.SetActive (false);
		StartCoroutine (HideCoroutine(seconds));
	}
	// Tap
	public void Tap(Vector2 position){
		// Clear(true) kills every DOTween tween, not just the pointer's, so any earlier looping
		// drag stops before the new gesture starts.
		DOTween.Clear (true);
		SetPosition(position);
		SetAction (Action.Tap);
	}
	// Drag
	public void Drag(Vector2 fromPosition, Vector2 toPosition){
		DOTween.Clear (true);
		SetAction (Action.Drag);
		SetPosition (fromPosition);
		Sequence dragSequence = DOTween.Sequence();
		dragSequence.AppendInterval(0.5f);
		dragSequence.Append(pointer.DOLocalMove(toPosition, 1));
		dragSequence.SetLoops(-1);
	}
}
