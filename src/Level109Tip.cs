/*
 * One of a chain of notes. Clicking a note slides it to hiddenPosition with its collider off, then
 * slides in linkedTip, whose collider is turned back on when that note arrives.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level109Tip : MonoBehaviour, IPointerClickHandler
{
    private Collider2D _collider;
    public Level109Tip linkedTip;
    public float visiblePosition;
    public float hiddenPosition;
    public AudioClip paperSound;
	
    private void Awake()
    {
        _collider = GetComponent<Collider2D>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
		Hide();
    }

    public void Show()
    {
        transform.DOLocalMoveX(visiblePosition, 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            _collider.enabled = true;
        });
    }

    public void Hide()
    {
        AudioManager.Instance.PlaySound(paperSound);
        // The collider is disabled first so repeated clicks cannot restart the slide.
        _collider.enabled = false;
        transform.DOLocalMoveX(hiddenPosition, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
        {
			linkedTip.Show();
        });
    }
}
