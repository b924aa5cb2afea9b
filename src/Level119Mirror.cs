/*
 * A draggable mirror. On release it looks for a cell near its position and moves there if that
 * cell is free and not its current one; otherwise it keeps its current cell. Either way it tweens
 * to local (0, 0, -1) under its cell over 0.1 s and then has the field retrace the ray.
 */
using DG.Tweening;
using Game.Levels.Level120;
using UnityEngine;

public class Level119Mirror : Level120Drag
{
    [SerializeField]
    private Level119Cell _parentCell;

    [SerializeField]
    private Level119Field _field;

    public AudioClip _tapSound;

    public override void OnPointerDownEvent()
    {
        AudioManager.Instance.PlaySound(_tapSound);
    }

    public override void OnPointerUpEvent()
    {
        AudioManager.Instance.PlaySound(_tapSound);

        var cell = _field.GetNearestCell(_transform.position);
        if (cell != null && !cell.Equals(_parentCell) && cell.IsFree())
        {
            // Frees the old cell before SetMirror claims the new cell and reparents the mirror
            // under it.
            _parentCell.Free();
            _parentCell = cell;
            _parentCell.SetMirror(this);
        }
        // Retracing happens only after the mirror has settled, so the raycasts see its final
        // position.
        _transform.DOLocalMove(Vector3.back, 0.1f).OnComplete(() => _field.UpdatePoints());
    }

    public void SetParent(Transform transform)
    {
        _transform.SetParent(transform);
    }
}
