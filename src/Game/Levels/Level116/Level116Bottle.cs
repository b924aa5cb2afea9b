/*
 * Shows a bottle's fill level as a row of cell sprites and animates each change one cell at a
 * time. SetPower starts a coroutine that holds the bottle locked for the whole animation, steps
 * the power toward the target, redraws the cells after every step and, when given a callback,
 * calls it once the target is reached. Locked lets the puzzle refuse new moves while any bottle is
 * still animating.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Game.Levels.Level116
{
    public class Level116Bottle : MonoBehaviour
    {
        public Sprite activatedView;
        public Sprite deactivatedView;
        public SpriteRenderer[] cells;

        private bool _locked;

        private int _power;

        public int GetPower()
        {
            return _power;
        }

        public int GetCapacity()
        {
            return cells.Length;
        }

        /// <summary>
        /// Capacity is the number of cell renderers, so free space is the count of cells not yet
        /// lit.
        /// </summary>
        public int GetFreeSpace() => cells.Length - _power;

        public void SetPower(int targetPower, Action callback)
        {
            StartCoroutine(UpdatePower(targetPower, callback));
        }

        public bool Locked()
        {
            return _locked;
        }
        
        /// <summary>
        /// Steps one unit per 0.1 s; going from 2 to 5 lights cells 3, 4 and 5 over 0.3 s. When the
        /// target already equals the power, the loop is skipped and only the callback branch runs.
        /// </summary>
        private IEnumerator UpdatePower(int targetPower, Action callback)
        {
            _locked = true;
            while (targetPower != _power)
            {
                if (_power < targetPower)
                {
                    _power++;
                }
                else
                {
                    _power--;
                }
                UpdateCellsView();
                yield return new WaitForSeconds(0.1f);
            }

            if (callback == null)
            {
                _locked = false;
            }
            else
            {
                // An extra 0.1 s pause lets the last cell be seen before the callback, and the
                // lock is released only after the callback returns.
                yield return new WaitForSeconds(0.1f);
                callback();
                _locked = false;
            }
        }

        /// <summary>
        /// Clears every cell first and then lights the first _power cells, so the fill always grows
        /// from index 0 whichever way the power moved.
        /// </summary>
        private void UpdateCellsView()
        {
            for (int i = 0; i < cells.Length; i++)
            {
                cells[i].sprite = deactivatedView;
            }

            for (int i = 0; i < _power; i++)
            {
                cells[i].sprite = activatedView;
            }
        }
    }
}
