/*
 * A note that slides along local X between hiddenPosition and visiblePosition on each click,
 * toggling between shown and hidden. _locked blocks clicks while a slide runs. _visible flips only
 * in the completion callback, so it always reflects where the note has come to rest. The starting
 * state is treated as hidden.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level107Tip : MonoBehaviour, IPointerClickHandler
{
    public float visiblePosition;
    public float hiddenPosition;
    private bool _visible;
    private bool _locked;
	public AudioClip showSound;
	
    public void OnPointerClick(PointerEventData eventData)
    {
        if (_locked) return;
        AudioManager.Instance.PlaySound(showSound);
        _locked = true;
        if (_visible)
        {
            transform.DOLocalMoveX(hiddenPosition, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
            {
                _locked = false;
                _visible = false;
            });
        }
        else
        {
            transform.DOLocalMoveX(visiblePosition, 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                _locked = false;
                _visible = true;
            });
        }
    }
}
