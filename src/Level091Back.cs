/*
 * Turns off every assigned point on a tap, so the controller's check finds none of them lit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level091Back : MonoBehaviour, IPointerClickHandler {

    public Level091Point[] points;

    public void OnPointerClick(PointerEventData eventData) {
        for (int i = 0 ; i < points.Length ; i++) {
            points[i].TurnOff();
        }
    }
}
