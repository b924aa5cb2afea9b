/*
 * A click pulls the lever only after the controller reports that the battery is placed: it hides
 * this lever, shows its on state, hides the lightened object and opens the room.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level94Lever : MonoBehaviour, IPointerClickHandler
{
    public Level094Controller controller;
    public GameObject leverOnGameObject;
    public GameObject lightenGameObject;
    public LevelController levelController;

    public void OnPointerClick(PointerEventData eventData)
    {
        if(controller.batteryPlaced)
        {
            gameObject.SetActive(false);
            leverOnGameObject.SetActive(true);
            lightenGameObject.SetActive(false);
            levelController.OpenRoom();
        }
    }
}
