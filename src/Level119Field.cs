/*
 * Drives the mirror-and-ray puzzle. Start sorts the direct children into cells, ray points and
 * targets, then traces the ray once. UpdatePoints clears all targets, hides all points and fires
 * the first point diagonally. Each mirror hit shows the next point at the reflection spot and
 * fires it along the reflected direction until a segment hits no mirror. Check then opens the
 * field when every target is lit, disabling the mirrors and sliding the field away.
 */
using DG.Tweening;
using Game.Behaviours;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level119Field : CacheBehaviour
{
    private List<Level119Cell> _cells;
    private List<Level119Point> _points;
    private List<Level119Target> _targets;

    [SerializeField]
    private List<Level119Mirror> _mirrors;

    private int _pointIndex;

    [SerializeField]
    private LevelController controller;

    public AudioClip _toggleSound;
    public AudioClip _successSound;

    public override void Start()
    {
        _cells = new List<Level119Cell>();
        _points = new List<Level119Point>();
        _targets = new List<Level119Target>();

        // Only direct children are scanned, and a child with several of these components is added
        // to each matching list.
        for (int i = 0; i < _transform.childCount; i++)
        {
            var cell = _transform.GetChild(i).GetComponent<Level119Cell>();
            if (cell != null)
            {
                _cells.Add(cell);
            }

            var point = _transform.GetChild(i).GetComponent<Level119Point>();
            if (point != null)
            {
                _points.Add(point);
            }

            var target = _transform.GetChild(i).GetComponent<Level119Target>();
            if (target != null)
            {
                _targets.Add(target);
            }
        }

        UpdatePoints();
    }

    public Level119Cell GetNearestCell(Vector2 position)
    {
        for (int i = 0; i < _cells.Count; i++)
        {
            if (_cells[i].Near(position))
            {
                return _cells[i];
            }
        }
        return null;
    }

    public void UpdatePoints()
    {
        for (int i = 0; i < _targets.Count; i++)
        {
            _targets[i].Deactivate();
        }
        _pointIndex = 0;
        for (int i = 0; i < _points.Count; i++)
        {
            _points[i].gameObject.SetActive(false);
        }

        // The first point fires from its own position toward (1, -1); rayPosition is only filled
        // in by Fire for the points after it.
        var direction = new Vector2(1f, -1f);
        var rayPosition = new Vector2();

        _points[_pointIndex].gameObject.SetActive(true);
        var reflected = _points[_pointIndex].Fire(ref rayPosition, ref direction);

        // The chain needs one point child per segment, in child order; points not reached stay
        // hidden.
        while (reflected)
        {
            _pointIndex++;
            _points[_pointIndex].gameObject.SetActive(true);
            _points[_pointIndex].SetPosition(rayPosition);
            reflected = _points[_pointIndex].Fire(ref rayPosition, ref direction);
        }

        Check();
    }

    private void Check()
    {
        for (int i = 0; i < _targets.Count; i++)
        {
            if (!_targets[i].Activated())
            {
                return;
            }
        }

        for (int i = 0; i < _mirrors.Count; i++)
        {
            _mirrors[i].enabled = false;
        }
        // Plays the success sound, waits 1 s, then slides 5 units right over 2 s before hiding and
        // opening the room.
        StartCoroutine(Open());
    }

    private IEnumerator Open()
    {
        AudioManager.Instance.PlaySound(_successSound);

        yield return new WaitForSeconds(1f);

        AudioManager.Instance.PlaySound(_toggleSound);
        _transform.DOLocalMoveX(5f, 2f).SetEase(Ease.InBack).OnComplete(
            () =>
            {
                gameObject.SetActive(false);
                controller.OpenRoom();
            });
    }
}
