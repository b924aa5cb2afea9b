/*
 * Plays a projector slideshow when the switcher is tapped after a part has been placed on the
 * stand. The screen blacks out, four signs fade in and out one after another, and then the black
 * mask fades away. A lock flag stops the sequence from restarting while it runs, but every tap
 * still plays the tap sound.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level096Switcher : MonoBehaviour, IPointerClickHandler
{
    #region SERIALIZABLE PROPERTIES

    public SpriteRenderer blackMaskRenderer;
    public SpriteRenderer sign2Renderer;
    public SpriteRenderer sign3Renderer;
    public SpriteRenderer sign5Renderer;
    public SpriteRenderer sign8Renderer;
    public Level096Stand stand;
    public AudioClip projectorSound;
    public AudioClip tapSound;

    #endregion
    #region PRIVATE FIELDS

    /// <summary>
    /// Set for the whole run of the sequence and cleared only in its OnComplete callback, so taps
    /// during playback only make the tap sound.
    /// </summary>
    private bool locked;

    #endregion
    #region EVENT HANDLERS

    public void OnPointerClick(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound(tapSound);
        if (stand.partPlaced && !locked)
        {
            AudioManager.Instance.PlaySound(projectorSound);
            locked = true;
            Sequence sequence = DOTween.Sequence();
            // Each Append waits for the tween before it, so the run lasts 10 × 0.5 = 5 seconds and
            // shows the signs in the order 3, 8, 2, 5.
            sequence.Append(blackMaskRenderer.DOFade(1f, 0.5f))
                .Append(sign3Renderer.DOFade(1f, 0.5f))
                .Append(sign3Renderer.DOFade(0f, 0.5f))
                .Append(sign8Renderer.DOFade(1f, 0.5f))
                .Append(sign8Renderer.DOFade(0f, 0.5f))
                .Append(sign2Renderer.DOFade(1f, 0.5f))
                .Append(sign2Renderer.DOFade(0f, 0.5f))
                .Append(sign5Renderer.DOFade(1f, 0.5f))
                .Append(sign5Renderer.DOFade(0f, 0.5f))
                .Append(blackMaskRenderer.DOFade(0f, 0.5f))
                .OnComplete(() =>
                {
                    locked = false;
                });
        }
    }

    #endregion
}
