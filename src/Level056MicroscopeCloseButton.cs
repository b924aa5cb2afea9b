/*
 * Hides the microscope view when tapped.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level056MicroscopeCloseButton : MonoBehaviour, IPointerClickHandler {

    public Level056Microscope microscope;

    public void OnPointerClick(PointerEventData eventData) {

        microscope.Hide();

    }

}
