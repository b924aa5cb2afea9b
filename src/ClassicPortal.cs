/*
 * Slides a room sideways when the portal is tapped, tweening its local position over one second
 * with ease-in-out. A portal with leftPortal off brings the room back to the origin; one with it
 * on moves the room to x -4.8.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class ClassicPortal : MonoBehaviour,IPointerClickHandler
{
    public bool leftPortal;
    public GameObject room;
    private Vector3 leftPosition;
    private Vector3 rightPosition;


    // Use this for initialization
    void Start()
    {
        leftPosition = new Vector3 (0,0,0);
        rightPosition = new Vector3 (-4.8f,0,0);

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!leftPortal)
        {
            LeanTween.moveLocal(room, leftPosition, 1.0f).setEase(LeanTweenType.easeInOutQuad);
        }
        else
        {
            LeanTween.moveLocal(room, rightPosition, 1.0f).setEase(LeanTweenType.easeInOutQuad);   
        }   
    }
}
