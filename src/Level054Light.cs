/*
 * A light that can be on or off. The handle toggles it and compares its state with the state it
 * must have; the sprite fades in or out over 0.5 s.
 */
using UnityEngine;
using DG.Tweening;

public class Level054Light : MonoBehaviour {

    public Level054Handle handle;
    public SpriteRenderer spriteRenderer;
    public bool activated;
    public bool requiredState;

    private void Start() {

        // Replaces any value set in the Inspector with this object's own renderer.
        spriteRenderer = GetComponent<SpriteRenderer>();

    }

    public bool Valid() {

        return activated == requiredState;

    }

    public void ToggleState() {

        activated = !activated;

        if (activated) {

            spriteRenderer.DOFade(1f, 0.5f);

        } else {

            spriteRenderer.DOFade(0f, 0.5f);

        }

    }

}
