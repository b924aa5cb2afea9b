/*
 * Runs the ball-moving puzzle. A tap selects a cell with a ball, a second tap on a linked empty
 * cell moves the ball there, and after each move every cell is checked. When all cells match, a
 * success sound plays, the board shrinks over 1 s and the room opens.
 */
using UnityEngine;
using DG.Tweening;

public class Level052Controller : MonoBehaviour {

    public Level052Cell selectedCell;
    /// <summary>
    /// While true, taps are ignored; it stays set during a ball's 0.5 s move.
    /// </summary>
    public bool locked;
    public Level052Cell[] cells;
    public LevelController controller;
    public AudioClip tapSound;
    public AudioClip successSound;

    public void TapOnCell(Level052Cell cell) {

        if(!locked) {

            AudioManager.Instance.PlaySound(tapSound);

            // Set before the branches and cleared at the end, except in the move branch, which
            // clears it when the tween completes.
            locked = true;

            // With nothing selected, a tap on an empty cell changes nothing but still plays the
            // tap sound.
            if (selectedCell == null && cell.ball != null) {

                selectedCell = cell;
                cell.Select();

            } else if(selectedCell != null) {

                // Tapping the selected cell again, or a cell not in its linked list, cancels the
                // selection.
                if(selectedCell.Equals(cell) || !selectedCell.LinkedWithCell(cell)) {

                    selectedCell.Deselect();
                    selectedCell = null;

                } else {

                    // A linked cell that already has a ball takes over the selection instead of
                    // receiving a ball.
                    if(cell.ball != null) {

                        selectedCell.Deselect();
                        selectedCell = cell;
                        selectedCell.Select();

                    } else {

                        selectedCell.Deselect();
                        cell.ball = selectedCell.ball;
                        // Reparenting before the local move makes the ball slide from its old spot
                        // to the new cell's centre, at z of -0.1.
                        cell.ball.transform.parent = cell.transform;
                        selectedCell.ball = null;
                        selectedCell = null;
                        cell.ball.transform.DOLocalMove(new Vector3(0f, 0f, -0.1f), 0.5f).OnComplete(() => { locked = false; CheckPuzzle(); });
                        // Returning here skips the unlock below; the tween callback unlocks and
                        // checks the puzzle.
                        return;

                    }

                }

            }

            locked = false;

        }

    }

    public void CheckPuzzle() {

        // Any cell that fails ends the check with no effect.
        for(int i = 0; i < cells.Length; ++i) {

            if(!cells[i].RequiredSatisfied()) {

                return;

            }

        }

        AudioManager.Instance.PlaySound(successSound);
        transform.DOScale(0f, 1f).OnComplete(() => { controller.OpenRoom(); });

    }

}
