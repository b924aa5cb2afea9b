/*
 * One cell of the rotating-ring puzzle: it holds at most one ball and knows its ring of
 * neighbours. Clicking a cell that has a ball and exactly six neighbours moves the neighbours'
 * balls one place around it. The animated version locks the minigame while the balls move, then
 * checks the puzzle and unlocks when the centre ball's punch ends. The fast version makes the same
 * shift instantly and is used for scrambling.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level103Cell : MonoBehaviour, IPointerClickHandler
{
    #region SERIALIZABLE PROPERTIES

    public Level103Cell[] aroundCells;
    public Level103Ball ball;
    public Level103Ball.BallColor requiredColor;
    public Level103Minigame minigame;
    public AudioClip rotateSound;

    #endregion
    #region EVENT HANDLERS

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        // Cells with fewer than six neighbours, and cells without a ball, cannot be turned. The
        // lock blocks a new turn while an animation is running.
        if (ball != null && aroundCells.Length == 6 && !minigame.IsLocked())
        {
            RotateBalls();
        }
    }

    #endregion
    #region PUBLIC METHODS

    public void RotateBalls(bool fast = false)
    {
        if (fast)
        {
            // Each neighbour takes the ball of the next one in the array, and the first ball wraps
            // around to the last. For example, balls A,B,C,D,E,F become B,C,D,E,F,A. Empty slots
            // shift the same way.
            Level103Ball tempBall = aroundCells[0].ball;
            for (int i = 1; i < aroundCells.Length; i++)
            {
                aroundCells[i - 1].ball = aroundCells[i].ball;
                if (aroundCells[i-1].ball != null)
                {
                    // Reparenting to the new cell and zeroing the local position snaps the ball
                    // onto it.
                    aroundCells[i - 1].ball.transform.SetParent(aroundCells[i - 1].transform);
                    aroundCells[i - 1].ball.transform.localPosition = Vector3.zero;
                }
            }
            aroundCells[aroundCells.Length - 1].ball = tempBall;
            if (tempBall != null)
            {
                aroundCells[aroundCells.Length - 1].ball.transform.SetParent(aroundCells[aroundCells.Length - 1].transform);
                aroundCells[aroundCells.Length - 1].ball.transform.localPosition = Vector3.zero;
            }
        }
        else
        {
            float time = 0.3f;
            minigame.Lock();
            // The ball references are swapped right away below, so Valid already sees the new
            // layout. The check waits for the punch so that a solve is announced after the
            // 0.3-second moves.
            ball.transform.DOPunchScale(Vector3.one/2f, time, 10, 1f).OnComplete(() =>
            {
                minigame.CheckPuzzle();
                minigame.Unlock();
            });
            Level103Ball tempBall = aroundCells[0].ball;
            for (int i = 1; i < aroundCells.Length; i++)
            {
                aroundCells[i - 1].ball = aroundCells[i].ball;
                if (aroundCells[i - 1].ball != null)
                {
                    aroundCells[i - 1].ball.transform.SetParent(aroundCells[i - 1].transform);
                    // SetParent keeps the ball's world position, so its local position becomes an
                    // offset from the new cell, and this tween glides it from there onto the cell.
                    aroundCells[i - 1].ball.transform.DOLocalMove(Vector3.zero, time);
                }
            }
            aroundCells[aroundCells.Length - 1].ball = tempBall;
            if (tempBall != null)
            {
                aroundCells[aroundCells.Length - 1].ball.transform.SetParent(aroundCells[aroundCells.Length - 1].transform);
                aroundCells[aroundCells.Length - 1].ball.transform.DOLocalMove(Vector3.zero, time);
            }
            AudioManager.Instance.PlaySound(rotateSound);
        }
    }

    public bool Valid()
    {
        // An empty cell is valid only when it requires None. A ball is valid only when its colour
        // equals requiredColor, so any ball on a None cell fails.
        if (ball == null)
        {
            if (requiredColor == Level103Ball.BallColor.None)
            {
                return true;
            }
            return false;
        }
        return ball.ballColor.Equals(requiredColor);
    }
    
    #endregion
}
