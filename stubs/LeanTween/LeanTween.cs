// A small working replacement of the LeanTween plug-in (not the real package): moves, scales,
// rotations and fades of GameObjects that really run over the engine's frames, driven by the
// DOTween replacement beside it.
using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Only seven ease types exist in this stub; the real LeanTweenType has many more, such as
/// easeOutQuad, easeInBack and easeInOutSine.
/// </summary>
public enum LeanTweenType { linear, easeInOutQuad, easeInExpo, easeOutExpo, easeInOutExpo, easeInOutCirc, easeOutElastic }

public class LTDescr
{
    internal readonly Tweener tween;
    internal LTDescr(Tweener tween) { this.tween = tween; tween.ease = Ease.Linear; }

    public LTDescr setDelay(float delay) { tween.SetDelay(delay); return this; }
    public LTDescr setOnComplete(Action onComplete) { tween.OnComplete(onComplete == null ? null : new TweenCallback(onComplete)); return this; }

    public LTDescr setEase(LeanTweenType type)
    {
        tween.ease = type switch
        {
            LeanTweenType.easeInOutQuad => Ease.InOutQuad,
            LeanTweenType.easeInExpo => Ease.InExpo,
            LeanTweenType.easeOutExpo => Ease.OutExpo,
            LeanTweenType.easeInOutExpo => Ease.InOutExpo,
            LeanTweenType.easeInOutCirc => Ease.InOutCirc,
            LeanTweenType.easeOutElastic => Ease.OutElastic,
            _ => Ease.Linear,
        };
        return this;
    }
}

/// <summary>
/// The real LeanTween also offers cancel, value, color and other calls that this stub lacks.
/// </summary>
public static class LeanTween
{
    static LTDescr To(GameObject go, float time, Func<Action<float>> setup) => new LTDescr(DOTween.Add(new Tweener(), go, time, setup));

    static LTDescr Vector(GameObject go, float time, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end) => To(go, time, () =>
    {
        var from = get();
        var to = end(from);
        return p => set(Vector3.LerpUnclamped(from, to, p));
    });

    public static LTDescr move(GameObject go, Vector3 to, float time) => Vector(go, time, () => go.transform.position, v => go.transform.position = v, _ => to);
    public static LTDescr moveLocal(GameObject go, Vector3 to, float time) => Vector(go, time, () => go.transform.localPosition, v => go.transform.localPosition = v, _ => to);
    public static LTDescr moveLocalX(GameObject go, float x, float time) => Vector(go, time, () => go.transform.localPosition, v => go.transform.localPosition = v, f => new Vector3(x, f.y, f.z));
    public static LTDescr moveLocalY(GameObject go, float y, float time) => Vector(go, time, () => go.transform.localPosition, v => go.transform.localPosition = v, f => new Vector3(f.x, y, f.z));
    public static LTDescr scale(GameObject go, Vector3 to, float time) => Vector(go, time, () => go.transform.localScale, v => go.transform.localScale = v, _ => to);

    // Rotations take the shortest way round to the angles given.
    public static LTDescr rotate(GameObject go, Vector3 to, float time) => Vector(go, time, () => go.transform.localEulerAngles, v => go.transform.localEulerAngles = v,
        f => new Vector3(f.x + Mathf.DeltaAngle(f.x, to.x), f.y + Mathf.DeltaAngle(f.y, to.y), f.z + Mathf.DeltaAngle(f.z, to.z)));
    public static LTDescr rotateZ(GameObject go, float z, float time) => rotate(go, new Vector3(go.transform.localEulerAngles.x, go.transform.localEulerAngles.y, z), time);

    // Fades the sprites of the object and of its children.
    public static LTDescr alpha(GameObject go, float to, float time) => To(go, time, () =>
    {
        var renderers = go.GetComponentsInChildren<SpriteRenderer>(true);
        var from = Array.ConvertAll(renderers, r => r.color.a);
        return p =>
        {
            for (int i = 0; i < renderers.Length; i++)
            {
                var c = renderers[i].color;
                renderers[i].color = new Color(c.r, c.g, c.b, from[i] + (to - from[i]) * p);
            }
        };
    });
}
