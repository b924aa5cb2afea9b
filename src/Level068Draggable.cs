/*
 * Drags an object by moving the anchor of a DistanceJoint2D to the pointer's world position and
 * throws it on release with a fixed-size impulse. The throw direction is the screen-space vector
 * from the last sampled pointer position to the release point, so only recent motion decides it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level068Draggable : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    public DistanceJoint2D joint;
    private Vector2 previousPosition;
    private float timeFromLast;

    void Start()
    {
    }

    void Update()
    {
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(eventData.position);
        joint.connectedAnchor = worldPos;
        // Drag time is summed from Time.deltaTime on each drag event, and the sample is refreshed
        // after each 0.1 s.
        timeFromLast += Time.deltaTime;
        if(timeFromLast >= 0.1f)
        {
            timeFromLast = 0f;
            previousPosition = eventData.position;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(eventData.position);
        joint.connectedAnchor = worldPos;
        joint.enabled = true;
        // A throw let go before the first sample goes the way of the whole drag.
        previousPosition = eventData.position;
        timeFromLast = 0f;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        joint.enabled = false;
        // If the pointer is released where it was last sampled, the normalized direction is zero
        // and no impulse is given.
        gameObject.GetComponent<Rigidbody2D>().AddForce((eventData.position - previousPosition).normalized * 4, ForceMode2D.Impulse);
    }
}
