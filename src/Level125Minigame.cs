/*
 * A swipe puzzle in which one ball at a time slides until it meets a wall. A wall whose name
 * matches an unfilled cell fills that cell and shows its wall, and the next ball appears. When
 * every cell is filled, the minigame slides away and opens the room. This object's collider is
 * turned off while a ball moves, so no new swipe starts until the move has been handled.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level125Minigame : MonoBehaviour, IPointerDownHandler, IDragHandler
{
  [System.Serializable]
  public class Cell
  {
    [SerializeField] private GameObject _wall;
    [SerializeField] private string _name;

    private bool _filled;

    /// <summary>
    /// Fills the cell only on the first matching name; later hits with the same name return false.
    /// </summary>
    public bool Activate(string name)
    {
      if (_name.Equals(name) && !_filled)
      {
        _filled = true;
        _wall.SetActive(true);
        
        return true;
      }

      return false;
    }
  }

  private enum SwipeDirection
  {
    Top = 0,
    
    Right = 1,

    Bottom = 2,

    Left = 3
  }

  /// <summary>
  /// A quarter turn in radians, used to snap swipe angles to the four directions.
  /// </summary>
  private const float CIRCLE_FOURTH = Mathf.PI / 2;

  [SerializeField] private Transform _ball;

  [SerializeField] private List<Cell> _cells;

  [SerializeField] private List<Transform> _balls;

  [SerializeField] private LevelController _controller;


  private Vector2 _downPosition;

  private LayerMask _wallsMask;

  private RaycastHit2D[] _hits;

  /// <summary>
  /// Allows one move per press; reset in OnPointerDown.
  /// </summary>
  private bool _moved;

  private int _cellsActivated;

  private Collider2D _collider;



[SerializeField] private AudioClip _successClip;
[SerializeField] private AudioClip _placeClip;
[SerializeField] private AudioClip _moveClip;
[SerializeField] private AudioClip _toggleClip;



  private void Start()
  {
    _collider = GetComponent<Collider2D>();
    _wallsMask = LayerMask.GetMask("Walls");

    _hits = new RaycastHit2D[16];

    SpawnBall();
  }

  public void OnDrag(PointerEventData eventData)
  {
    if (!_moved)
    {
      float deltaDistance = Vector2.Distance(_downPosition, eventData.pointerCurrentRaycast.worldPosition);

      // A swipe fires once the pointer is more than 0.7 world units from the press point.
      if (deltaDistance > 0.7f)
      {
        _moved = true;

        Vector2 direction = (Vector2)eventData.pointerCurrentRaycast.worldPosition - _downPosition;

        float angle = Mathf.Repeat(Mathf.Atan2(direction.y, direction.x), Mathf.PI * 2);

        // Snapped quarters map directly to the enum: right 0 gives 1-0=1 (Right), up 1 gives 0
        // (Top), left 2 gives -1, which wraps to 3 (Left), down 3 gives -2, which wraps to 2
        // (Bottom).
        SwipeDirection swipeDirection = (SwipeDirection)Mathf.RoundToInt(Mathf.Repeat(1 - Mathf.Round(angle / (CIRCLE_FOURTH)), 4f));

        Move(swipeDirection);
      }
    }
  }

  public void OnPointerDown(PointerEventData eventData)
  {
    _downPosition = eventData.pointerCurrentRaycast.worldPosition;
    _moved = false;
  }

  private void Move(SwipeDirection direction)
  {
    AudioManager.Instance.PlaySound(_moveClip);

    Vector2 directionVector = Vector2.zero;

    switch(direction)
    {
      case SwipeDirection.Left:
        directionVector = Vector2.left;
        break;

      case SwipeDirection.Top:
        directionVector = Vector2.up;
        break;

      case SwipeDirection.Right:
        directionVector = Vector2.right;
        break;

      case SwipeDirection.Bottom:
        directionVector = Vector2.down;
        break;
    }

    // Looks up to 5 units ahead against the Walls layer; if nothing is hit, only the move sound
    // plays and the ball stays.
    int hitsCount = Physics2D.RaycastNonAlloc(_ball.position, directionVector, _hits, 5f, _wallsMask.value);

    if (hitsCount > 0)
    {
      _collider.enabled = false;

      // Stops 0.18 units back along the wall normal so the ball rests in front of the wall.
      Vector3 wallPosition = _hits[0].point + _hits[0].normal * 0.18f;
      wallPosition.z = -2.2f;

      float distance = Vector2.Distance(wallPosition, _ball.position);
      // Travel speed is 5 units per second; a 2.5 unit slide takes 0.5 seconds.
      float duration = distance / 5f;

      _ball.DOMove(wallPosition, duration).SetEase(Ease.InQuad).OnComplete(() => 
      {
        // _hits is not rewritten during the tween because the disabled collider blocks new swipes
        // until this point.
        if (CheckWall(_hits[0].collider.name))
        {
          _collider.enabled = true;
        }
      });
    }
  }

  /// <summary>
  /// Returns true to re-enable input, including when the wall matches no unfilled cell; returns
  /// false after the final cell, when the minigame is hiding.
  /// </summary>
  private bool CheckWall(string wallName)
  {
    for (int i = 0; i < _cells.Count; i++)
    {
      if (_cells[i].Activate(wallName))
      {
        _cellsActivated++;

        if (_cellsActivated < _cells.Count)
        {
          AudioManager.Instance.PlaySound(_placeClip);
          SpawnBall();
        }
        else
        {
          Hide();
          return false;
        }
      }
    }

    return true;
  }

  private void SpawnBall()
  {
    // The count of filled cells picks the next ball, so _balls needs at least as many entries as
    // _cells.
    _ball = _balls[_cellsActivated];
    _ball.gameObject.SetActive(true);

    _ball.DOPunchScale(new Vector3(0.5f, 0.5f, 0.5f), 1f, 3);
  }

  private void Hide()
  {
    AudioManager.Instance.PlaySound(_successClip);
    transform.DOLocalMoveX(5f, 1f).SetDelay(0.5f).SetEase(Ease.InBack).OnComplete(() => 
    {
      gameObject.SetActive(false);
      _controller.OpenRoom();
    }).OnStart(() => 
    {
      AudioManager.Instance.PlaySound(_toggleClip);
    });
  }
}
