/*
 * Slides a settings panel in and out with DOTween and opens a configured privacy policy link. Each
 * action plays the tap sound, and showing or closing the panel also toggles the shared black
 * overlay.
 */
using UnityEngine;
using DG.Tweening;

public class SettingsDialogController : MonoBehaviour
{


    [SerializeField] private ConsentNotificationDialogController _consentNotificationDialogController;
    [SerializeField] private string _privacyPolicyLink;
    private RectTransform _transform;

    private void Awake()
    {
        _transform = transform as RectTransform;
    }

    public void Show()
    {
        AudioManager.Instance.PlayTapSound();
        GameManager.Instance.ShowBlackHover();
        gameObject.SetActive(true);

        _transform.DOLocalMoveY(0f, 0.5f).SetEase(Ease.OutBack);
    }

    public void Close()
    {
        AudioManager.Instance.PlayTapSound();
        GameManager.Instance.HideBlackHover();

        // Deactivation waits for the 0.5 s slide to y = 800 to end, so the panel stays visible
        // while it animates out.
        _transform.DOLocalMoveY(800f, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    public void OnPrivacyPolicy()
    {
        AudioManager.Instance.PlayTapSound();
        Application.OpenURL(_privacyPolicyLink);
    }
}
