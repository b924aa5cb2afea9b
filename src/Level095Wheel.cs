using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level095Wheel : MonoBehaviour, IPointerClickHandler {

	public string charValue;
	public Level095Controller controller;

	public void OnPointerClick(PointerEventData eventData) {
		// This only turns off the script component. Clicks are still delivered, so fast taps can
		// still enter more than one character.
		enabled = false;
		transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0), 0.2f, 1, 1).OnComplete(() => {
			enabled = true;
		});
		controller.EnterChar(charValue);
	}
}
