/*
 * Lets the picture be dragged only vertically, within a band reaching 1.5 units below its starting
 * height. The offset is measured from where the touch began, so the picture keeps the point the
 * finger grabbed instead of jumping to the finger.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level098Picture : MonoBehaviour, IBeginDragHandler, IDragHandler
{
    #region PRIVATE FIELDS

    private float topBounce;
    private float bottomBounce;
    private Vector3 initialPosition;
    private Vector3 touchPosition;
    private Vector3 targetPosition;

    #endregion
    #region MONOBEHAUIOUR METHODS

    private void Start()
    {
        targetPosition = new Vector3();
        topBounce = transform.position.y;
        // The starting height is the top limit, and the allowed range is the open interval (top −
        // 1.5, top).
        bottomBounce = topBounce - 1.5f;
    }

    #endregion
    #region EVENT HANDLERS

    public void OnBeginDrag(PointerEventData eventData)
    {
        touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
        initialPosition = transform.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        targetPosition.Set(initialPosition.x, initialPosition.y + (Camera.main.ScreenToWorldPoint(eventData.position).y - touchPosition.y), initialPosition.z);
        // Both limits are exclusive, and a move outside them is dropped rather than clamped. For
        // example, with top 2 the picture can never sit at exactly 2 or 0.5, and a fast drag can
        // leave it short of either edge.
        if (targetPosition.y > bottomBounce && targetPosition.y < topBounce)
        {
            transform.position = targetPosition;
        }
    }

    #endregion
}
