/*
 * Steps the chain through the states Empty, Hook, Linked and Raised in response to clicks and
 * outside calls. Using the hook item in Empty fades the hook in and lifts the chain to y 5.5, and
 * the chain enters Hook only when both tweens end. In Hook, a click links the chains, but only
 * once the hole has reported itself open. The chain is raised to y 7.5 by RaiseChain, which is
 * called from outside.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level121Chain : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    private Entity _hookEntity;

    [SerializeField]
    private SpriteRenderer _hookRenderer, _chainFloorRenderer, _chainLinkedRenderer;

    [SerializeField]
    private Transform _keyTransform;

    [SerializeField]
    private Level121Hole _holeController;

    private Transform _transform;

    private Collider2D _collider;

    private State _state;

    private bool _holeOpened;

    [SerializeField]
    private AudioClip _chainClip, _chainShakeClip;

    /// <summary>
    /// Starts as an empty delegate so it can be invoked without a null check; handlers are only
    /// ever added to it.
    /// </summary>
    private Action _onChainsLinkedHandler = delegate { };

    public enum State
    {
        Empty,
        Hook,
        Linked,
        Raised,
        Lost
    }

    void Start()
    {
        _collider = GetComponent<Collider2D>();
        _transform = GetComponent<Transform>();
        // This is registered in Start, so the hole must not open before Start runs; otherwise the
        // flag stays false and the chain can never link.
        _holeController.OnHoleOpened(delegate
        {
            _holeOpened = true;
        });
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        switch (_state)
        {
            case State.Empty:
                {
                    Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();

                    if (cell != null && cell.GetEntity().Equals(_hookEntity))
                    {
                        cell.Clean();
                        _hookRenderer.enabled = true;
                        AudioManager.Instance.PlaySound(_chainClip);
                        _hookRenderer.DOFade(1, 0.5f).OnComplete(delegate
                        {
                            _transform.DOLocalMoveY(5.5f, 1).SetEase(Ease.OutBack).OnComplete(delegate
                            {
                                // The state changes only when the rise ends, so clicks made while
                                // the hook fades and the chain rises are still handled by the
                                // Empty branch.
                                _state = State.Hook;
                            });
                        });
                    }
                    break;
                }

            case State.Hook:
                {
                    if (_holeOpened)
                    {
                        // Linked is set at once, so a second click links nothing more. The
                        // listeners are told only after the floor chain fades out, so the wheel
                        // cannot turn earlier.
                        _state = State.Linked;
                        _keyTransform.gameObject.SetActive(true);
                        AudioManager.Instance.PlaySound(_chainShakeClip);
                        _chainFloorRenderer.DOFade(0, 0.5f).OnComplete(delegate
                        {
                            _chainFloorRenderer.enabled = false;
                            _onChainsLinkedHandler();
                        });
                        _chainLinkedRenderer.enabled = true;
                        _chainLinkedRenderer.DOFade(1, 0.5f);
                    }
                    break;
                }
        }
    }

    public void RaiseChain()
    {
        _state = State.Raised;
        AudioManager.Instance.PlaySound(_chainClip);
        _transform.DOLocalMoveY(7.5f, 1);
    }

    public void OnChainsLinked(Action handler)
    {
        _onChainsLinkedHandler += handler;
    }
}
