using UnityEngine;
using UnityEngine.EventSystems;

public class Level049Cog : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

    public int size;
    public Level049Field field;

    private Level049Shaft currentShaft;
    private Vector3 initialPosition;
    private Vector3 touchPosition;
    private Vector3 targetPosition;

    public void OnBeginDrag(PointerEventData eventData) {

        touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
        initialPosition = transform.position;

    }

    public void OnDrag(PointerEventData eventData) {

        targetPosition.Set(initialPosition.x +
            (Camera.main.ScreenToWorldPoint(eventData.position).x - touchPosition.x),
            initialPosition.y +
            (Camera.main.ScreenToWorldPoint(eventData.position).y - touchPosition.y),
            initialPosition.z);
        transform.position = targetPosition;

    }

    /// <summary>
    /// Dropped by a free shaft, the cog leaves its old shaft and sits on the new one, turned so a
    /// cog of the right size meshes; dropped anywhere else, it slides back to where the drag began.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData) {

        Level049Shaft shaft = field.FindShaftForCog(transform);

        if (shaft != null && shaft.GetCog() == null) {

            if (currentShaft != null) {

                currentShaft.SetCog(null);

            }

            currentShaft = shaft;
            currentShaft.SetCog(this);
            transform.position = new Vector3(shaft.transform.position.x, shaft.transform.position.y, initialPosition.z);

            if (size == shaft.requiredSize) {

                transform.rotation = Quaternion.Euler(0f, 0f, shaft.validSizeCogRotation);

            }

            field.CheckPuzzle();

        } else {

            LeanTween.move(gameObject, initialPosition, 0.3f);

        }

    }

}
