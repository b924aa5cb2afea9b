/*
 * Moves a chain of pieces across the grid by dragging. The head steps one cell toward the drag,
 * and each connected element moves into the cell the one before it has just left. SetCell keeps
 * the two-way link between an element and its cell, and every accepted move asks the controller to
 * check the puzzle.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level093Element : MonoBehaviour, IPointerDownHandler, IDragHandler {

    public Level093Cell cell;
    public Level093Controller controller;
    public int defaultCellId;
    Vector2 tapPosition;
    float angle;
    public Level093Element[] connectedElements;

    void Start() {
        // A defaultCellId of 0 leaves the element unplaced, because the check skips cell 0.
        if (defaultCellId > 0) {
            SetCell(controller.cells[defaultCellId]);
        }
    }

    public void SetCell(Level093Cell targetCell) {
        // The previous cell is emptied first, so no cell keeps pointing at an element that has
        // left.
        if (cell != null) {
            cell.element = null;
        }
        cell = targetCell;
        cell.element = this;
        transform.localPosition = new Vector3(cell.posX, cell.posY, -1);
    }

    public void OnPointerDown(PointerEventData eventData) {
        tapPosition = eventData.position;
    }

    public void OnDrag(PointerEventData eventData) {
        // A step happens once the pointer is more than 0.7 world units from tapPosition. Resetting
        // tapPosition afterwards lets one long drag make several steps.
        if (Vector2.Distance(Camera.main.ScreenToWorldPoint(tapPosition), Camera.main.ScreenToWorldPoint(eventData.position)) > 0.7f) {
            // determino l'angolo
            tapPosition.x -= eventData.position.x;
            tapPosition.y -= eventData.position.y;
            // Tap minus pointer is the reverse of the drag, and adding 180° turns it back into a
            // drag angle from 0 to 360. Dragging right gives atan2(0, -d) = 180, plus 180 is 360,
            // so the else branch moves to x + 1. Dragging up gives 90 and moves to y + 1.
            angle = Mathf.Atan2(tapPosition.y, tapPosition.x) * Mathf.Rad2Deg + 180;
            if (angle >= 45 && angle <= 135) {
                MoveToCell(cell.x, cell.y + 1);
            } else if (angle > 135 && angle <= 225) {
                MoveToCell(cell.x - 1, cell.y);
            } else if (angle > 225 && angle <= 315) {
                MoveToCell(cell.x, cell.y - 1);
            } else {
                MoveToCell(cell.x + 1, cell.y);
            }
            tapPosition = eventData.position;
        }
    }

    void MoveToCell(int x, int y) {
        Level093Cell targetCell = controller.GetCellByPosition(x, y);
        // The move is refused when the target is off the grid, locked or occupied, and that
        // includes cells held by this chain.
        if (targetCell != null && targetCell.element == null && !targetCell.locked) {
            Level093Cell oldCell = null;
            Level093Cell freedCell = cell;
            // The old cell is freed before the chain steps in, so it is left empty when no element
            // follows.
            cell.element = null;
            for (int i = 0 ; i < connectedElements.Length ; i++) {
                oldCell = connectedElements[i].cell;
                // Example: the head is at a, B is at b and C is at c. B moves into a, then C into
                // b, which leaves c free.
                connectedElements[i].SetCell(freedCell);
                freedCell = oldCell;
            }
            // Cell is cleared before SetCell so the old cell, which the first connected element may
            // now hold, is not wiped to null.
            cell = null;
            SetCell(targetCell);
            controller.CheckPuzzle();
        }
    }
}
