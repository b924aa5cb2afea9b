/*
 * Runs a sliding puzzle on a grid of three rows with eight slots each: a tap selects the tapped
 * item together with its neighbour, and a swipe moves that pair one slot along its row or into the
 * same slots of an adjacent row. _groups holds the logical grid and nodesPositions the matching
 * world points, indexed row * 8 + slot, and every move updates both so they stay in step. Pointer
 * down records the start point, a drag past a threshold fires one swipe per press, and a click
 * only selects when no swipe fired. After each swipe the middle row is compared with the two
 * required sequences, and a full match opens the safe and slides the field away.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level110Field : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IDragHandler
{
    /// <summary>
    /// Half the side of an item's square hit area in world units; a tap counts as on an item when
    /// both axis offsets are within it.
    /// </summary>
    private const float _ITEM_SIDE_SIZE = 0.29f;

    /// <summary>
    /// Row indices into _groups; row N uses nodesPositions N * 8 through N * 8 + 7.
    /// </summary>
    private const int _GROUP_ALPHA = 0;
    private const int _GROUP_BETA = 1;
    private const int _GROUP_GAMMA = 2;

    private ItemsGroup[] _groups;
    /// <summary>
    /// One object reused for every selection; SetData overwrites its fields rather than replacing
    /// it.
    /// </summary>
    private ItemsSelection _selection;

    private Vector2 _swipeInitialPosition;
    /// <summary>
    /// Set once a drag has produced a swipe and cleared on the next pointer down, so each press
    /// yields at most one swipe and the click at its end does not change the selection.
    /// </summary>
    private bool _swipeIsInvoked;

    public Transform groupSelectionView;
    public Level110Item[] items;
    public Level110Item[] requiredItemsSequence;
    public Level110Item[] requiredItemsSequenceAlternate;

    /// <summary>
    /// Eight world anchors per row in row-major order: slot s of row g sits at index g * 8 + s, so
    /// 24 entries cover the grid.
    /// </summary>
    public Transform[] nodesPositions;

    public Collider2D safeButtonCollider;

    public GameObject safeClosedView;
    public GameObject safeOpenedView;

    public AudioClip clickSound;
    public AudioClip showSound;
    public AudioClip successSound;
    public AudioClip moveSound;
    public AudioClip selectSound;

    /// <summary>
    /// Declared so that each value equals the quarter-turn index OnDrag computes from the swipe
    /// angle; reordering it changes which swipe maps to which move.
    /// </summary>
    enum SwipeDirection
    {
        Left,
        Down,
        Right,
        Up,
    }

    /// <summary>
    /// Which half of an item was tapped; Undefined means no item was hit, which makes
    /// FindNearestItem return null.
    /// </summary>
    enum TapPositionOffset
    {
        Undefined,
        Left,
        Right,
    }


    /// <summary>
    /// The tapped item (alpha) and the neighbour found for it (beta), with their slot indices in
    /// row groupId; when both are set the slots are adjacent, because FindNearestItem only looks
    /// one slot away.
    /// </summary>
    class ItemsSelection
    {
        public Level110Item itemAlpha;
        public Level110Item itemBeta;
        public int itemAlphaId;
        public int itemBetaId;
        public int groupId;

        /// <summary>
        /// Midpoint between the two items, where the selection frame is drawn, with z fixed at -2
        /// whatever the items' depth.
        /// </summary>
        public Vector3 Position
        {
            get
            {
                var middle = (itemAlpha.transform.position + itemBeta.transform.position) / 2;
                middle.z = -2;
                return middle;
            }
        }

        public void SetData(Level110Item alpha, Level110Item beta, int groupId, int alphaId, int betaId, AudioClip selectSound)
        {
            itemAlpha = alpha;
            itemBeta = beta;
            this.groupId = groupId;
            itemAlphaId = alphaId;
            itemBetaId = betaId;

            // Only a complete pair plays the sound; a tap that finds one or no item still stores
            // the partial data, which IsValid then rejects.
            if (IsValid())
            {
                AudioManager.Instance.PlaySound(selectSound);
            }
        }

        public bool IsValid()
        {
            return itemAlpha != null && itemBeta != null;
        }

        /// <summary>
        /// Lower and higher of the two slot indices; horizontal moves test the free slot beyond the
        /// outer one, e.g. slots 3 and 4 give LeftId 3 and RightId 4.
        /// </summary>
        public int LeftId()
        {
            return Mathf.Min(itemAlphaId, itemBetaId);
        }

        public int RightId()
        {
            return Mathf.Max(itemAlphaId, itemBetaId);
        }

        public void Clean()
        {
            itemAlpha = null;
            itemBeta = null;
            groupId = -1;
            itemAlphaId = -1;
            itemBetaId = -1;
        }
    }

    class ItemsGroup
    {
        public Level110Item[] items;       // As order of this items is relevant - they can't be storing in list

        public ItemsGroup()
        {
            // Eight slots per row; a null slot is empty, and every move checks for null before
            // placing an item.
            items = new Level110Item[8];
        }
    }

    /// <summary>
    /// Builds the empty three-row grid and puts the items, in array order, into the middle row at
    /// its node positions, so the other two rows start empty.
    /// </summary>
    void Awake()
    {
        _selection = new ItemsSelection();
        _groups = new ItemsGroup[3];
        _groups[_GROUP_ALPHA] = new ItemsGroup();
        _groups[_GROUP_BETA] = new ItemsGroup();
        _groups[_GROUP_GAMMA] = new ItemsGroup();

        for (int i = 0, width = Mathf.Max(items.Length, 8); i < width; i++)
        {
            _groups[_GROUP_BETA].items[i] = items[i];
            items[i].transform.position = nodesPositions[8 + i].position;
        }
    }

    /// <summary>
    /// Returns the first item whose hit square contains the tap and finds its row and slot by
    /// scanning the grid; tapping the left half of an item gives Left, the right half or dead
    /// centre gives Right. With no hit it returns null with row alpha, slot 0 and Undefined.
    /// </summary>
    Level110Item GetItemAtPosition(Vector2 tapPosition, out TapPositionOffset tapOffset, out int groupId, out int id)
    {
        // Setting out default values
        groupId = _GROUP_ALPHA;
        id = 0;
        tapOffset = TapPositionOffset.Undefined;

        foreach (var item in items)
        {
            var difference = item.Position - tapPosition;
            if (Mathf.Abs(difference.x) <= _ITEM_SIDE_SIZE && Mathf.Abs(difference.y) <= _ITEM_SIDE_SIZE)
            {
                if (difference.x > 0)
                {
                    tapOffset = TapPositionOffset.Left;
                }
                else
                {
                    tapOffset = TapPositionOffset.Right;
                }

                // The grid is searched by reference because an item's world position does not
                // record its row or slot.
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        if (_groups[i].items[j] != null && _groups[i].items[j].Equals(item))
                        {
                            groupId = i;
                            id = j;
                        }
                    }
                }
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Looks one slot to the requested side of slot id and, if that slot is off the row or empty,
    /// tries the other side once; iteration 1 marks that fallback so the two sides cannot recurse
    /// into each other. itemId stays -1 when neither neighbour exists. Example: tapping the left
    /// half of slot 0 finds no slot -1, so it recurses with Right and returns slot 1 if occupied.
    /// </summary>
    Level110Item FindNearestItem(TapPositionOffset offset, int groupId, int id, int iteration, out int itemId)
    {
        itemId = -1;
        Level110Item closestItem = null;
        switch (offset)
        {
            case TapPositionOffset.Left:        // Search left side
                {
                    if (id - 1 >= 0 && _groups[groupId].items[id - 1] != null)
                    {
                        closestItem = _groups[groupId].items[id - 1];
                        itemId = id - 1;
                    }
                    else if (iteration == 0)    // If we couldn't find a match for left side - check right one
                    {
                        return FindNearestItem(TapPositionOffset.Right, groupId, id, iteration + 1, out itemId);
                    }
                    
                } break;
            case TapPositionOffset.Right:       // Search right side
                {
                    if (id + 1 < _groups[groupId].items.Length && _groups[groupId].items[id + 1] != null)
                    {
                        closestItem = _groups[groupId].items[id + 1];
                        itemId = id + 1;
                    }
                    else if (iteration == 0)    // If we couldn't find a match for right side - check left one
                    {
                        return FindNearestItem(TapPositionOffset.Left, groupId, id, iteration + 1, out itemId);
                    }
                } break;
        }

        return closestItem;
    }

    /// <summary>
    /// Shows the frame at the pair's midpoint while the selection holds two items and hides it
    /// otherwise.
    /// </summary>
    void UpdateSelectionView()
    {
        if (_selection.IsValid())
        {
            groupSelectionView.gameObject.SetActive(true);
            groupSelectionView.transform.position = _selection.Position;
        }
        else
        {
            groupSelectionView.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Moves the selected pair one step if the destination slots are free; a blocked or out-of-grid
    /// move changes nothing but still refreshes the frame and re-checks the puzzle.
    /// </summary>
    void OnSwipe(SwipeDirection direction)
    {
        if (_selection.IsValid())
        {
            var isItemsMoved = false;
            switch (direction)
            {
                case SwipeDirection.Up:
                    // Vertical moves keep both slot indices and need both slots in the target row
                    // empty; the logical grid, the item positions and the selection's row are
                    // updated together.
                    if (_selection.groupId > 0 && _groups[_selection.groupId - 1].items[_selection.itemAlphaId] == null && _groups[_selection.groupId - 1].items[_selection.itemBetaId] == null)
                    {
                        _groups[_selection.groupId - 1].items[_selection.itemAlphaId] = _selection.itemAlpha;
                        _groups[_selection.groupId - 1].items[_selection.itemBetaId] = _selection.itemBeta;
                        _groups[_selection.groupId].items[_selection.itemAlphaId] = null;
                        _groups[_selection.groupId].items[_selection.itemBetaId] = null;

                        _selection.itemAlpha.transform.position = this.nodesPositions[(_selection.groupId - 1) * 8 + _selection.itemAlphaId].position;
                        _selection.itemBeta.transform.position = this.nodesPositions[(_selection.groupId - 1) * 8 + _selection.itemBetaId].position;

                        // Keeps the selection on the moved pair so the next swipe continues from
                        // its new row.
                        _selection.groupId--;
                        isItemsMoved = true;
                    }
                    break;
                case SwipeDirection.Down:
                    if (_selection.groupId < 2 && _groups[_selection.groupId + 1].items[_selection.itemAlphaId] == null && _groups[_selection.groupId + 1].items[_selection.itemBetaId] == null)
                    {
                        _groups[_selection.groupId + 1].items[_selection.itemAlphaId] = _selection.itemAlpha;
                        _groups[_selection.groupId + 1].items[_selection.itemBetaId] = _selection.itemBeta;
                        _groups[_selection.groupId].items[_selection.itemAlphaId] = null;
                        _groups[_selection.groupId].items[_selection.itemBetaId] = null;

                        _selection.itemAlpha.transform.position = this.nodesPositions[(_selection.groupId + 1) * 8 + _selection.itemAlphaId].position;
                        _selection.itemBeta.transform.position = this.nodesPositions[(_selection.groupId + 1) * 8 + _selection.itemBetaId].position;

                        _selection.groupId++;
                        isItemsMoved = true;
                    }
                    break;
                case SwipeDirection.Left:
                    // Horizontal moves need only the slot beyond the outer item free. Example: a
                    // pair in slots 3 and 4 moving left is written to 2 and 3, so slot 3 is
                    // overwritten by the pair's own item and only the old right slot 4 needs
                    // clearing.
                    if (_selection.LeftId() > 0 && _groups[_selection.groupId].items[_selection.LeftId() - 1] == null)
                    {
                        _groups[_selection.groupId].items[_selection.itemAlphaId - 1] = _selection.itemAlpha;
                        _groups[_selection.groupId].items[_selection.itemBetaId - 1] = _selection.itemBeta;
                        _groups[_selection.groupId].items[_selection.RightId()] = null;
                        _selection.itemAlpha.transform.position = this.nodesPositions[_selection.groupId * 8 + _selection.itemAlphaId - 1].position;
                        _selection.itemBeta.transform.position = this.nodesPositions[_selection.groupId * 8 + _selection.itemBetaId - 1].position;

                        _selection.itemAlphaId--;
                        _selection.itemBetaId--;
                        isItemsMoved = true;
                    }
                    break;
                case SwipeDirection.Right:
                    // Mirror of the left move: only the slot past RightId must be free, and only
                    // the old LeftId slot is cleared, since the other old slot now holds the
                    // pair's left item.
                    if (_selection.RightId() < 7 && _groups[_selection.groupId].items[_selection.RightId() + 1] == null)
                    {
                        _groups[_selection.groupId].items[_selection.itemAlphaId + 1] = _selection.itemAlpha;
                        _groups[_selection.groupId].items[_selection.itemBetaId + 1] = _selection.itemBeta;
                        _groups[_selection.groupId].items[_selection.LeftId()] = null;
                        _selection.itemAlpha.transform.position = this.nodesPositions[_selection.groupId * 8 + _selection.itemAlphaId + 1].position;
                        _selection.itemBeta.transform.position = this.nodesPositions[_selection.groupId * 8 + _selection.itemBetaId + 1].position;

                        _selection.itemAlphaId++;
                        _selection.itemBetaId++;
                        isItemsMoved = true;
                    }
                    break;
            }

            if (isItemsMoved)
            {
                AudioManager.Instance.PlaySound(moveSound);
            }

            UpdateSelectionView();
            CheckPuzzle();
        }
    }

    /// <summary>
    /// Solved only when every middle-row slot is filled and matches either required sequence at
    /// that index; the sequences are checked per slot, so a mix of both also passes. The first
    /// mismatch returns without effect.
    /// </summary>
    void CheckPuzzle()
    {
        for (int i = 0; i < _groups[_GROUP_BETA].items.Length; i++)
        {
            if (_groups[_GROUP_BETA].items[i] == null || !(_groups[_GROUP_BETA].items[i].Equals(requiredItemsSequence[i]) || _groups[_GROUP_BETA].items[i].Equals(requiredItemsSequenceAlternate[i])))
            {
                return;
            }
        }
        Hide();
    }

    #region IPointerClickHandler

    /// <summary>
    /// Ignores the click that ends a swiping press; otherwise selects the tapped item and its
    /// neighbour, or hides the frame when the tap misses or the item has no neighbour in its row.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_swipeIsInvoked)
        {
            int groupId;
            int id;
            TapPositionOffset tapOffset;
            var selectedItem = GetItemAtPosition(eventData.pointerCurrentRaycast.worldPosition, out tapOffset, out groupId, out id);
            int itemId;
            var nearestItem = FindNearestItem(tapOffset, groupId, id, 0, out itemId);
            _selection.SetData(selectedItem, nearestItem, groupId, id, itemId, selectSound);
            UpdateSelectionView();
        }
    }

    #endregion

    #region IPointerDownHandler

    public void OnPointerDown(PointerEventData eventData)
    {
        // Start point of a possible swipe, in world space from the raycast hit.
        _swipeInitialPosition = eventData.pointerCurrentRaycast.worldPosition;

        _swipeIsInvoked = false;
    }

    #endregion

    #region IDragHandler

    public void OnDrag(PointerEventData eventData)
    {
        var swipeMinDistance = 0.3f;
        // Fires once per press, as soon as the pointer has travelled 0.3 world units from where
        // the press began.
        if (Vector2.Distance(_swipeInitialPosition, eventData.pointerCurrentRaycast.worldPosition) >= swipeMinDistance && !_swipeIsInvoked)
        {
            _swipeIsInvoked = true;

            var swipeVector = (Vector2)eventData.pointerCurrentRaycast.worldPosition - _swipeInitialPosition;
            // Adding 180 maps atan2 to 0..360 degrees, and dividing by 90 with rounding picks the
            // nearest quarter: a swipe right gives 180 and index 2 (Right), up gives 270 and 3
            // (Up), down gives 90 and 1 (Down), left gives 0 or 360.
            var angle = Mathf.Atan2(swipeVector.y, swipeVector.x) * Mathf.Rad2Deg + 180;
            var swipeId = Mathf.RoundToInt(angle / 90);
            // 360 degrees is also a left swipe, so index 4 wraps to 0.
            if (swipeId >= 4)
            {
                swipeId = 0;
            }
            // Enum.GetValues lists values in ascending order, so index n yields the enum value n.
            SwipeDirection direction = (SwipeDirection)Enum.GetValues(typeof(SwipeDirection)).GetValue(swipeId);
            OnSwipe(direction);
        }
    }

    #endregion

    /// <summary>
    /// Disables the safe button's collider before activating the field, which then slides in to
    /// local x 0 over one second with an overshoot ease.
    /// </summary>
    public void Show()
    {
        safeButtonCollider.enabled = false;
        gameObject.SetActive(true);
        transform.DOLocalMoveX(0, 1).SetEase(Ease.OutBack);
        AudioManager.Instance.PlaySound(showSound);
    }

    /// <summary>
    /// Swaps the safe to its open view at once, then after half a second slides the field out to
    /// local x 5 over one second and deactivates it when the tween ends.
    /// </summary>
    public void Hide()
    {
        safeClosedView.SetActive(false);
        safeOpenedView.SetActive(true);

        AudioManager.Instance.PlaySound(successSound);
        transform.DOLocalMoveX(5, 1).SetEase(Ease.InBack).OnComplete(() =>
        {
            gameObject.SetActive(false);
        }).SetDelay(0.5f);
    }
}
