/*
 * A grid slot that holds at most one mirror. SetMirror records a mirror and reparents it under
 * this cell, Free clears it, and Near is true for points within 0.405 of the cell's centre.
 */
using UnityEngine;
using Game.Behaviours;

public class Level119Cell : CacheBehaviour
{
    [SerializeField]
    private Level119Mirror _mirror;

    private const float _cellHalfSide = 0.405f;

    public void SetMirror(Level119Mirror mirror)
    {
        _mirror = mirror;
        _mirror.SetParent(_transform);
    }

    public bool Near(Vector2 position)
    {
        return Vector2.Distance(_transform.position, position) <= _cellHalfSide;
    }

    public void Free()
    {
        _mirror = null;
    }

    public bool IsFree()
    {
        return _mirror == null;
    }
}
