/*
 * Turns a lever by dragging around its pivot and opens the door after enough total rotation. On
 * pointer-down it records the pivot's screen position and the angle between the lever's right axis
 * and the touch. Each drag step sets the rotation to the touch angle plus that offset and adds the
 * size of the change to a running total. At 1200 degrees the lever and the closed door fade out,
 * the open door fades in, and the room opens.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level100Lever : MonoBehaviour, 
    IDragHandler, IPointerDownHandler, IBeginDragHandler 
{
    #region SERIALIZABLE PROPERTIES

    public SpriteRenderer doorClosedRenderer;
    public SpriteRenderer doorOpenedRenderer;
    public SpriteRenderer leverRenderer;
    public LevelController controller;
    public AudioClip screwSound;
    
    #endregion
    #region PRIVATE FIELDS

    private Vector2 dragPosition;
    private Vector2 centerPosition;
    private float angle;
    private float angleOffset;
    private float rotation;
    private float previousZ;
    private float deltaZ;
    private Vector3 tempEulerAngles;

    #endregion
    #region MONOBEHAUIOUR METHODS

    private void Start()
    { 
        dragPosition = new Vector2();
    }

    #endregion
    #region EVENT HANDLERS

    public void OnPointerDown(PointerEventData eventData)
    {
        centerPosition = Camera.main.WorldToScreenPoint(transform.position);
        dragPosition = eventData.position - centerPosition;
        // The offset is in degrees. For example, a lever pointing at 0° with the touch at 30°
        // gives -30, so the lever follows the finger at the angle it had when grabbed instead of
        // snapping to it.
        angleOffset = (Mathf.Atan2(transform.right.y, transform.right.x) - Mathf.Atan2(dragPosition.y, dragPosition.x)) * Mathf.Rad2Deg;
        previousZ = transform.eulerAngles.z;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound(screwSound);
    }

    public void OnDrag(PointerEventData eventData)
    {
        dragPosition = eventData.position - centerPosition;
        angle = Mathf.Atan2(dragPosition.y, dragPosition.x) * Mathf.Rad2Deg;
        transform.eulerAngles = new Vector3(0, 0, angle + angleOffset);
        deltaZ = previousZ - transform.eulerAngles.z;
        // eulerAngles.z wraps between 0 and 360, so crossing that seam looks like a jump of nearly
        // 360 degrees. Steps of 100 degrees or more are therefore skipped: going from 359 to 1
        // gives deltaZ 358 and adds nothing.
        if (Mathf.Abs(deltaZ) < 100)
        {
            // Direction is ignored, so turning back and forth also counts toward the 1200 degrees,
            // which is about three and a third full turns.
            rotation += Mathf.Abs(deltaZ);
        }
        previousZ = transform.eulerAngles.z;
        if (rotation >= 1200f)
        {
            this.enabled = false;
            // The collider is turned off so pointer raycasts no longer hit the lever once it is
            // finished.
            GetComponent<BoxCollider2D>().enabled = false;
            doorClosedRenderer.DOFade(0f, 1f);
            leverRenderer.DOFade(0f, 1f);
            doorOpenedRenderer.DOFade(1f, 1f).OnComplete(() => controller.OpenRoom());
        }
    }
    
    #endregion
}
