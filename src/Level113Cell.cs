/*
 * A rotatable tile in a connection puzzle: tapping an active tile turns it one step and asks its
 * preset to re-check, while inactive tiles only shake. Validity flows from the preset's root tile
 * through linkedCells, marking each tile at an accepted rotation and clearing the whole subtree
 * below any tile that is not.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

[ExecuteInEditMode]
public class Level113Cell : MonoBehaviour, IPointerDownHandler
{
    public float maxRotaions = 4;

    float angle;
    public int[] validRotations;

    public Sprite inactiveStateSprite;
    public Sprite activeStateSprite;

    public bool active;
    public int rotation;
    public List<Level113Cell> linkedCells;

    public Level113Preset preset;

    bool _activated;

    SpriteRenderer _spriteRendererComponent;

    void Awake()
    {
        // Degrees per step, e.g. 360 / 4 = 90; rotation is stored as a step count.
        angle = (360 / maxRotaions);
        _spriteRendererComponent = GetComponent<SpriteRenderer>();
        transform.localEulerAngles = new Vector3(0, 0, rotation * angle);

        ExtractIcon();
    }

    /// <summary>
    /// Moves child objects up to the cell's parent so they do not turn with the cell; with
    /// ExecuteInEditMode this also runs in the editor.
    /// </summary>
    void ExtractIcon()
    {
        for (var i = transform.childCount - 1; i >= 0; i--)
        {
            transform.GetChild(i).SetParent(transform.parent);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!preset.Locked)
        {
            transform.DOComplete();
            if (active)
            {
                // Locking the preset blocks taps on its other cells until Check runs after the
                // tween, which unlocks it only on a failed check.
                preset.Locked = true;
                AudioManager.Instance.PlaySound(preset.RotateSound);
                TurnOffLinkedCells();
                // Wraps the step count: with four rotations, 3 becomes 0.
                rotation = Mathf.RoundToInt(Mathf.Repeat(rotation + 1, maxRotaions));
                transform.DOLocalRotate(new Vector3(0, 0, rotation * angle), 0.3f).OnComplete(() =>
                {
                    preset.Check();
                });
            }
            else
            {
                transform.DOPunchRotation(new Vector3(0, 0, 10), 0.3f, 2);
            }
        }
    }

    public bool Activated()
    {
        return _activated;
    }

    public bool Valid()
    {
        for (var i = 0; i < validRotations.Length; i++)
        {
            if (validRotations[i] == rotation)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The recursion follows linkedCells, so the links must not form a cycle.
    /// </summary>
    public void CheckCell()
    {
        if (Valid())
        {
            _activated = true;
            foreach (var cell in linkedCells)
            {
                cell.CheckCell();
            }
        }
        else
        {
            TurnOffLinkedCells();
        }
    }

    /// <summary>
    /// Lights this cell, then starts each linked cell's chain 0.1 seconds apart.
    /// </summary>
    public IEnumerator TurnOnLinkedCells()
    {
        _spriteRendererComponent.sprite = activeStateSprite;
        yield return new WaitForSeconds(0.1f);
        foreach (var cell in linkedCells)
        {
            StartCoroutine(cell.TurnOnLinkedCells());
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void TurnOffLinkedCells()
    {
        _activated = false;
        if (inactiveStateSprite != null)
        {
            _spriteRendererComponent.sprite = inactiveStateSprite;
        }
        foreach (var cell in linkedCells)
        {
            cell.TurnOffLinkedCells();
        }
    }
}
