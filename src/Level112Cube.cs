/*
 * A sprite card that flips by squashing its x scale to 0.2, swapping the sprite and expanding
 * again; it counts as valid when its current side index is in validIndexes.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Level112Cube : MonoBehaviour
{
    int _sideIndex;
    SpriteRenderer _renderer;
    public Sprite[] sides;
    public List<int> validIndexes;

    public int initialIndex;

    void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
        _sideIndex = initialIndex;
        _renderer.sprite = sides[_sideIndex];
    }

    public void SwitchSide(int index, float delay = 0)
    {
        if (index < 0)
        {
            // Index -1 advances cyclically, e.g. with three sides index 2 goes to 0.
            _sideIndex = (int)Mathf.Repeat(_sideIndex + 1, sides.Length);
        }
        else
        {
            _sideIndex = index;
        }

        // Finishes any running flip first, so a quick second flip starts from full width and the
        // first flip's sprite swap is not lost.
        transform.DOComplete();
        transform.DOScaleX(0.2f, 0.25f).OnComplete(() =>
        {
            _renderer.sprite = sides[_sideIndex];
            transform.DOScaleX(1f, 0.25f);
        }).SetDelay(delay);
    }

    public void ResetSide()
    {
        // A random delay of up to 0.8 seconds staggers the reset across cubes.
        SwitchSide(initialIndex, Random.Range(0f, 0.8f));
    }

    public bool Valid()
    {
        return validIndexes.Contains(_sideIndex);
    }

    public bool IsAnimating()
    {
        return DOTween.IsTweening(transform);
    }
}
