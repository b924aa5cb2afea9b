/*
 * Drives a rating prompt with three tabs: stars, thanks and email feedback. Every time it is
 * enabled it resets to the stars tab. Ratings under four stars lead to the email tab, and other
 * ratings lead to thanks. Store rating and email both write 999 to RateOnLevel, and Later moves it
 * forward.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Контроллер уведомления о Рейтинге"
/// </summary>
public class RateDialogController : MonoBehaviour
{
    #region Parameters

    [SerializeField] private GameObject _tabRate;
    /// <summary>
    /// Благодарственный обект
    /// </summary>
    [SerializeField] private GameObject _tabThanks;
    [SerializeField] private GameObject _tabEmail;

    private readonly string MARKET_LINK = "http://play.google.com/store/apps/details?id=com.example.doors_challenge";
    private readonly string IOS_MARKET_LINK = "itms-apps://itunes.apple.com/app/idYOUR_APP_ID";
    /// <summary>
    /// Added to RateOnLevel on each Later, and also used as its default when the key is unset.
    /// </summary>
    public static readonly int NOTIFICATION_FREQUENCY = 15;

    #endregion

    #region Public methods

    private void OnEnable()
    {
        _tabRate.SetActive(true);
        _tabEmail.SetActive(false);
        _tabThanks.SetActive(false);
    }

	public void Rate(int stars)
	{
        // Example: 3 stars shows the email tab, while 4 or 5 stars show the thanks tab.
        if (stars < 4)
        {
            _tabRate.SetActive(false);
            _tabEmail.SetActive(true);
        } else
        {
            _tabRate.SetActive(false);
            _tabThanks.SetActive(true);
        }
	}

    public void RateOnMarket()
	{
        GameManager.Instance.HideRateDialog();

        Application.OpenURL(MARKET_LINK);

        // Email writes the same fixed 999, instead of the increment that Later uses.
        PlayerPrefs.SetInt("RateOnLevel", 999);
        PlayerPrefs.Save();
    }

    public void Email()
    {
        GameManager.Instance.HideRateDialog();

        string email = "support@games.example";
        string subject = "Bug Report: 100 Doors Challenge";

        // The subject is escaped for the mailto URL, so its spaces and colon reach the mail client.
        string url = string.Format("mailto:{0}?subject={1}", email, System.Uri.EscapeDataString(subject));

        Application.OpenURL(url);

        PlayerPrefs.SetInt("RateOnLevel", 999);
        PlayerPrefs.Save();
    }

    public void Later()
	{
        GameManager.Instance.HideRateDialog();

        // Example: an unset key reads as 15, so the first Later stores 30 and the next one stores
        // 45.
        PlayerPrefs.SetInt("RateOnLevel", PlayerPrefs.GetInt("RateOnLevel", NOTIFICATION_FREQUENCY) + NOTIFICATION_FREQUENCY);
        PlayerPrefs.Save();
    }

    #endregion
}
