/*
 * A draggable molecule of type O, S or H. Dragging takes it out of its holder. It follows the
 * pointer while keeping the first offset between touch and centre, and on release it snaps to a
 * nearby holder, if any, and asks the microscope to check the puzzle.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level056Molecule : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

    public enum Type { O, S, H };
    public Type type;
    private Vector3 initialPosition;
    private Vector3 touchPosition;
    private Vector3 targetPosition;
    public Level056Microscope microscope;
    public Level056MoleculeHolder currentHolder;

    private void Start() {

        targetPosition = new Vector3();

    }

    public void OnBeginDrag(PointerEventData eventData) {

        // The touch point and start position are stored together, so later moves are relative and
        // the molecule does not jump to the finger.
        touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
        initialPosition = transform.position;

        if(currentHolder != null) {

            // Both links are cleared, so the holder counts as empty during the drag.
            currentHolder.currentMolecule = null;
            currentHolder = null;

        }

    }

    public void OnDrag(PointerEventData eventData) {

        // For example, starting at x 2 with the touch at x 1.5, a pointer at x 3 puts the molecule
        // at x 3.5; z keeps its start value.
        targetPosition.Set(initialPosition.x + 
            (Camera.main.ScreenToWorldPoint(eventData.position).x - touchPosition.x),
            initialPosition.y + 
            (Camera.main.ScreenToWorldPoint(eventData.position).y - touchPosition.y),
            initialPosition.z);
        transform.position = targetPosition;

    }

    public void OnEndDrag(PointerEventData eventData) {

        // With no holder within 0.35 units, the molecule stays where it was dropped and no check
        // runs.
        Level056MoleculeHolder holder = microscope.GetHolder(transform);

        if(holder != null) {

            transform.position = holder.transform.position;
            currentHolder = holder;
            currentHolder.currentMolecule = this;
            microscope.CheckPuzzle();

        }

    }

}
