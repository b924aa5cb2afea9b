/*
 * Represents one coloured light that can fly to the ball and back. Start remembers the light's
 * starting position. Activate tweens the light to the ball and marks it active at once, while
 * Reset tweens it home and clears the flag only when that move finishes.
 */
using DG.Tweening;
using UnityEngine;

public class Level101Light : MonoBehaviour
{
    #region INNER TYPES

    public enum Type
    {
        Red,
        Blue,
        Green,
        Orange,
    }
    
    #endregion
    #region SERIALIZABLE PROPERTIES

    public Type type;
    public Transform ballTransform;

    #endregion
    #region PRIVATE FIELDS

    private Transform _transform;
    private Vector3 _fieldPosition;
    private bool _activated;
    
    #endregion
    #region MONOBEHAUIOUR METHODS

    private void Start()
    {
        _transform = transform;
        _fieldPosition = _transform.position;
    }

    #endregion
    #region PUBLIC METHODS

    public float Distance(Vector2 position)
    {
        // Measures distance in the XY plane from the light's current position, which keeps
        // changing while a tween runs.
        return Vector2.Distance(_transform.position, position);
    }

    public void Activate()
    {
        _transform.DOMove(ballTransform.position, 0.5f);
        _activated = true;
    }

    public void Reset()
    {
        _transform.DOMove(_fieldPosition, 0.5f).OnComplete(() =>
        {
            // Because the flag clears only at the end of the half-second return, a light on its
            // way back cannot be picked again until it has arrived.
            _activated = false;
        });
    }

    public bool Activated()
    {
        return _activated;
    }
    
    #endregion
}
