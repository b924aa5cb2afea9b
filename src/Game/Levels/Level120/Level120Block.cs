/*
 * A block on a grid that can be dragged along one axis. On pointer down it reads the field mask,
 * counts free cells before and after it along its drag axis and writes that range into the
 * inherited limits. On release it locks the field, converts its local position to the nearest grid
 * row and column, stores that as cellID and snaps along its drag axis. When the snap ends it asks
 * the field to check the layout and unlocks the field unless that check returns true. _soundPlayed
 * limits the drag sound to once per press.
 */
using DG.Tweening;
using UnityEngine;

namespace Game.Levels.Level120
{
    public class Level120Block : Level120Drag
    {
        public int size;

        public int cellID;

        public Level120Field field;

        /// <summary>
        /// Cleared on each pointer down so the drag sound plays once per press.
        /// </summary>
        private bool _soundPlayed;

        public AudioClip _dragSound;

        public override void OnDragEvent()
        {
            if (!_soundPlayed)
            {
                _soundPlayed = true;
                AudioManager.Instance.PlaySound(_dragSound);
            }
        }

        public override void OnPointerUpEvent()
        {
            field.Lock();
            // The grid has its origin at (-1.326, -1.377) with a pitch of 0.51, so x = 0.204 gives
            // (0.204 + 1.326) / 0.51 = 3, column 3.
            int column = Mathf.RoundToInt((transform.localPosition.x + 1.326f) / 0.51f);
            int row = Mathf.RoundToInt((transform.localPosition.y + 1.377f) / 0.51f);
            cellID = row * Level120Field.FIELD_HEIGHT + column;
            // Only the drag axis is snapped; the other coordinate is not moved. For column 3, x is
            // set back to 3 * 0.51 - 1.326 = 0.204.
            switch (dragDirection)
            {
                case Level120Drag.Direction.Vertical:
                    transform.DOLocalMoveY(row * 0.51f - 1.377f, 0.1f).OnComplete(OnPlacingComplete);
                    break;
                case Level120Drag.Direction.Horizontal:
                    transform.DOLocalMoveX(column * 0.51f - 1.326f, 0.1f).OnComplete(OnPlacingComplete);
                    break;
            }
        }

        /// <summary>
        /// When Check returns true, the field stays locked.
        /// </summary>
        private void OnPlacingComplete()
        {
            if (!field.Check())
            {
                field.Unlock();
            }
        }

        public override void OnPointerDownEvent()
        {
            _soundPlayed = false;
            // Stops a snap still in progress so the limits are computed from where the block is
            // now.
            transform.DOKill();
            // Nonzero mask entries are treated as blocked cells.
            int[] fieldMask = field.GetFieldMask(this);
            int row = cellID / Level120Field.FIELD_HEIGHT;
            int column = cellID - row * Level120Field.FIELD_HEIGHT;
            switch (dragDirection)
            {
                case Level120Drag.Direction.Vertical:
                    {
                        int freeCells = 0;
                        // Counts empty rows below the block's first row until the first blocked
                        // one. The scans start outside the block's own cells, so the block's entry
                        // in the mask never stops them. With the block at row 3, rows 2 and 1
                        // empty and row 0 blocked, the count is 2 and min is y - 1.02.
                        for (int r = row - 1; r >= 0; r--)
                        {
                            if (fieldMask[r * Level120Field.FIELD_HEIGHT + column] != 0)
                            {
                                break;
                            }
                            freeCells++;
                        }
                        float min = transform.localPosition.y - 0.51f * freeCells;
                        freeCells = 0;
                        // Scans from the row just past the block's far end up to the field's edge.
                        for (int r = row + size; r < Level120Field.FIELD_HEIGHT; r++)
                        {
                            if (fieldMask[r * Level120Field.FIELD_HEIGHT + column] != 0)
                            {
                                break;
                            }
                            freeCells++;
                        }
                        float max = transform.localPosition.y + 0.51f * freeCells;
                        verticalLimits.x = min;
                        verticalLimits.y = max;
                        break;
                    }
                case Level120Drag.Direction.Horizontal:
                    {
                        int freeCells = 0;
                        // Counts empty columns to the left of the block's first column, the same
                        // way as the vertical case.
                        for (int c = column - 1; c >= 0; c--)
                        {
                            if (fieldMask[c + row * Level120Field.FIELD_HEIGHT] != 0)
                            {
                                break;
                            }
                            freeCells++;
                        }
                        float min = transform.localPosition.x - 0.51f * freeCells;
                        freeCells = 0;
                        // Scans from the column just past the block's right end up to FIELD_WIDTH.
                        for (int c = column + size; c < Level120Field.FIELD_WIDTH; c++)
                        {
                            if (fieldMask[c + row * Level120Field.FIELD_HEIGHT] != 0)
                            {
                                break;
                            }
                            freeCells++;
                        }
                        float max = transform.localPosition.x + 0.51f * freeCells;
                        horizontalLimits.x = min;
                        horizontalLimits.y = max;
                        break;
                    }
            }
        }
    }
}
