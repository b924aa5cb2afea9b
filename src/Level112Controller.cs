/*
 * Runs a flip puzzle over the cube components among this object's direct children: pressing or
 * dragging over a cube flips it to its next side, and the puzzle is solved when every cube shows a
 * valid side. A solved state ends input and, once the last flipped cube's animation stops, slides
 * the panel away and opens the room. Releasing the pointer with the puzzle unsolved plays an
 * error, resets all cubes to their initial sides and blocks input for one second.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level112Controller : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    List<Level112Cube> _cubes;
    Level112Cube _currentCube;
    Collider2D _collider;

    [SerializeField] AudioClip flipSound;
    [SerializeField] AudioClip successSound;
    [SerializeField] AudioClip errorSound;
    [SerializeField] AudioClip toggleSound;

    public LevelController level;

    void Awake()
    {
        _cubes = new List<Level112Cube>();
        for (var i = 0; i < transform.childCount; i++)
        {
            var cube = transform.GetChild(i).GetComponent<Level112Cube>();
            if (cube != null)
            {
                _cubes.Add(cube);
            }
        }
        _collider = GetComponent<Collider2D>();
    }

    #region IDragHandler

    public void OnDrag(PointerEventData eventData)
    {
        UpdateSelection(eventData.pointerCurrentRaycast.worldPosition);
    }

    #endregion

    public void OnPointerDown(PointerEventData eventData)
    {
        UpdateSelection(eventData.pointerCurrentRaycast.worldPosition);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // The next stroke flips the cube it starts on, even where the last stroke ended.
        _currentCube = null;
        if (!IsValid())
        {
            AudioManager.Instance.PlaySound(errorSound);

            // Input stays off while the cubes animate back; the coroutine keeps running on the
            // disabled component and re-enables it after one second.
            enabled = false;
            for (var i = 0; i < _cubes.Count; i++)
            {
                _cubes[i].ResetSide();
            }

            StartCoroutine(ActivateRoutine());
        }
    }

    void UpdateSelection(Vector3 position)
    {
        var cube = SearchForNearestCube(position);
        if (cube != null)
        {
            // A cube flips only when the pointer enters it, so dragging within one cube flips it
            // once, while moving to another cube and back flips it again.
            if (_currentCube == null || !_currentCube.Equals(cube))
            {
                _currentCube = cube;
                _currentCube.SwitchSide(-1);
                AudioManager.Instance.PlaySound(flipSound);

                if (IsValid())
                {
                    StartCoroutine(WaitForCubeAnimationAndComplete(_currentCube));
                    // Disabling the component stops the event system from sending it further
                    // pointer events, so no flip can follow a solved state.
                    enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Returns the first cube in child order within 0.4 world units of the point, not necessarily
    /// the closest one.
    /// </summary>
    Level112Cube SearchForNearestCube(Vector2 position)
    {
        for (var i = 0; i < _cubes.Count; i++)
        {
            if (Vector2.Distance(_cubes[i].transform.position, position) <= 0.4f)
            {
                return _cubes[i];
            }
        }
        return null;
    }

    bool IsValid()
    {
        for (var i = 0; i < _cubes.Count; i++)
        {
            if (!_cubes[i].Valid())
            {
                return false;
            }
        }

        return true;
    }

    void Complete()
    {
        AudioManager.Instance.PlaySound(successSound);
        transform.DOLocalMoveX(10, 1).SetEase(Ease.InBack).SetDelay(0.2f).OnComplete(() =>
        {
            gameObject.SetActive(false);
            level.OpenRoom();
        }).OnStart(() =>
        {
            AudioManager.Instance.PlaySound(toggleSound);
        });
    }

    IEnumerator ActivateRoutine()
    {
        yield return new WaitForSeconds(1f);
        enabled = true;
    }

    /// <summary>
    /// Checks once per frame and completes only after the cube's flip tweens have finished.
    /// </summary>
    IEnumerator WaitForCubeAnimationAndComplete(Level112Cube cube)
    {
        while (cube.IsAnimating())
        {
            yield return false;
        }

        Complete();
    }
}
