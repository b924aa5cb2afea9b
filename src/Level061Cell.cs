/*
 * One slot in a linked chain of puzzle slots, holding an empty, positive or negative value. The
 * value picks the sprite from the controller, and the state drives a looping scale pulse while the
 * slot is selected. Taps are forwarded to the controller, which moves values along the chain
 * through previousCell and nextCell. Valid reports whether the slot holds its target value.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

[RequireComponent(typeof(SpriteRenderer))]
public class Level061Cell : MonoBehaviour, IPointerClickHandler
{
    public Level061Controller controller;
    public Level061Controller.CellValue currentValue;
    public Level061Controller.CellValue requiredValue;
    public Level061Controller.CellState state;
    /// <summary>
    /// Neighbours in the chain, where null ends it; the controller follows nextCell from its first
    /// cell to check the whole chain.
    /// </summary>
    public Level061Cell previousCell;
    public Level061Cell nextCell;
    private SpriteRenderer spriteRenderer;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Applies the value set in the scene so the sprite matches it from the start.
        ChangeValue(currentValue);
    }

    public void ChangeValue(Level061Controller.CellValue targetValue)
    {
        currentValue = targetValue;

        switch(currentValue)
        {
            case Level061Controller.CellValue.NONE:
                spriteRenderer.sprite = null;
                break;
            case Level061Controller.CellValue.NEGATIVE:
                spriteRenderer.sprite = controller.negativeSprite;
                break;
            case Level061Controller.CellValue.POSITIVE:
                spriteRenderer.sprite = controller.positiveSprite;
                break;
        }
    }

    public void ChangeState(Level061Controller.CellState targetState)
    {
        state = targetState;

        switch (state)
        {
            case Level061Controller.CellState.NORMAL:
                // Stops the pulse without completing it, then restores scale 1.
                transform.DOKill(false);
                transform.localScale = Vector3.one;
                break;
            case Level061Controller.CellState.ACTIVE:
                // Shrinks toward 0.6 over 0.6 s and repeats with DOTween's default restart loop,
                // so the slot snaps back to full size each cycle.
                transform.DOScale(0.6f, 0.6f)
                         .SetLoops(-1);
                break;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        controller.TapOnCell(this);
    }

    public bool Valid()
    {
        return currentValue.Equals(requiredValue);
    }
}
