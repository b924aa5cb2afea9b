/*
 * Owns a pool of 40 balls and the sticks, and decides when the sorting puzzle is solved. Boxes
 * take balls with GetBall and hand them back through CollectBall, which offers each ball to the
 * sticks in turn and returns it to the pool if none accepts it. Sticks send clicked-off balls back
 * with PushBall. After each change the puzzle is checked. Once every stick holds exactly its
 * required count, the sticks are frozen, the two dots shrink away, a sound plays and the room
 * opens.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class Level102Controller : MonoBehaviour
{
    #region SERIALIZABLE PROPERTIES
    public LevelController levelController;
    public Level102Ball ballPrefab;
    public Level102Stick[] sticks;
    public Transform dot00;
    public Transform dot01;
    public AudioClip successSound;

    #endregion
    #region PRIVATE FIELDS

    private Stack<Level102Ball> _ballz;

    #endregion
    #region MONOBEHAUIOUR METHODS

    private void Awake()
    {
        // The pool is built in Awake so it exists before any box asks for a ball.
        GenerateBallz();
    }

    #endregion
    #region PRIVATE METHODS

    private void GenerateBallz()
    {
        _ballz = new Stack<Level102Ball>();
        for (int i = 0; i < 40; i++) 
        {
            Level102Ball ball = Instantiate(ballPrefab, transform);
            ball.Initialize();
            // Names run from Ball001 to Ball040.
            ball.name = string.Format("Ball{0:D3}", i + 1);
            _ballz.Push(ball);
        }
    }

    public Level102Ball GetBall()
    {
        // Returns null when the pool is empty or the puzzle is already solved, which boxes treat
        // as nothing picked up.
        if (_ballz.Count > 0 && this.enabled)
        {
            Level102Ball result = _ballz.Pop();
            result.gameObject.SetActive(true);
            return result;
        }
        return null;
    }

    public void PushBall(Level102Ball ball)
    {
        if (ball != null)
        {
            ball.gameObject.SetActive(false);
            _ballz.Push(ball); 
            // After a solve, balls still go back to the pool, but no further check runs.
            if (this.enabled)
            {
                CheckPuzzle();
            }
        }
    }

    public void CollectBall(Level102Ball ball)
    {
        for (int i = 0; i < sticks.Length; i++)
        {
            // The first stick that accepts the ball wins, so the order of the sticks array decides
            // which of two overlapping sticks gets it.
            if (sticks[i].Collect(ball))
            {
                CheckPuzzle();
                return;
            }
        }
        PushBall(ball);
    }

    #endregion
    #region PUBLIC METHODS

    public void CheckPuzzle()
    {
        for (int i = 0; i < sticks.Length; i++)
        {
            if (!sticks[i].Valid())
            {
                return;
            }
        }
        // This is reached only when every stick is valid. An empty sticks array also counts as
        // solved.
        for (int i = 0; i < sticks.Length; i++)
        {
            sticks[i].Deactivate();
        }
        dot00.DOScale(Vector3.zero, 1f).SetEase(Ease.InBack).OnComplete(() =>
        {
            dot00.gameObject.SetActive(false);
        });
        dot01.DOScale(Vector3.zero, 1f).SetEase(Ease.InBack).OnComplete(() =>
        {
            dot01.gameObject.SetActive(false);
        });
        AudioManager.Instance.PlaySound(successSound);
        levelController.OpenRoom();
        // Disabling the controller makes GetBall return null and stops PushBall from checking
        // again.
        this.enabled = false;
    }
    
    #endregion
}
