using Game.Behaviours;
using UnityEngine;

/// <summary>
/// A goal the ray can light: Activate swaps in the active sprite and sets the flag, and Deactivate
/// reverses both. The field clears every target before each trace.
/// </summary>
public class Level119Target : CacheBehaviour
{
    public Sprite active;
    public Sprite inactive;
    private bool _activated;

    public void Activate()
    {
        _spriteRenderer.sprite = active;
        _activated = true;
    }

    public void Deactivate()
    {
        _spriteRenderer.sprite = inactive;
        _activated = false;
    }

    public bool Activated()
    {
        return _activated;
    }
}
