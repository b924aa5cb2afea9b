/*
 * One slot of a ball puzzle. Taps are passed to the controller, which moves balls between cells
 * and asks each cell whether its content matches the required type.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level052Cell : MonoBehaviour, IPointerClickHandler {

    /// <summary>
    /// Links are one-way as stored: the controller only checks the list of the cell that is
    /// currently selected.
    /// </summary>
    public Level052Cell[] linkedCells;
    public Level052Ball ball;
    public Level052Controller controller;
    public Level052Ball.Type requiredBallType;

    public void Select() {

        ball.Select();

    }

    public void Deselect() {

        ball.Deselect();

    }

    /// <summary>
    /// A cell holding a ball passes only if the ball's type equals requiredBallType; an empty cell
    /// passes only when NONE is required.
    /// </summary>
    public bool RequiredSatisfied() {

        if (ball != null) {

            if (ball.type == requiredBallType) {
                return true;
            } else {
                return false;
            }

        } else {

            if (requiredBallType == Level052Ball.Type.NONE) {
                return true;
            } else {
                return false;
            }

        }

    }

    /// <summary>
    /// Compares against each entry with Equals, returning true on the first match and false for an
    /// empty list.
    /// </summary>
    public bool LinkedWithCell(Level052Cell cell) {

        for(int i = 0; i < linkedCells.Length; ++i) {

            if(linkedCells[i].Equals(cell)) {

                return true;

            }

        }

        return false;

    }

    public void OnPointerClick(PointerEventData eventData) {

        controller.TapOnCell(this);

    }

}
