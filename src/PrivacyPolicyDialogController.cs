/*
 * Shows a sliding privacy dialog until the player agrees, keeping the agreement and a pending
 * "policy updated" flag in PlayerPrefs. One frame after Start, PrivacySync is asked to check, and
 * the updated flag is raised when it reports PrivacyUpdated. RequestUserAgreement reads both
 * flags. First-time users see the local policy tab, agreed users with the flag set see the update
 * notice, and everyone else goes straight to the callback. Agree stores consent, and Hide slides
 * the panel out and runs the stored callback.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class PrivacyPolicyDialogController : MonoBehaviour
{
    #region Parameters

    private RectTransform _transform;

    [SerializeField] private GameObject _tabLocalPolicy;
    [SerializeField] private GameObject _tabUpdatedNotification;
    [SerializeField] private PrivacySync _privacySync;

    /// <summary>
    /// Both keys hold 0 or 1, written and read through Convert.ToInt32 and Convert.ToBoolean on a
    /// bool.
    /// </summary>
    private readonly string PREFERENCES_KEY = "PrivacyPolicy.UserAgree";
    private readonly string PREFERENCES_UPDATED_KEY = "PrivacyPolicy.Updated";

    /// <summary>
    /// Starts as a no-op, so invoking it before any request sets it does nothing.
    /// </summary>
    private Action _callbackHandler = () => {};

    #endregion

    #region Public methods

    private void Awake()
    {
        _transform = transform as RectTransform;
        // Stays inactive until Show, which also slides it to y = 0.
        gameObject.SetActive(false);
    }

    private void Start()
    {
        StartCoroutine(CheckRomoteVersion());
    }

    public void RequestUserAgreement(Action callbackHandler)
    {
        _callbackHandler = callbackHandler;

        var UserHasAlreadyAgreed = Convert.ToBoolean(PlayerPrefs.GetInt(PREFERENCES_KEY, Convert.ToInt32(false)));

        if(UserHasAlreadyAgreed)
        {
            var PrivacyPolicyUpdated = Convert.ToBoolean(PlayerPrefs.GetInt(PREFERENCES_UPDATED_KEY, Convert.ToInt32(false)));

            if(PrivacyPolicyUpdated) 
            {
                // The flag is cleared before the notice is shown, so the notice appears once even
                // if Agree is never tapped.
                PlayerPrefs.SetInt(PREFERENCES_UPDATED_KEY, Convert.ToInt32(false));
                PlayerPrefs.Save();

                _tabLocalPolicy.SetActive(false);
                _tabUpdatedNotification.SetActive(true);
                Show();
            }
            else
            {
                _callbackHandler();
            }
        }
        else
        {
            _tabLocalPolicy.SetActive(true);
            _tabUpdatedNotification.SetActive(false);
            Show();
        }
    }

    public void Agree()
    {
        PlayerPrefs.SetInt(PREFERENCES_KEY, Convert.ToInt32(true));
        PlayerPrefs.Save();
        Hide();
    }

    #endregion

    #region Private methods

    private void Show()
    {
        GameManager.Instance.ShowBlackHover();
        gameObject.SetActive(true);

        _transform.DOLocalMoveY(0f, 0.5f).SetEase(Ease.OutBack);
    }

    private void Hide()
    {
        AudioManager.Instance.PlayTapSound();
        GameManager.Instance.HideBlackHover();

        _transform.DOLocalMoveY(800f, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });

        // The callback runs at once and does not wait for the 0.5 s slide-out to complete.
        _callbackHandler();
    }

    private IEnumerator CheckRomoteVersion()
    {
        yield return null;

        // The response only raises the flag, and the next RequestUserAgreement call reads it.
        _privacySync.OnResponse((PrivacySync.ResponseCode code) => {
            if(code == PrivacySync.ResponseCode.PrivacyUpdated)
            {
                PlayerPrefs.SetInt(PREFERENCES_UPDATED_KEY, Convert.ToInt32(true));
                PlayerPrefs.Save();
            }
        });
        _privacySync.Check();
    }

    #endregion
}
