/*
 * A sliding-block puzzle. Dragging from the press point picks one of four directions, and each
 * frame Update moves the block that way at a speed set by the drag length. The block is clamped to
 * one of two bounding boxes, chosen by whether it is rotated. RotateBlock flips the block between
 * 0 and 90 degrees and re-clamps it. Check accepts an unrotated block near a fixed target
 * position, opens the two halves and then the room; otherwise it shakes the top half.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level124Screen : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
  /// <summary>
  /// A quarter turn in radians, used to snap drag angles to the four directions.
  /// </summary>
  private const float CIRCLE_FOURTH = Mathf.PI / 2;

  private enum DragDirection
  {
    None = 0,

    Top = 1,

    Right = 2,

    Bottom = 3,

    Left = 4
  }

  [SerializeField] private Transform _blockTransform;

  /// <summary>
  /// Used as x = min X, y = max X, w = min Y, z = max Y in the clamps below; vertical applies while
  /// _rotated is false, horizontal while it is true.
  /// </summary>
  [SerializeField] private Vector4 _verticalBorder;
  [SerializeField] private Vector4 _horizontalBorder;

  /// <summary>
  /// World point where the press began; every drag is measured from here, not from the last drag
  /// event.
  /// </summary>
  private Vector2 _tapPosition;

  private DragDirection _direction;

  /// <summary>
  /// Drag length clamped to 0..1, used directly as speed in local units per second.
  /// </summary>
  private float _speedMultiplier;

  private bool _rotated;

  [SerializeField] private Transform _topPartTransform;

  [SerializeField] private Transform _bottomPartTransform;

  [SerializeField] private LevelController _controller;

  [SerializeField] private SpriteRenderer _rotateButtonRenderer;
  [SerializeField] private SpriteRenderer _checkButtonRenderer;

  [SerializeField] private AudioClip _successClip;
  [SerializeField] private AudioClip _errorClip;
  [SerializeField] private AudioClip _rotateClip;
  [SerializeField] private AudioClip _toggleClip;

  [SerializeField] private AudioClip _dragClip;
  private bool _dragSoundPlayed;



  /// <summary>
  /// Local position the block must be within 0.08 units of for Check to succeed.
  /// </summary>
  private Vector2 _requiredPosition = new Vector2(1.085f, 0.101f);



  private void Start()
  {
  }

  public void OnDrag(PointerEventData eventData)
  {
    float deltaDistance = Vector2.Distance(_tapPosition, eventData.pointerCurrentRaycast.worldPosition);

    if (deltaDistance > 0)
    {
      Vector2 direction = (Vector2)eventData.pointerCurrentRaycast.worldPosition - _tapPosition;

      float angle = Mathf.Repeat(Mathf.Atan2(direction.y, direction.x), Mathf.PI * 2);

      // Snaps the angle to quarters and remaps them to the enum. For example, 0 rad gives round 0,
      // then 1-0=1, plus 1 = 2 (Right). Up gives 1, then 0, plus 1 = 1 (Top). Left gives 2, then
      // -1, which repeats to 3, plus 1 = 4 (Left). Down gives 3, then -2 becomes 2, plus 1 = 3
      // (Bottom).
      _direction = (DragDirection)Mathf.RoundToInt(Mathf.Repeat(1 - Mathf.Round(angle / (CIRCLE_FOURTH)), 4f) + 1);
      _speedMultiplier = Mathf.Clamp01(deltaDistance);
    }
  }

  public void OnPointerDown(PointerEventData eventData)
  {
    _tapPosition = eventData.pointerCurrentRaycast.worldPosition;
  }

  public void OnPointerUp(PointerEventData eventData)
  {
    _direction = DragDirection.None;
  }

  private void Update()
  {
    if (_direction != DragDirection.None)
    {
      // The drag clip plays once per drag; the flag resets when the pointer is released and the
      // direction returns to None.
      if (!_dragSoundPlayed)
      {
        _dragSoundPlayed = true;
        AudioManager.Instance.PlaySound(_dragClip);
      }

      float deltaX = 0;
      float deltaY = 0;

      switch (_direction)
      {
        case DragDirection.Left:
          deltaX = -1f;
          break;

        case DragDirection.Right:
          deltaX = 1f;
          break;

        case DragDirection.Bottom:
          deltaY = -1f;
          break;

        case DragDirection.Top:
          deltaY = 1f;
          break;
      }

      Vector3 localPosition = _blockTransform.localPosition;
      Vector4 border = _verticalBorder;

      if (_rotated)
      {
        border = _horizontalBorder;
      }

      // Each axis is clamped separately, e.g. with speed 1 at 60 fps the block moves about 0.0167
      // units per frame until it reaches a border.
      localPosition.x = Mathf.Clamp(localPosition.x + (deltaX * Time.deltaTime * _speedMultiplier), border.x, border.y);
      localPosition.y = Mathf.Clamp(localPosition.y + (deltaY * Time.deltaTime * _speedMultiplier), border.w, border.z);

      _blockTransform.localPosition = localPosition;
    }
    else
    {
      _dragSoundPlayed = false;
    }
  }

  public void RotateBlock()
  {
    _rotateButtonRenderer.enabled = true;

    // The button highlight fades in over 0.2 seconds before the rotation applies, then fades out
    // again.
    _rotateButtonRenderer.DOFade(1, 0.2f).OnComplete(() => 
    {
      AudioManager.Instance.PlaySound(_rotateClip);

      _rotated = !_rotated;

      Vector3 euler = _blockTransform.localEulerAngles;

      // _rotated true sets 0 degrees and the horizontal box; false sets 90 degrees and the
      // vertical box.
      euler.z = _rotated ? 0f : 90f;

      _blockTransform.localEulerAngles = euler;

      Vector3 position = _blockTransform.localPosition;
      Vector4 border = _verticalBorder;

      if (_rotated)
      {
        border = _horizontalBorder;
      }

      // Re-clamping keeps the block inside the box of its new orientation right after turning.
      position.x = Mathf.Clamp(position.x, border.x, border.y);
      position.y = Mathf.Clamp(position.y, border.w, border.z);

      _blockTransform.localPosition = position;

      _rotateButtonRenderer.DOFade(0, 0.2f).OnComplete(() => 
      {
        _rotateButtonRenderer.enabled = false;
      });
    });
  }

  public void Check()
  {
    _checkButtonRenderer.enabled = true;

    _checkButtonRenderer.DOFade(1, 0.2f).OnComplete(() => 
    {
      // Finishes any running tween on the halves, such as an earlier failure shake, so the next
      // animation starts from its end state.
      DOTween.Complete(_topPartTransform);
      DOTween.Complete(_bottomPartTransform);

      // The distance uses only x and y of the local position; a rotated block never passes.
      if (!_rotated && Vector2.Distance(_requiredPosition, _blockTransform.localPosition) <= 0.08f)
      {
        // Disabling the component stops Update, so the block no longer moves after success.
        enabled = false;
        AudioManager.Instance.PlaySound(_successClip);

        _topPartTransform.DOLocalMoveY(10f, 1f).SetEase(Ease.InBack, 0.6f).SetDelay(0.5f).OnStart(() => 
        {
          AudioManager.Instance.PlaySound(_toggleClip);
        });

        // The room opens when the bottom half finishes its 1 second move after the 0.5 second
        // delay.
        _bottomPartTransform.DOLocalMoveY(-6f, 1f).SetDelay(0.5f).SetEase(Ease.InBack, 0.6f).OnComplete(() => 
        {
          _controller.OpenRoom();
        });
      }
      else
      {
        AudioManager.Instance.PlaySound(_errorClip);
        _topPartTransform.DOPunchPosition(new Vector3(0.5f, 0, 0), 1f);
      }

      _checkButtonRenderer.DOFade(0, 0.2f).OnComplete(() => 
      {
        _checkButtonRenderer.enabled = false;
      });
    });
  }
}
