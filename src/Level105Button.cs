/*
 * A keypad button that sends its fixed passwordValue to the controller on each click and plays a
 * tap sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level105Button : MonoBehaviour, IPointerClickHandler
{
    public int passwordValue;
    public Level105Controller controller;
    public AudioClip tapSound;

    public void OnPointerClick(PointerEventData eventData)
    {
        controller.Input(passwordValue);
        AudioManager.Instance.PlaySound(tapSound);
    }
}
