/*
 * A toggle cell of the minigame that fades its sprite in or out on click and compares its lit
 * state with required. The starting _activated value is set in the inspector. Clicks go through
 * the minigame's shared lock: the lock is taken before the fade and released in the fade callback
 * only if the puzzle is not yet solved, so a solved puzzle stays locked.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level106Cell : MonoBehaviour, IPointerClickHandler
{
    private SpriteRenderer _renderer;
    private Collider2D _collider;
    [SerializeField]
    private bool _activated;
    public bool required;
    public Level106Minigame controller;
    public AudioClip cellSound;
	
    private void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
        _collider = GetComponent<Collider2D>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (controller.Locked()) return;
        controller.Lock();
        // Stops any fade still running on this renderer before starting the new one.
        DOTween.Kill(_renderer);
        AudioManager.Instance.PlaySound(cellSound);
        if (_activated)
        {
            _renderer.DOFade(0, 0.2f).SetEase(Ease.OutSine).OnComplete(() =>
            {
                _activated = false;
                if (!controller.Check())
                {
                    controller.Unlock();
                }
            });
        }
        else
        {
            _renderer.DOFade(1, 0.2f).SetEase(Ease.OutSine).OnComplete(() =>
            {
                _activated = true;
                if (!controller.Check())
                {
                    controller.Unlock();
                }
            });
        }
    }

    public bool Valid()
    {
        return _activated == required;
    }

    public void TurnOff()
    {
        _collider.enabled = false;
    }
}
