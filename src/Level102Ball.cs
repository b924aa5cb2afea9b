/*
 * A pooled ball that can be shown as red or blue. Initialize must run before SetColor or
 * BallTransform are used, because it caches the transform and sprite renderer they rely on.
 * SetColor swaps the sprite and records the colour, and ColorType reports the recorded colour.
 */
using UnityEngine;

public class Level102Ball : MonoBehaviour
{
    #region INNER TYPES

    public enum BallColor
    {
        Blue,
        Red,
    }

    #endregion
    #region SERIALIZABLE PROPERTIES

    public Sprite spriteRed;
    public Sprite spriteBlue;

    #endregion
    #region PRIVATE FIELDS

    /// <summary>
    /// Holds Blue, the first enum value, until SetColor is called. This recorded value is what
    /// sticks check, not the sprite.
    /// </summary>
    private BallColor _ballColor;
    private SpriteRenderer _renderer2d;
    private Transform _transform;

    #endregion
    #region PROPERTIES

    public Transform BallTransform
    {
        get
        {
            return _transform;
        }
    }

    public BallColor ColorType
    {
        get
        {
            return _ballColor;
        }
    }

    #endregion
    #region PUBLIC METHODS

    public void Initialize()
    {
        _transform = transform;
        _renderer2d = GetComponent<SpriteRenderer>();
    }

    public void SetColor(BallColor color)
    {
        switch (color)
        {
            case BallColor.Blue:
                _renderer2d.sprite = spriteBlue;
                break;
            case BallColor.Red:
                _renderer2d.sprite = spriteRed;
                break;
        }
        _ballColor = color;
    }
    
    #endregion
}
