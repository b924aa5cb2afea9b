/*
 * Runs a path puzzle over the child cells. The first click may light any cell, and each later
 * click must hit the cell linked from the last lit one. A wrong click plays an error sound and
 * resets every cell. The _locked flag lets through one click at a time: each accepted click sets
 * it, and Check or the reset delay clears it. When every cell is lit, the panel slides away and
 * the room opens.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level122Minigame : MonoBehaviour
{
    private List<Level122Cell> _cells;

    private Transform _transform;

    private Level122Cell _currentCell;

    private bool _locked;

    [SerializeField]
    private LevelController _controller;

    [SerializeField]
    private AudioClip _successClip, _errorClip, _tapClip, _toggleClip;


    // Start is called before the first frame update
    void Start()
    {
        _transform = GetComponent<Transform>();
        Build();
        Reset();
    }

    private void Build()
    {
        _cells = new List<Level122Cell>();

        // Only direct children that carry a Level122Cell are collected, and this list decides what
        // Check counts as solved.
        for (int i = 0; i < _transform.childCount; i++)
        {
            var cell = _transform.GetChild(i).GetComponent<Level122Cell>();

            if (cell != null)
            {
                _cells.Add(cell);
            }
        }
    }

    public void ActivateCell(Level122Cell cell)
    {
        if (!_locked)
        {
            _locked = true;
            if (_currentCell == null)
            {
                _currentCell = cell;
                cell.ToggleOn(Check);
                AudioManager.Instance.PlaySound(_tapClip);
            }
            else
            {
                if (_currentCell.LinkedWith(cell))
                {
                    _currentCell = cell;
                    cell.ToggleOn(Check);
                    AudioManager.Instance.PlaySound(_tapClip);
                }
                else
                {
                    AudioManager.Instance.PlaySound(_errorClip);
                    Reset();
                }
            }    
        }
    }

    private void Check()
    {
        for (int i = 0; i < _cells.Count; i++)
        {
            // Check is called when a cell's fade-in ends. Once every cell is lit, _locked is never
            // cleared, which blocks input during the exit animation.
            if (!_cells[i].Activated)
            {
                _locked = false;
                return;
            }
        }
        Hide();
    }

    private void Hide()
    {
        AudioManager.Instance.PlaySound(_successClip);
        transform.DOLocalMoveX(5, 1).SetEase(Ease.InBack).SetDelay(0.5f).OnStart(delegate
        {
            AudioManager.Instance.PlaySound(_toggleClip);
        }).OnComplete(delegate
        {
            gameObject.SetActive(false);
            _controller.OpenRoom();
        });
    }

    public void Reset()
    {
        StartCoroutine(ResetCoroutine());
    }

    private IEnumerator ResetCoroutine()
    {
        _locked = true;
        // Waiting one frame lets every cell's Start cache its renderer before ToggleOff runs,
        // which matters for the Reset called from Start.
        yield return null;
        _currentCell = null;
        for (int i = 0; i < _cells.Count; i++)
        {
            _cells[i].ToggleOff();
        }
        // The 0.5 s wait outlasts the 0.3 s fade-out, so every cell reads as not activated before
        // input is accepted again.
        yield return new WaitForSeconds(0.5f);
        _locked = false;
    }
}
