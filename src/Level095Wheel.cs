using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level095Wheel : MonoBehaviour, IPointerClickHandler {

	public string charValue;
	public Level095Controller controller;

	public void OnPointerClick(PointerEventData eventData) {
		// Unity sends no pointer events to a disabled component, so taps are ignored until the
		// punch completes and each tap enters one character.
		enabled = false;
		transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0), 0.2f, 1, 1).OnComplete(() => {
			enabled = true;
		});
		controller.EnterChar(charValue);
	}
}
