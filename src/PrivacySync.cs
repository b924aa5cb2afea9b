/*
 * Checks whether a remote privacy policy is newer than the date stored in PlayerPrefs. Check first
 * raises the stored date to the built-in policy date if it is older. A coroutine then downloads
 * the page, extracts the date after "Last updated:" and compares the two by calendar day. A newer
 * date is stored and reported as PrivacyUpdated; other outcomes are reported as PrivacyNotChanged,
 * VersionNotFound or NetworkError.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Networking;

public class PrivacySync : MonoBehaviour
{
    public enum ResponseCode
    {
        NetworkError,
        VersionNotFound,
        PrivacyUpdated,
        PrivacyNotChanged
    }

    private readonly string PREFERENCES_KEY = "PrivacyPolicy.LocalVersionDate";

    private readonly DateTime INTEGRATED_PRIVACY_DATE = new DateTime(year: 2018, month: 5, day: 25);
    [SerializeField] private string URL = "https://privacy.example/";
    private readonly string VERSION_PATTERN = @"<p>Last updated: (.+)</p>";
    /// <summary>
    /// Starting with an empty lambda keeps the delegate non-null before any handler is added.
    /// OnResponse appends with +=, so every registered handler is called for each response.
    /// </summary>
    private Action<ResponseCode> _onResponseHandler = a => { };

    public void OnResponse(Action<ResponseCode> handler)
    {
        if (handler == null) { throw new Exception("Handler can't be null."); }

        _onResponseHandler += handler;
    }

    public void Check()
    {
        UpdateDefaults();
        StartCoroutine(LoadContent());
    }

    void UpdateDefaults()
    {
        // A missing key falls back to a fixed early date string, so the first run always stores
        // the built-in date.
        if (StringToDate(
                PlayerPrefs.GetString(PREFERENCES_KEY , "01.01.2000")
            ).Date < INTEGRATED_PRIVACY_DATE.Date
        ) {
            PlayerPrefs.SetString(PREFERENCES_KEY , DateToString(INTEGRATED_PRIVACY_DATE));
            PlayerPrefs.Save();
        }
    }

    IEnumerator LoadContent()
    {
        var request = UnityWebRequest.Get(URL);
        yield return request.SendWebRequest();

        if (request.isNetworkError || request.isHttpError) {
            _onResponseHandler(ResponseCode.NetworkError);
        } else if (request.responseCode == 200) {
            var content = request.downloadHandler.text;
            var match = Regex.Match(content , VERSION_PATTERN);

            if (match.Success && match.Groups.Count >= 1) {
                var dateString = match.Groups[1].ToString();
                var date = StringToDate(dateString);

                if (StringToDate(PlayerPrefs.GetString(PREFERENCES_KEY)).Date < date.Date) {
                    PlayerPrefs.SetString(PREFERENCES_KEY , dateString);
                    PlayerPrefs.Save();

                    _onResponseHandler(ResponseCode.PrivacyUpdated);
                } else {
                    _onResponseHandler(ResponseCode.PrivacyNotChanged);
                }
            } else {
                _onResponseHandler(ResponseCode.VersionNotFound);
            }
        } else {
            // A successful request whose status is not 200 is reported as a network error.
            _onResponseHandler(ResponseCode.NetworkError);
        }
    }

    /// <summary>
    /// Day and month are padded to two digits and the year to four, matching the dd.MM.yyyy pattern
    /// that StringToDate parses.
    /// </summary>
    string DateToString(DateTime date) { return string.Format("{0:D2}.{1:D2}.{2:D4}" , date.Day , date.Month , date.Year); }

    DateTime StringToDate(string date) { return DateTime.ParseExact(date , "dd.MM.yyyy" , null); }
}
