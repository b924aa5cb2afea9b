/*
 * Checks a first and a second start that share one temp prefs file. The first start shows the
 * privacy dialog and holds the banner ad back until Agree. The second start skips the dialog and
 * shows the banner at once. The UI culture picks the start language, and a Ukrainian culture gives
 * the Russian labels.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartAsksForAgreementThenAdsStartAndASecondStartGoesToTheMenu()
    {
        var prefs = Path.GetTempFileName();
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        Play.Start(agreed: false, prefsFile: prefs);
        Play.Frames(1);
        Assert.Contains("dialog shown: PrivacyPolicyDialog", Play.Said);
        Assert.DoesNotContain("ad: banner shown", Play.Said);
        Assert.Equal("New game", Play.Find("ContinueText").GetComponent<UnityEngine.UI.Text>().text);

        Play.Find("PrivacyPolicyDialog").SendMessage("Agree");
        Play.Frames(1);
        Assert.Contains("ad: banner shown", Play.Said);
        Assert.False(Play.Find("PrivacyPolicyDialog").activeSelf);

        CultureInfo.CurrentUICulture = new CultureInfo("uk-UA");
        Play.Start(agreed: false, prefsFile: prefs);
        Play.Frames(1);
        Assert.DoesNotContain("dialog shown: PrivacyPolicyDialog", Play.Said);
        Assert.Contains("ad: banner shown", Play.Said);
        Assert.Equal("Новая игра", Play.Find("ContinueText").GetComponent<UnityEngine.UI.Text>().text);
        File.Delete(prefs);
    }
}
