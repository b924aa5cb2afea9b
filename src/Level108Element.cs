/*
 * A piece that moves between linked dots by swipe. OnPointerDown stores the press point in world
 * space. OnDrag waits until the pointer is at least 0.5 units from that point, turns the swipe
 * into one of four directions and tweens to the dot linked that way, setting currentDot and asking
 * the controller to check on arrival. _busy blocks further swipes until the move settles. A
 * trigger contact kills the move without running its callback, so the piece returns to the
 * unchanged currentDot.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level108Element : MonoBehaviour, IDragHandler, IPointerDownHandler
{
    public Level108Controller controller;
    public Level108Dot currentDot;
    public Level108Dot requiredDot;
    private Level108Dot _targetDot;
    private Vector2 _tapPosition;
    private Vector2 _currentEventPosition;

    private bool _busy;
    public AudioClip moveSound;
    public AudioClip errorSound;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        DOTween.Kill(transform);
        Vector3 position = currentDot.transform.position;
        // Keeps the piece's own depth so that only X and Y are tweened.
        position.z = transform.position.z;
        AudioManager.Instance.PlaySound(errorSound);
        transform.DOMove(position, 0.5f).OnComplete(() =>
        {
            _busy = false;
        });
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (_busy) return;
        _currentEventPosition = Camera.main.ScreenToWorldPoint(eventData.position);
        if (Vector2.Distance(_currentEventPosition, _tapPosition) >= 0.5f)
        {
            AudioManager.Instance.PlaySound(moveSound);
            _busy = true;
            Vector2 direction = _currentEventPosition - _tapPosition;
            // Adding 180 shifts atan2 into 0..360 and flips it. A swipe right gives atan2 0, so
            // the angle is 180, which falls in the Right band. A swipe up gives 90 + 180 = 270,
            // which is Top. A swipe down gives -90 + 180 = 90, which is Bottom.
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 180;
            Level108Dot.Direction moveDirection;
            if (angle >= 45 && angle < 135)
            {
                moveDirection = Level108Dot.Direction.Bottom;
            }
            else if (angle >= 135 && angle < 225)
            {
                moveDirection = Level108Dot.Direction.Right;
            }
            else if (angle >= 225 && angle < 315)
            {
                moveDirection = Level108Dot.Direction.Top;
            }
            else
            {
                moveDirection = Level108Dot.Direction.Left;
            }
            _targetDot = currentDot.GetLinkedDot(moveDirection);
            if (_targetDot != null)
            {
                Vector3 position = _targetDot.transform.position;
                position.z = transform.position.z;
                transform.DOMove(position, 0.5f).OnComplete(() =>
                {
                    currentDot = _targetDot;
                    controller.Check();
                    _busy = false;
                });
            }
            else
            {
                _busy = false;
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _tapPosition = Camera.main.ScreenToWorldPoint(eventData.position);
    }

    public bool Valid()
    {
        return currentDot.Equals(requiredDot);
    }

    public void TurnOff()
    {
        GetComponent<Collider2D>().enabled = false;
    }
}
