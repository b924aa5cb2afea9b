/*
 * A path-tracing puzzle in which a chip travels between configured points along lines that can
 * each be used only once. Start builds one Line per unordered pair of linked points and attaches
 * the matching Light, if any. Each click on a highlighted neighbour marks its line used, which
 * lights that line's lamp, and then moves the chip there. After each move, SelectPoint checks the
 * result. Once the last light in the list is on, every light must be on to win, or else the puzzle
 * resets. If no unused line leaves the current point, the puzzle also resets. Reset clears every
 * line and animates the chip back along the recorded path to the first point.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level123Minigame : MonoBehaviour, IPointerClickHandler
{
  /// <summary>
  /// One clickable node, set up in the inspector, with the transforms it may move to; its
  /// SpriteRenderer is looked up in Build and serves as the highlight that shows it is reachable.
  /// </summary>
  [System.Serializable]
  private class Point
  {
    [SerializeField] private Transform _transform;

    [SerializeField] private List<Transform> _linkedTransformsCollection;

    private SpriteRenderer _renderer;


    public Transform Transform => _transform;

    public List<Transform> LinkedTransforms => _linkedTransformsCollection;

    public SpriteRenderer Renderer { get => _renderer; set => _renderer = value; }
  }

  /// <summary>
  /// A lamp bound to one pair of point transforms; it shows the on or off sprite and remembers
  /// whether it is lit.
  /// </summary>
  [System.Serializable]
  private class Light
  {
    [SerializeField] private Transform _srcTransform;

    [SerializeField] private Transform _dstTransform;

    [SerializeField] private SpriteRenderer _lampRenderer;

    [SerializeField] private Sprite _offSprite;

    [SerializeField] private Sprite _onSprite;

    private bool _activated;

    public bool Activated => _activated;

    public void TurnOn()
    {
      _lampRenderer.sprite = _onSprite;
      _activated = true;
    }

    public void TurnOff()
    {
      _lampRenderer.sprite = _offSprite;
      _activated = false;
    }

    /// <summary>
    /// Matches the pair in either order, so A to B and B to A find the same lamp.
    /// </summary>
    public bool Includes(Transform srcTransform, Transform dstTransform)
    {
      return (_srcTransform.Equals(srcTransform)  && _dstTransform.Equals(dstTransform)) || (_srcTransform.Equals(dstTransform) && _dstTransform.Equals(srcTransform));
    }
  }

  /// <summary>
  /// Runtime edge between two points; built in Build, never serialized.
  /// </summary>
  private class Line
  {
    private Transform _srcTransform;

    private Transform _dstTransform;

    private Light _light;

    private bool _used;

    public Line(Transform srcTransform, Transform dstTransform, Light light)
    {
      _srcTransform = srcTransform;
      _dstTransform = dstTransform;

      _light = light;

      _used = false;
    }

    public bool Used 
    {
      get
      {
        return _used;
      }
      // Setting the flag also switches the attached lamp, so lamps always mirror line usage; a
      // line without a configured lamp just keeps the flag.
      set
      {
        _used = value;

        if (_light != null)
        {
          if (_used)
          {
            _light.TurnOn();
          }
          else
          {
            _light.TurnOff();
          }
        }
      }
    } 

    public bool Includes(Transform srcTransform, Transform dstTransform)
    {
      return (_srcTransform.Equals(srcTransform)  && _dstTransform.Equals(dstTransform)) || (_srcTransform.Equals(dstTransform) && _dstTransform.Equals(srcTransform));
    }
  }

  [SerializeField] private List<Point> _points;

  [SerializeField] private List<Light> _lights;
  
  private List<Line> _lines;

  /// <summary>
  /// Point the chip currently sits on; clicks are only accepted toward its linked transforms.
  /// </summary>
  private Point _point;


  [SerializeField] private Transform _chipTransform;

  [SerializeField] private LevelController _controller;


  /// <summary>
  /// Positions visited since the last reset, newest first because SelectPoint inserts at index 0;
  /// Reset replays them as the return route.
  /// </summary>
  private List<Vector3> _path;

  /// <summary>
  /// True while the chip is moving or resetting, so OnPointerClick ignores input; cleared only when
  /// the new point has at least one free move.
  /// </summary>
  private bool _locked;



[SerializeField] private AudioClip _successClip;
[SerializeField] private AudioClip _errorClip;
[SerializeField] private AudioClip _toggleClip;
[SerializeField] private AudioClip _tapClip;



  private void Start()
  {
    // Build must run before Reset, which needs _lines, _path and each point's Renderer.
    PerformPointAnimation();
    Build();

    Reset();
  }

  private void Reset()
  {
    // Turning every line off also turns every lamp off through the Used setter.
    for (int i = 0; i < _lines.Count; i++)
    {
      _lines[i].Used = false;
    }

    if (_path.Count > 0)
    {
      // Appending the first point makes the route end at the start, e.g. a path [B, A] becomes B,
      // A, start.
      _path.Add(_points[0].Transform.position);

      float distance = 0;

      for (int i = 0; i < _path.Count - 1; i++)
      {
        distance += Vector2.Distance(_path[i], _path[i + 1]);
      }

      // The return speed is 5 units per second; a route of total length 3 takes 0.6 seconds.
      float duration = distance * 0.2f;

      // ToArray copies the positions, so clearing _path right afterwards does not affect the
      // running tween; _locked stays true from the failed SelectPoint until the chip arrives.
      _chipTransform.DOPath(_path.ToArray(), duration).OnComplete(() => 
      {
        SelectPoint(_points[0].Transform, false);
      });
    }
    else
    {
      SelectPoint(_points[0].Transform, false);
    }

    _path.Clear();
  }

  private void PerformPointAnimation()
  {
    for (int i = 0; i < _points.Count; i++)
    {
      // A negative punch with vibrato 0 makes every point pulse smaller and back, looping forever.
      _points[i].Transform.DOPunchScale(new Vector3(-0.2f, -0.2f, 0f), 1f, 0).SetLoops(-1);
    }
  }

  private void Build()
  {
    _path = new List<Vector3>();
    _lines = new List<Line>();

    for (int i = 0; i < _points.Count; i++)
    {
      // Points usually list each other, so GetLine skips a pair that already has a line, leaving
      // one line per unordered pair.
      for (int j = 0; j < _points[i].LinkedTransforms.Count; j++)
      {
        Line line = GetLine(_points[i].Transform, _points[i].LinkedTransforms[j]);

        if (line == null)
        {
          // May be null when no light covers this pair; Line handles a null light.
          Light light = GetLight(_points[i].Transform, _points[i].LinkedTransforms[j]);

          _lines.Add(new Line(_points[i].Transform, _points[i].LinkedTransforms[j], light));
        }
      }

      _points[i].Renderer = _points[i].Transform.gameObject.GetComponent<SpriteRenderer>();
    }
  }

  private Light GetLight(Transform srcTransform, Transform dstTransform)
  {
    for (int i = 0; i < _lights.Count; i++)
    {
      Light light = _lights[i];

      if (light.Includes(srcTransform, dstTransform))
      {
        return light;
      }
    }

    return null;
  }

  private Line GetLine(Transform srcTransform, Transform dstTransform)
  {
    for (int i = 0; i < _lines.Count; i++)
    {
      Line line = _lines[i];

      if (line.Includes(srcTransform, dstTransform))
      {
        return line;
      }
    }

    return null;
  }

  private bool CanMove(Transform srcTransform, Transform dstTransfrom)
  {
    Line line = GetLine(srcTransform, dstTransfrom);

    if (line != null && !line.Used)
    {
      return true;
    }

    return false;
  }

  /// <summary>
  /// Moves the chip to the point; with move false the jump is instant. Once the tween finishes, it
  /// decides whether to win, to reset, or to offer the next moves. A transform that is not a
  /// configured point is ignored.
  /// </summary>
  private void SelectPoint(Transform pointTransform, bool move)
  {
    Point point = GetPoint(pointTransform);

    if (point != null)
    {
      _locked = true;
      AudioManager.Instance.PlaySound(_tapClip);

      // All highlights go off first; only the targets of unused lines are re-enabled after the
      // move.
      TurnOffPoints();
      _point = point;

      _path.Insert(0, _point.Transform.position);

      float duration = 0.5f;

      if (!move)
      {
        duration = 0f;
      }

      _chipTransform.DOMove(_point.Transform.position, duration).OnComplete(() => 
      {
        // The last light in _lights acts as the finish trigger; reaching it with any other light
        // still off counts as a failed attempt.
        if (_lights[_lights.Count-1].Activated)
        {
          for (int i = 0; i < _lights.Count; i++)
          {
            if (!_lights[i].Activated)
            {
              AudioManager.Instance.PlaySound(_errorClip);
              Reset();
              return;
            }
          }

          Hide();
        }
        else
        {
          int moveVariantsCount = 0;

          for (int i = 0; i < point.LinkedTransforms.Count; i++)
          {
            // Each linked transform must itself be a configured point, because pointMovedTo is
            // used without a null check.
            Point pointMovedTo = GetPoint(point.LinkedTransforms[i]);
            Line line = GetLine(point.Transform, pointMovedTo.Transform);

            if (line != null && !line.Used)
            {
              pointMovedTo.Renderer.enabled = true;
              
              moveVariantsCount++;
            }
          }

          // A dead end with unused lamps left plays the error sound and rewinds.
          if (moveVariantsCount == 0)
          {
            AudioManager.Instance.PlaySound(_errorClip);
            Reset();
            return;
          }

          _locked = false;
        }
      });
    }
  }

  private void TurnOffPoints()
  {
    for (int i = 0; i < _points.Count; i++)
    {
      _points[i].Renderer.enabled = false;
    }
  }

  private Point GetPoint(Transform pointTransform)
  {
    for (int i = 0; i < _points.Count; i++)
    {
      if (_points[i].Transform.Equals(pointTransform))
      {
        return _points[i];
      }
    }

    return null;
  }

  public void OnPointerClick(PointerEventData eventData)
  {
    if (_locked == true)
    {
      return;
    }

    // The clicked object is the one hit by the pointer raycast; it must be one of the current
    // point's linked transforms, so only adjacent points are accepted.
    Transform pointedTransfrom = eventData.pointerCurrentRaycast.gameObject.transform;

    if (!_point.LinkedTransforms.Contains(pointedTransfrom))
    {
      return;
    }

    Line line = GetLine(_point.Transform, pointedTransfrom);

    // A line that has already been used is rejected, so each edge can be taken only once per
    // attempt.
    if (line.Used)
    {
      return;
    }

    line.Used = true;

    SelectPoint(pointedTransfrom, true);
  }

  public void Hide()
  {
    AudioManager.Instance.PlaySound(_successClip);
    // After a 0.5 second delay the whole minigame slides 5 units right with an InBack ease; the
    // toggle sound plays when the slide starts, and the room opens once it ends.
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
