/*
 * A source box that hands out balls of its own colour. On press it takes a ball from the
 * controller's pool, colours it and places it under the finger. Dragging carries the ball along,
 * and on release the controller either places it on a stick or returns it to the pool. If the pool
 * is empty or the puzzle is solved, the press gets no ball and drags are ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level102Box: MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    #region SERIALIZABLE PROPERTIES

    public Level102Controller controller;
    public Level102Ball.BallColor ballsColor;
    public AudioClip pickSound;
    
    #endregion
    #region PRIVATE FIELDS
    
    private Level102Ball _ball;

    private Camera _camera;

    #endregion
    #region MONOBEHAUIOUR METHODS

    private void Awake()
    {
        _camera = Camera.main;
    }

    #endregion
    #region EVENT HANDLERS

    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        if (_ball != null)
        {
            UpdateBallPosition(_camera.ScreenToWorldPoint(eventData.position));
        }
    }

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        _ball = controller.GetBall();
        if (_ball != null)
        {
            _ball.SetColor(ballsColor);
            UpdateBallPosition(_camera.ScreenToWorldPoint(eventData.position));
            AudioManager.Instance.PlaySound(pickSound);
        }
    }

    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
        controller.CollectBall(_ball);
        // Clearing the reference ends this hold. When no ball was taken, the null passed above is
        // rejected by every stick and dropped by PushBall.
        _ball = null;
    }
    
    #endregion
    #region PRIVATE METHODS

    private void UpdateBallPosition(Vector3 position)
    {
        position.z = -1f;
        // The ball is shown one unit above the touch point, at z -1.
        _ball.BallTransform.position = position + Vector3.up;
    }
    
    #endregion
}
