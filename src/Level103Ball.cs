/*
 * Tags a ball with one of three colours or None, which cells compare against their required
 * colour.
 */
using UnityEngine;

public class Level103Ball : MonoBehaviour
{
    #region INNER TYPES

    public enum BallColor
    {
        Blue,
        Green,
        Red,
        None,
    }

    #endregion
    #region SERIALIZABLE PROPERTIES

    public BallColor ballColor;

    #endregion
}
