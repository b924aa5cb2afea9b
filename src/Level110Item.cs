/*
 * Caches the object's transform on Awake and exposes its world position with z dropped.
 */
using UnityEngine;

public class Level110Item : MonoBehaviour
{
    Transform _transform;

    public Vector2 Position
    {
        get
        {
            return _transform.position;
        }
    }

    void Awake()
    {
        _transform = transform;
    }
}
