/*
 * Matches cells in pairs. The first cell reported is remembered; the second is compared with the
 * first cell's linked cell. A match applies both cells and a mismatch deactivates both, and either
 * way the selection is cleared for the next pair. CheckPuzzle slides two panels apart and opens
 * the room once every cell is activated.
 */
using DG.Tweening;
using UnityEngine;

namespace Game.Levels.Level118
{
    public class Level118Controller : MonoBehaviour
    {
        public Level118Cell[] cells;
        public Transform leftPanel;
        public Transform rightPanel;
        private Level118Cell _selectedCell;
        private bool _opened;

        public LevelController controller;

        public AudioClip _successSound;
        public AudioClip _errorSound;
        public AudioClip _selectSound;
        public AudioClip _openSound;

        public void ActivateCell(Level118Cell cell)
        {
            if (_selectedCell == null)
            {
                _selectedCell = cell;
                AudioManager.Instance.PlaySound(_selectSound);
            }
            else
            {
                // Only the first cell's link is consulted, so a pair is accepted when the cell
                // tapped second is the one the first cell points to.
                if (!_selectedCell.linkedCell.Equals(cell))
                {
                    _selectedCell.Deactivate();
                    cell.Deactivate();
                    AudioManager.Instance.PlaySound(_errorSound);
                }
                else
                {
                    _selectedCell.Apply();
                    cell.Apply();
                    AudioManager.Instance.PlaySound(_successSound);
                }
                _selectedCell = null;
            }
        }

        public void CheckPuzzle()
        {
            // Both cells of the last pair call this; the room opens on the first call.
            if (_opened)
            {
                return;
            }
            // The first cell not yet activated ends the check, so the panels move only when every
            // cell in the list is green.
            for (int i = 0; i < cells.Length; i++)
            {
                if (!cells[i].Activated())
                {
                    return;
                }
            }
            _opened = true;
            AudioManager.Instance.PlaySound(_openSound);
            // Each panel moves 1 unit outward over 1 s, and the room opens when the right panel's
            // tween completes.
            leftPanel.DOLocalMoveX(leftPanel.localPosition.x - 1f, 1f);
            rightPanel.DOLocalMoveX(rightPanel.localPosition.x + 1f, 1f).OnComplete(() => controller.OpenRoom());
        }

    }
}
