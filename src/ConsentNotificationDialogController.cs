/*
 * Slides a consent notice in and out over the dark backdrop. OnUpdateConsent deletes the stored
 * consent state, saves at once, and then closes the notice.
 */
using UnityEngine;
using DG.Tweening;

public class ConsentNotificationDialogController : MonoBehaviour
{	
	private RectTransform _transform;
	void Awake()
	{
		_transform = transform as RectTransform;
	}

	public void Show()
	{
		GameManager.Instance.ShowBlackHover();
		gameObject.SetActive(true);       
		_transform.DOLocalMoveY(0f, 0.5f, false).SetEase(Ease.OutBack);
	}

	public void Close()
	{
		AudioManager.Instance.PlayTapSound();
		GameManager.Instance.HideBlackHover();
		// Deactivation waits until the slide to y 800 completes, so the exit animation stays
		// visible.
		_transform.DOLocalMoveY(800f, 0.5f, false).SetEase(Ease.InBack).OnComplete(() => gameObject.SetActive(false));
	}

    public void OnUpdateConsent()
    {      
        PlayerPrefs.DeleteKey("AdsConsent.State");
        PlayerPrefs.Save();
        Close();
    }
}
