/*
 * Opens a small door once when it is clicked. It plays a creak and squashes the sprite's x scale
 * to 0.6 with an overshooting ease, then fades the sprite out and turns its renderer off. Start
 * caches the transform and renderer that the click uses.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;


public class Level099MiniDoor : MonoBehaviour, IPointerClickHandler
{
    #region PRIVATE FIELDS

    private Transform _transform;
    private SpriteRenderer _renderer;

    #endregion
    #region SERIALIZABLE PROPERTIES

    [SerializeField]
    private AudioClip _creakClip;

    #endregion
    #region MONOBEHAUIOUR METHODS

    private void Start()
    {
        _renderer = this.GetComponent<SpriteRenderer>();
        _transform = this.GetComponent<Transform>();
    }

    #endregion
    #region EVENT HANDLERS

    public void OnPointerClick(PointerEventData eventData)
    {
        // Unity sends no pointer events to a disabled component, so the door opens once.
        this.enabled = false;
        AudioManager.Instance.PlaySound(_creakClip);
        _transform.DOScaleX(0.6f, 1).SetEase(Ease.OutBack).OnComplete(() => {
            // The fade starts only after the scale tween completes, so the whole opening takes two
            // seconds.
            _renderer.DOFade(0f, 1).OnComplete(() => {
                _renderer.enabled = false;
            });
        });
    }

    #endregion
}
