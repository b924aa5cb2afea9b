/*
 * Sets a line sprite's drawn length through the renderer's height, clamped from 0.03 to 2 units,
 * keeping its width.
 */
using UnityEngine;

public class Level114Line : MonoBehaviour
{
    private SpriteRenderer _spriteComponent;

    private void Awake()
    {
        _spriteComponent = GetComponent<SpriteRenderer>();
    }

    public void SetLength(float length)
    {
        _spriteComponent.size = new Vector2(_spriteComponent.size.x, Mathf.Clamp(length, 0.03f, 2f));
    }
}
