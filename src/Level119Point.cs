/*
 * Traces one ray segment up to 10 units from the point's position. It lights a target in its path,
 * turns and sizes the ray sprite, and reports whether a mirror was hit. On a hit it writes back
 * the reflected direction and a start position for the next segment.
 */
using Game.Behaviours;
using UnityEngine;

public class Level119Point : CacheBehaviour
{
    [SerializeField]
    private SpriteRenderer _rayRenderer;

    public bool Fire(ref Vector2 point, ref Vector2 direction)
    {
        // Targets are found by a separate raycast that stops at the mirror, so a target behind it
        // is not lit by this segment.
        var mirrorHit = Physics2D.Raycast(_transform.position, direction, 10f, LayerMask.GetMask("Mirrors"));
        var hit = Physics2D.Raycast(_transform.position, direction, mirrorHit.collider != null ? mirrorHit.distance : 10f, LayerMask.GetMask("Targets"));
        // Raycast returns only the nearest hit, so at most one target per segment is lit.
        if (hit.collider != null)
        {
            var target = hit.collider.gameObject.GetComponent<Level119Target>();
            target.Activate();
        }

        float directionAngle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        _rayRenderer.transform.localEulerAngles = new Vector3(0f, 0f, directionAngle);
        if (mirrorHit.collider != null)
        {
            // The sprite stretches only to the mirror hit; with no mirror it is drawn at the full
            // 10 units.
            _rayRenderer.size = new Vector2(Vector2.Distance(_transform.position, mirrorHit.point), 0.07f);
            direction = Vector2.Reflect(direction, mirrorHit.normal);
            // The start is pushed 0.02 off the mirror along its normal so the next cast does not
            // hit the same surface at distance zero.
            point = mirrorHit.point + mirrorHit.normal * 0.02f;
            return true;
        }
        _rayRenderer.size = new Vector2(10f, 0.07f);
        return false;
    }

    public void SetPosition(Vector2 pos)
    {
        // z is fixed at -4 whatever position is passed.
        _transform.position = new Vector3(pos.x, pos.y, -4f);
    }
}
