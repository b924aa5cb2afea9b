/*
 * On the first click, opens the hole by crossfading its closed sprite into the open one.
 * Subscribers are notified only after the closed sprite has fully faded.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level121Hole : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    private SpriteRenderer _holeClosedRenderer;

    [SerializeField]
    private SpriteRenderer _holeOpenedRenderer;

    private Collider2D _collider;

    [SerializeField]
    private AudioClip _creakClip;

    private Action _onHoleOpenedHandler = delegate { };

    // Start is called before the first frame update
    void Start()
    {
        _collider = GetComponent<Collider2D>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Turning the collider off at once stops further clicks, so the handlers fire a single
        // time.
        _collider.enabled = false;
        _holeClosedRenderer.DOFade(0, 0.5f).OnComplete(delegate
        {
            _holeClosedRenderer.enabled = false;
            _onHoleOpenedHandler();
        });
        _holeOpenedRenderer.enabled = true;
        _holeOpenedRenderer.DOFade(1, 0.5f);
        AudioManager.Instance.PlaySound(_creakClip);
    }

    public void OnHoleOpened(Action handler)
    {
        _onHoleOpenedHandler += handler;
    }
}
