/*
 * Referees a 5×5 board where the player marks X and a simple opponent answers with O. After each
 * mark a cell calls CheckCombination, which looks for five in the row or column through that cell,
 * reports wins or a full board to the mage, and otherwise hands an X move to AITurn. AITurn places
 * its O through the cell's ChangeType, which calls CheckCombination again for that O, so the
 * opponent's win and a full board are detected on the nested call. The cells live in a flat array
 * indexed row * 5 + column.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level057Controller : MonoBehaviour
{
    public enum CellType
    {
        NONE,
        X,
        O
    }

    public Sprite typeXSprite;
    public Sprite typeOSprite;
    /// <summary>
    /// Row-major order, so index 7 is row 1, column 2.
    /// </summary>
    public Level057Cell[] cells;
    private List<int> freeCellsIndexes;
    public Level057Mage mage;

    void Awake()
    {
        // Filled from child objects in hierarchy order, skipping children without a cell, so the
        // child order defines the row-major layout.
        cells = new Level057Cell[25];
        int n = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<Level057Cell>() != null)
            {
                cells[n] = transform.GetChild(i).GetComponent<Level057Cell>();
                n++;
            }
        }

        freeCellsIndexes = new List<int>();
    }

    public void OnAIWin()
    {
        mage.ShowFunnyMage();
    }

    public void OnPlayerWin()
    {
        mage.HideMageAndCompleteLevel();
    }

    public void OnNoMoreMoves()
    {
        mage.ShowFunnyMage();
    }

    public void CheckCombination(Level057Cell cell)
    {
        int index = GetCellIndex(cell);

        // Example: index 13 gives ri = 2 and ci = 3.
        int ri = index / 5;
        int ci = index - ri * 5;

        // Both scans start at the placed cell itself, so that cell is counted by each of them
        // before the total is compared with 5.
        int match = 0;
        for (int ricol = ci; ricol < 5; ricol++)
        {
            if (cells[ri * 5 + ricol].type == cell.type)
            {
                match++;
            }
            else
            {
                break;
            }
        }
        for (int licol = ci; licol >= 0; licol--)
        {
            if (cells[ri * 5 + licol].type == cell.type)
            {
                match++;
            }
            else
            {
                break;
            }
        }

        if (match >= 5)
        {
            if (cell.type == CellType.X)
            {
                OnPlayerWin();
            }
            else
            {
                OnAIWin();
            }
            return;
        }

        // Same two-direction count down the column; diagonals are never examined.
        match = 0;
        for (int rirow = ri; rirow < 5; rirow++)
        {
            if (cells[rirow * 5 + ci].type == cell.type)
            {
                match++;
            }
            else
            {
                break;
            }
        }
        for (int lirow = ri; lirow >= 0; lirow--)
        {
            if (cells[lirow * 5 + ci].type == cell.type)
            {
                match++;
            }
            else
            {
                break;
            }
        }

        if (match >= 5)
        {
            if (cell.type == CellType.X)
            {
                OnPlayerWin();
            }
            else
            {
                OnAIWin();
            }
            return;
        }

        // Reached only when neither the row nor the column produced a result.
        int freeCellCount = 0;
        for (int i = 0; i < cells.Length; i++)
        {
            if (cells[i].type == CellType.NONE)
            {
                freeCellCount++;
            }
        }

        // Only an X placement prompts a reply, so an O placed by AITurn stops here on the nested
        // call. A board with no free square ends the round through OnNoMoreMoves, whichever mark
        // filled it.
        if (freeCellCount > 0)
        {
            if (cell.type == CellType.X)
            {
                AITurn(cell);
            }
        }
        else
        {
            OnNoMoreMoves();
        }
    }

    /// <summary>
    /// Chooses one square for O using only the row and column of the player's last X, placing it
    /// with checks enabled so CheckCombination evaluates the new O.
    /// </summary>
    public void AITurn(Level057Cell userCell)
    {
        int index = GetCellIndex(userCell);

        int ri = index / 5;
        int ci = index - ri * 5;

        int rowXCount = 0;
        int columnXCount = 0;

        int filledInRow = 0;
        int filledInColumn = 0;

        for (int i = 0; i < 5; i++)
        {
            if (cells[ri * 5 + i].type == CellType.X)
            {
                rowXCount++;
            }
            if (cells[i * 5 + ci].type == CellType.X)
            {
                columnXCount++;
            }

            if (cells[ri * 5 + i].type != CellType.NONE)
            {
                filledInRow++;
            }

            if (cells[i * 5 + ci].type != CellType.NONE)
            {
                filledInColumn++;
            }
        }

        // Blocks in whichever line holds more X, and a tie goes to the column. Within a line the
        // search runs from the middle outward: i = 0 tries position 2, i = 1 tries 1 then 3, and i
        // = 2 tries 0 then 4, stopping at the first empty one.
        if (rowXCount > columnXCount)
        {
            // A full row falls back to the column.
            if (filledInRow < 5)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (cells[ri * 5 + (2 - i)].type == CellType.NONE)
                    {
                        cells[ri * 5 + (2 - i)].ChangeType(CellType.O);
                        break;
                    }
                    else if (cells[ri * 5 + (2 + i)].type == CellType.NONE)
                    {
                        cells[ri * 5 + (2 + i)].ChangeType(CellType.O);
                        break;
                    }
                }
            }
            else if (filledInColumn < 5)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (cells[(2 - i) * 5 + ci].type == CellType.NONE)
                    {
                        cells[(2 - i) * 5 + ci].ChangeType(CellType.O);
                        break;
                    }
                    else if (cells[(2 + i) * 5 + ci].type == CellType.NONE)
                    {
                        cells[(2 + i) * 5 + ci].ChangeType(CellType.O);
                        break;
                    }
                }
            }
        }
        else
        {
            if (filledInColumn < 5)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (cells[(2 - i) * 5 + ci].type == CellType.NONE)
                    {
                        cells[(2 - i) * 5 + ci].ChangeType(CellType.O);
                        break;
                    }
                    else if (cells[(2 + i) * 5 + ci].type == CellType.NONE)
                    {
                        cells[(2 + i) * 5 + ci].ChangeType(CellType.O);
                        break;
                    }
                }
            }
            else
            {
                // When the column is full, a free square is picked at random. CheckCombination
                // calls AITurn only while a free square exists, so the list is not empty and
                // Random.Range's exclusive upper bound keeps randIndex in range.
                freeCellsIndexes.Clear();
                for (int i = 0; i < cells.Length; i++)
                {
                    if (cells[i].type == CellType.NONE)
                    {
                        freeCellsIndexes.Add(i);
                    }
                }

                int randIndex = Random.Range(0, freeCellsIndexes.Count);

                cells[freeCellsIndexes[randIndex]].ChangeType(CellType.O);
            }
        }
    }

    /// <summary>
    /// Clears every square without line checks or AI moves, though each cleared square still plays
    /// its fade.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < cells.Length; i++)
        {
            cells[i].ChangeType(CellType.NONE, false);
        }
    }

    /// <summary>
    /// Linear search comparing each array entry with Equals; returns -1 for a cell not in the
    /// array.
    /// </summary>
    private int GetCellIndex(Level057Cell cell)
    {
        for (int i = 0; i < cells.Length; i++)
        {
            if (cell.Equals(cells[i]))
            {
                return i;
            }
        }
        return -1;
    }
}
