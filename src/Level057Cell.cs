/*
 * One square of a 5×5 board where X and O marks are placed. A tap on an empty square marks it X
 * and plays a sound. Every mark change swaps the sprite, fades it in and, unless told otherwise,
 * asks the shared controller to check for a line. The opponent's O is placed through the same
 * ChangeType path.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level057Cell : MonoBehaviour, IPointerClickHandler
{
    public Level057Controller.CellType type;
    public Level057Controller controller;
    private SpriteRenderer spriteRenderer;
    public AudioClip sound;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Always runs the line check; the controller's Reset uses the two-argument form with false to
    /// clear squares without checks.
    /// </summary>
    public void ChangeType(Level057Controller.CellType targetType)
    {
        ChangeType(targetType, true);
    }

    public void ChangeType(Level057Controller.CellType targetType, bool check)
    {
        type = targetType;

        switch (type)
        {
            case Level057Controller.CellType.NONE:
                spriteRenderer.sprite = null;
                break;
            case Level057Controller.CellType.X:
                spriteRenderer.sprite = controller.typeXSprite;
                break;
            case Level057Controller.CellType.O:
                spriteRenderer.sprite = controller.typeOSprite;
                break;
        }
        // Alpha is forced to 0 before the 0.4 s fade, so every change replays the fade-in,
        // including clearing to NONE.
        spriteRenderer.color = new Color(1f, 1f, 1f, 0f);
        spriteRenderer.DOFade(1f, 0.4f);

        if (check)
        {
            controller.CheckCombination(this);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Occupied squares ignore taps, so a square is marked by the player at most once per
        // round.
        if (type == Level057Controller.CellType.NONE)
        {
            ChangeType(Level057Controller.CellType.X);
            AudioManager.Instance.PlaySound(sound);
        }
    }
}
