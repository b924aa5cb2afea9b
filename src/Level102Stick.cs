/*
 * A stick that stacks balls of one colour, holding at most 12. A ball released inside its collider
 * with the right colour snaps onto the top of the stack. The stick is valid when the stack size
 * equals requiredBallsCount exactly. Clicking the stick pops the top ball back to the controller's
 * pool. When the puzzle is solved, Deactivate parents the balls to the stick and slides it
 * sideways by delta.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level102Stick : MonoBehaviour, IPointerClickHandler
{
    #region SERIALIZABLE PROPERTIES

    public Level102Ball.BallColor requiredColor;
    public int requiredBallsCount;
    public Level102Controller controller;
    public float delta;
    public AudioClip placeSound;
    public AudioClip popSound;

    #endregion
    #region PRIVATE FIELDS

    private Stack<Level102Ball> _balls;
    private BoxCollider2D _collider2d;

    #endregion
    #region MONOBEHAUIOUR METHODS

    private void Awake()
    {
        _balls = new Stack<Level102Ball>();
        _collider2d = GetComponent<BoxCollider2D>();
    }

    #endregion
    #region PUBLIC METHODS

    public bool Collect(Level102Ball ball)
    {
        if (ball != null 
            &&
            _collider2d.OverlapPoint(ball.BallTransform.position)
            &&
            ball.ColorType == requiredColor
            &&
            _balls.Count < 12
            &&
            this.enabled)
        {
            // Each ball sits 0.25 units above the one below and 0.01 nearer the camera, so higher
            // balls draw in front. For example, the fourth ball (count 3) goes to y + 0.75 and z
            // -0.73.
            ball.BallTransform.position = new Vector3(transform.position.x,
                transform.position.y + _balls.Count * 0.25f,
                -0.7f - _balls.Count * 0.01f);
            _balls.Push(ball);
            AudioManager.Instance.PlaySound(placeSound);
            return true;
        }
        return false;
    }

    public bool Valid()
    {
        // The check is exact equality, so too many balls fail just as too few do.
        return _balls.Count == requiredBallsCount;
    }

    public void Deactivate()
    {
        _collider2d.enabled = false;
        this.enabled = false;
        while (_balls.Count > 0)
        {
            // Parenting the balls makes them move with the stick's slide.
            _balls.Pop().transform.SetParent(transform);
        }
        transform.DOLocalMoveX(transform.localPosition.x + delta, 1f);
    }
    
    #endregion
    #region EVENT HANDLERS

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        if (_balls.Count > 0)
        {
            // Only the top ball comes off. PushBall hides it, returns it to the pool and rechecks
            // the puzzle.
            controller.PushBall(_balls.Pop());
            AudioManager.Instance.PlaySound(popSound);
        }
    }
    
    #endregion
}
