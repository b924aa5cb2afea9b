/*
 * A digit sprite that swaps between its active and inactive images and keeps a flag in step.
 * Unlike GameObject.SetActive, it never disables the object.
 */
using UnityEngine;

public class Level004Number : MonoBehaviour {
	public Sprite activeDrawable;
	public Sprite inactiveDrawable;

	bool active;

	public bool IsActive(){
		return active;
	}
	public void SetActive(bool state){
		if (state) {
			GetComponent<SpriteRenderer> ().sprite = activeDrawable;
			active = true;
		} else {
			GetComponent<SpriteRenderer> ().sprite = inactiveDrawable;
			active = false;
		}
	}
}
