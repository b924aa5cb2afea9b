/*
 * A clickable tile that passes its clicks to the minigame and shows its lit state by fading its
 * sprite. Activated is simply whether that sprite renderer is enabled.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level122Cell : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    private Level122Cell _link;

    [SerializeField]
    private Level122Minigame _minigame;

    private SpriteRenderer _renderer;

    public bool Activated
    {
        get
        {
            return _renderer.enabled;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        _renderer = GetComponent<SpriteRenderer>();
    }

    public void ToggleOn(Action callback)
    {
        _renderer.enabled = true;
        _renderer.DOFade(1, 0.3f).OnComplete(delegate
        {
            callback.Invoke();
        });
    }

    public void ToggleOff()
    {
        // The renderer stays enabled until the 0.3 s fade ends, so Activated reads true during the
        // fade-out.
        _renderer.DOFade(0, 0.3f).OnComplete(delegate
        {
            _renderer.enabled = false;
        });
    }

    public bool LinkedWith(Level122Cell cell)
    {
        // Each cell has exactly one successor; _link must be assigned, since Equals is called on
        // it.
        return _link.Equals(cell);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        _minigame.ActivateCell(this);
    }
}
