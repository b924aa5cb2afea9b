/*
 * Runs a sliding puzzle on a chain of cells, shown after the box is opened and then tapped. The
 * player selects a filled cell and moves its value into an empty cell. Positive values move
 * forward along nextCell and negative ones backward along previousCell, by one or two steps. After
 * every tap CheckPuzzle walks the chain; when each cell holds its required value, the field
 * shrinks away and the room opens.
 */
using DG.Tweening;
using UnityEngine;

public class Level061Controller : MonoBehaviour
{
    public enum CellValue
    {
        NONE,
        POSITIVE,
        NEGATIVE
    }

    public enum CellState
    {
        NORMAL,
        ACTIVE
    }

    public GameObject boxClosed;
    public GameObject boxOpened;
    public Transform miniGameFieldTransform;
    public LevelController controller;
    public Sprite positiveSprite;
    public Sprite negativeSprite;
    /// <summary>
    /// The cell currently pulsing as selected, or null when none is.
    /// </summary>
    private Level061Cell selectedCell;
    public Level061Cell firstCell;
    public AudioClip tapSound;
    public AudioClip successSound;
    public AudioClip openBoxSound;
    public AudioClip showMinigameSound;

    void Start()
    {
        // Hidden at scale zero until ShowMiniGame grows it.
        miniGameFieldTransform.localScale = Vector3.zero;
    }

    public void OpenBox()
    {
        AudioManager.Instance.PlaySound(openBoxSound);
        boxClosed.SetActive(false);
        boxOpened.SetActive(true);
    }

    public void ShowMiniGame()
    {
        AudioManager.Instance.PlaySound(showMinigameSound);
        boxOpened.GetComponent<Collider2D>().enabled = false;
        miniGameFieldTransform.DOScale(1f, 1f);
    }

    public void HideMiniGame()
    {
        AudioManager.Instance.PlaySound(successSound);
        // The cells take no more taps, so a solved field is hidden and the room opened once.
        foreach (var cellCollider in miniGameFieldTransform.GetComponentsInChildren<Collider2D>()) cellCollider.enabled = false;
        miniGameFieldTransform.DOScale(0f, 1f).OnComplete(() =>
        {
            controller.OpenRoom();
        });
    }

    public void CheckPuzzle()
    {
        // Walks from firstCell through nextCell until null, returning at the first wrong value.
        for (Level061Cell currentCell = firstCell; currentCell != null; currentCell = currentCell.nextCell)
        {
            if (!currentCell.Valid())
            {
                return;
            }
        }

        HideMiniGame();
    }

    public void TapOnCell(Level061Cell cell)
    {
        AudioManager.Instance.PlaySound(tapSound);
        if (selectedCell == null)
        {
            // Tapping an empty cell with nothing selected does nothing.
            if (cell.currentValue != CellValue.NONE)
            {
                // 1st Action
                // Select first member of the chain
                selectedCell = cell;
                cell.ChangeState(CellState.ACTIVE);
            }
        }
        else if (selectedCell.Equals(cell))
        {
            // 2nd Action
            // Unselect previously selected cell
            selectedCell.ChangeState(CellState.NORMAL);
            selectedCell = null;
        }
        else if (cell.currentValue.Equals(CellValue.NONE))
        {
            // 3rd Action
            // Empty cell is found, now check if we piush the selected cell near him
            bool swap = false;

            // Negative values move backward, so the empty target must sit one or two steps before
            // the selected cell. Example: in a chain A-B-C where C is negative and A is empty,
            // A.nextCell.nextCell is C, so the value jumps over B into A.
            if (selectedCell.currentValue.Equals(CellValue.NEGATIVE))
            {
                swap = (cell.nextCell != null && cell.nextCell.Equals(selectedCell)) || (cell.nextCell != null && cell.nextCell.nextCell != null && cell.nextCell.nextCell.Equals(selectedCell));
            }
            else if (selectedCell.currentValue.Equals(CellValue.POSITIVE))
            {
                // Positive values move forward, so the empty target must sit one or two steps
                // after the selected cell.
                swap = (cell.previousCell != null && cell.previousCell.Equals(selectedCell)) || (cell.previousCell != null && cell.previousCell.previousCell != null && cell.previousCell.previousCell.Equals(selectedCell));
            }

            // A target that is not reachable leaves the selection unchanged.
            if (swap)
            {
                // The value moves, the source is emptied and the selection is cleared.
                cell.ChangeValue(selectedCell.currentValue);
                selectedCell.ChangeValue(CellValue.NONE);
                selectedCell.ChangeState(CellState.NORMAL);
                selectedCell = null;
            }
        }
        else
        {
            // 4th Action
            // Deselect previously selected member and select current cell.
            selectedCell.ChangeState(CellState.NORMAL);
            selectedCell = cell;
            selectedCell.ChangeState(CellState.ACTIVE);
        }
        // Checked after every tap, including taps that change no value.
        CheckPuzzle();
    }
}
