/*
 * Drives the main menu, its dialogs and the screen setup through the Play helpers. Each test
 * begins with Play.Start, which clears Play.Said and builds the scene. It then advances the engine
 * with Play.Frames and checks widget state, saved PlayerPrefs keys and the lines the host appends
 * to Play.Said. Levels exist only as prefabs registered by Play.Prefab or Play.Level, so each test
 * controls which ids can load. Play.Said and PlayerPrefs are static state shared by every test, so
 * the tests rely on the assembly-wide setting that turns off parallel runs.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void ContinueLoadsTheHighestOpenLevelOrShowsTheLastLevelDialog()
    {
        // With no level state saved, the label reads "New game" and continuing has no level to
        // load, so the last-level dialog is shown instead.
        var gm = Play.Start();
        Assert.Equal("New game", Play.Text("ContinueText"));
        gm.ContinueGame();
        Play.Frames(1);
        Assert.Contains("dialog shown: LastLevelDialog", Play.Said);

        // Saving state 1 for levels 1 and 2 makes level 2 the highest open one, and changing the
        // language refreshes the label so it now reads "Continue".
        PlayerPrefs.SetInt("LEVEL001_STATE", 1);
        PlayerPrefs.SetInt("LEVEL002_STATE", 1);
        SmartLocalization.LanguageManager.Instance.ChangeLanguage("en-US");
        Assert.Equal("Continue", Play.Text("ContinueText"));
        // A prefab must be registered for id 2, or the loader would have nothing to instantiate.
        Play.Prefab(2, root => { });
        gm.ContinueGame();
        // After 0.3 s the black fade between levels is partly in; by 1.8 s in total level 2 is
        // current and game music has replaced menu music.
        Play.Frames(0.3f);
        Assert.True(Play.Find("BlackHoverBetweenLevels").GetComponent<CanvasGroup>().alpha > 0.3f);
        Play.Frames(1.5f);
        Assert.Equal(2, gm.GetCurrentLevel().id);
        Assert.Equal("MusicGame", gm.musicAudioSource.clip.name);
    }

    [Fact]
    public void LevelsListShowsEachLevelsStateAndLoadsOnlyOpenOnes()
    {
        var gm = Play.Start();
        // State 2 marks level 1 done and state 1 marks level 2 open; level 3 has no saved key and
        // stays closed.
        PlayerPrefs.SetInt("LEVEL001_STATE", 2);
        PlayerPrefs.SetInt("LEVEL002_STATE", 1);
        Play.Prefab(2, root => { });
        var menu = Play.Find("Menu");
        menu.SendMessage("ShowLevelsSubmenu");
        Play.Frames(1);
        Assert.False(Play.Find("MainPanel").activeSelf);
        Assert.True(gm.buttonBack.interactable);
        // Button numbers run one above level ids, as the final click on button 003 loading id 2
        // shows: 002 is level 1 (done, no lock), 003 is level 2 (small lock), 004 is level 3 (big
        // lock).
        var done = Play.Find("LevelButton002").transform;
        var open = Play.Find("LevelButton003").transform;
        var closed = Play.Find("LevelButton004").transform;
        Assert.False(done.Find("BigLock").gameObject.activeSelf || done.Find("SmallLock").gameObject.activeSelf);
        Assert.True(open.Find("SmallLock").gameObject.activeSelf);
        Assert.True(closed.Find("BigLock").gameObject.activeSelf);

        // Neither the closed nor the done button loads anything, so no level is current
        // afterwards.
        closed.SendMessage("OnClick");
        done.SendMessage("OnClick");
        Play.Frames(1);
        Assert.Null(gm.GetCurrentLevel());
        Assert.Contains("dialog shown: LastLevelDialog", Play.Said);
        open.SendMessage("OnClick");
        Play.Frames(1.5f);
        Assert.Equal(2, gm.GetCurrentLevel().id);

        // Going back to the main submenu swaps the two panels again.
        menu.SendMessage("ShowMainSubmenu");
        Play.Frames(1);
        Assert.True(Play.Find("MainPanel").activeSelf);
        Assert.False(Play.Find("LevelsPanel").activeSelf);
    }

    [Fact]
    public void AchievementsPanelShowsTheCollectedParts()
    {
        Play.Start();
        // The amulet has one collected part, with part 01 marked picked and part 00 left unpicked;
        // the crown's count is set to 4.
        PlayerPrefs.SetInt("Achievements.Amulet.PartsCollected", 1);
        PlayerPrefs.SetInt("Achievements.Amulet.01.Picked", 1);
        PlayerPrefs.SetInt("Achievements.Crown.PartsCollected", 4);
        Play.Find("Menu").SendMessage("ShowAchievementsSubmenu");
        Play.Frames(1);
        Assert.False(Play.Find("MainPanel").activeSelf);
        var amulet = Play.Find("AchievementAmulet").transform;
        // An unpicked part keeps the mask material and a picked one gets the default material.
        Assert.Equal("Mask", amulet.Find("Part00").GetComponent<Image>().material.name);
        Assert.Equal("Default", amulet.Find("Part01").GetComponent<Image>().material.name);
        Assert.StartsWith("Artefact: Amulet", amulet.Find("Description").GetComponent<Text>().text);
        // At a collected count of 4, the crown's description ends in "Collected!".
        Assert.EndsWith("Collected!", Play.Find("AchievementCrown").transform.Find("Description").GetComponent<Text>().text);
    }

    [Fact]
    public void SettingsSwitchSoundMusicAndLanguageAndOpenThePolicy()
    {
        var gm = Play.Start();
        var settings = Play.Find("SettingsDialog");
        settings.SendMessage("Show");
        Play.Frames(1);
        Assert.Contains("dialog shown: SettingsDialog", Play.Said);
        // One tap on each toggle turns sound off and mutes music, and both saved state keys then
        // hold 1.
        Play.Tap("SoundToggle");
        Play.Tap("MusicToggle");
        Assert.False(AudioManager.Instance.GetSoundEnabled());
        Assert.True(gm.musicAudioSource.mute);
        Assert.Equal(1, PlayerPrefs.GetInt("AUDIO_SOUND_STATE"));
        Assert.Equal(1, PlayerPrefs.GetInt("AUDIO_MUSIC_STATE"));

        // From English the language change goes to Russian: labels, the flag sprite and the saved
        // "lang" key all change together.
        gm.ChangeLanguage();
        Assert.Equal("Новая игра", Play.Text("ContinueText"));
        Assert.Equal("Язык", Play.Text("LanguageText"));
        Assert.Same(gm.langIconRU, gm.langIconImage.sprite);
        Assert.Equal("ru", PlayerPrefs.GetString("lang"));

        // Opening the policy leaves an open-url line in Play.Said instead of reaching a real URL.
        settings.SendMessage("OnPrivacyPolicy");
        Assert.Contains("open url: " + MainScene.PrivacyPolicyUrl, Play.Said);
        settings.SendMessage("Close");
        // Showing the consent dialog leaves settings inactive; updating consent closes the dialog
        // and deletes the consent key that was set just before.
        var consent = Play.Find("ConsentNotificationDialog");
        consent.SendMessage("Show");
        Play.Frames(1);
        Assert.False(settings.activeSelf);
        Assert.Contains("dialog shown: ConsentNotificationDialog", Play.Said);
        PlayerPrefs.SetInt("AdsConsent.State", 1);
        consent.SendMessage("OnUpdateConsent");
        Play.Frames(1);
        Assert.False(consent.activeSelf);
        Assert.False(PlayerPrefs.HasKey("AdsConsent.State"));
    }

    [Fact]
    public void PauseHelpAndRewardedDialogsRestartSkipAndLeaveTheLevel()
    {
        var gm = Play.Start();
        // Level 0 is kept so that its destruction on restart can be checked.
        var first = Play.Level(0, root => { });
        gm.ShowPauseDialog();
        Play.Frames(1);
        Assert.Contains("dialog shown: PauseDialog", Play.Said);
        // Within one second the pause overlay fades up to an alpha of 0.7.
        Assert.Equal(0.7f, gm.blackHoverCanvasGroup.alpha, 2);
        gm.HidePauseDialog();
        gm.ShowHelpDialog();
        Play.Frames(1);
        Assert.Contains("dialog hidden: PauseDialog", Play.Said);
        Assert.Contains("dialog shown: HelpDialog", Play.Said);
        gm.HideHelpDialog();
        gm.RestartLevel();
        Play.Frames(1.5f);
        // Unity's overloaded == reports the destroyed old instance as null, and a fresh level 0 is
        // current.
        Assert.True(first == null);
        Assert.Equal(0, gm.GetCurrentLevel().id);

        // A prefab for id 1 gives the skip a next level to load, and the rewarded video is made
        // ready so SkipLevel can play it.
        Play.Prefab(1, root => { });
        Appodeal.MakeReadyForTest(Appodeal.REWARDED_VIDEO);
        gm.ShowRewardedDialog();
        Play.Frames(1);
        Assert.Contains("dialog shown: RewardedDialog", Play.Said);
        gm.HideRewardedDialog();
        gm.SkipLevel();
        Play.Frames(1);
        Assert.Contains("ad: rewarded video shown", Play.Said);
        // Right after the ad no level is current; four seconds later level 1 is loaded and its
        // saved state is 1.
        Assert.Null(gm.GetCurrentLevel());
        Play.Frames(4);
        Assert.Equal(1, gm.GetCurrentLevel().id);
        Assert.Equal(1, Play.State(1));

        // With level 1 current and no prefab registered past it, the rewarded dialog's help label
        // carries the all-doors-opened message.
        gm.ShowRewardedDialog();
        Assert.Equal("You have opened every door. New levels are coming soon!", Play.Text("HelpLabel"));
        // Going to the main menu unloads the level, shows the menu, hides the inventory and
        // switches back to menu music.
        gm.ShowMainMenu();
        Play.Frames(1);
        Assert.Null(gm.GetCurrentLevel());
        Assert.True(gm.menu.activeSelf);
        Assert.False(gm.inventory.activeSelf);
        Assert.Equal("MusicMenu", gm.musicAudioSource.clip.name);
    }

    [Fact]
    public void LastLevelDialogSlidesInAndOut()
    {
        var gm = Play.Start();
        gm.ShowLastDialog();
        Play.Frames(1);
        // After one second the dialog has slid to y = 100 and the overlay blocks raycasts; hiding
        // it frees the overlay again.
        Assert.Equal(100f, gm.lastLevelDialog.transform.localPosition.y, 2);
        Assert.True(gm.blackHoverCanvasGroup.blocksRaycasts);
        gm.HideLastDialog();
        Play.Frames(1);
        Assert.Contains("dialog hidden: LastLevelDialog", Play.Said);
        Assert.False(gm.blackHoverCanvasGroup.blocksRaycasts);
    }

    [Fact]
    public void RateDialogOpensOnItsLevelAndRecordsTheAnswer()
    {
        Play.Start();
        // Loading level 15 opens the rate dialog without any call to show it.
        Play.Level(15, root => { });
        var rate = Play.Find("RateDialog");
        Assert.True(rate.activeSelf);
        // A rating of 2 switches to the email tab and a rating of 5 to the thanks tab.
        rate.SendMessage("Rate", 2);
        Assert.True(Play.Find("EmailTab").activeSelf);
        rate.SendMessage("Rate", 5);
        Assert.True(Play.Find("ThanksTab").activeSelf);
        // "Later" closes the dialog and saves 30 as RateOnLevel; rating on the market then
        // overwrites it with 999.
        rate.SendMessage("Later");
        Play.Frames(1);
        Assert.False(rate.activeSelf);
        Assert.Equal(30, PlayerPrefs.GetInt("RateOnLevel"));
        rate.SendMessage("RateOnMarket");
        Assert.Equal(999, PlayerPrefs.GetInt("RateOnLevel"));
        // The email link carries a URL-encoded subject line.
        rate.SendMessage("Email");
        Assert.Contains("open url: mailto:support@games.example?subject=Bug%20Report%3A%20100%20Doors%20Challenge", Play.Said);
    }

    [Fact]
    public void TappingTheOverlayClosesTheShownDialog()
    {
        var gm = Play.Start();
        // Tapping the black overlay dismisses the dialog that is up; for the rate dialog this also
        // saves 34 as RateOnLevel.
        gm.ShowRateDialog();
        Play.Frames(1);
        Play.Tap("BlackHover");
        Play.Frames(1);
        Assert.False(gm.rateUsDialog.activeSelf);
        Assert.Equal(34, PlayerPrefs.GetInt("RateOnLevel"));
        gm.ShowHelpDialog();
        Play.Frames(1);
        Play.Tap("BlackHover");
        Play.Frames(1);
        Assert.Contains("dialog hidden: HelpDialog", Play.Said);
    }

    [Fact]
    public void PolicyCheckSetsTheUpdatedNoticeForTheNextStartOnce()
    {
        // A loopback listener on a free port answers each connection with one fixed HTTP page: it
        // reads the request line, sends a short policy body and closes.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Task.Run(async () =>
        {
            // Runs until listener.Stop makes the pending accept throw, which ends the loop.
            while (true)
            {
                using var client = await listener.AcceptTcpClientAsync();
                var stream = client.GetStream();
                await new StreamReader(stream).ReadLineAsync();
                var body = "<p>Last updated: 01.06.2030</p>";
                await stream.WriteAsync(Encoding.ASCII.GetBytes($"HTTP/1.1 200 OK\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n{body}"));
            }
        });
        // A temp prefs file keeps saved values across Play.Start calls, which would otherwise wipe
        // them through DeleteAll.
        var prefs = Path.GetTempFileName();
        // The first start uses the default privacy URL, port 9 on loopback, so no page comes back:
        // the stored local date keeps its built-in value and no update is flagged.
        Play.Start(agreed: false, prefsFile: prefs);
        // Frames and real sleeps alternate so the background request gets wall-clock time to
        // finish.
        for (int i = 0; i < 10; i++) { Play.Frames(0.1f); System.Threading.Thread.Sleep(50); }
        Assert.Equal("25.05.2018", PlayerPrefs.GetString("PrivacyPolicy.LocalVersionDate"));
        Assert.Equal(0, PlayerPrefs.GetInt("PrivacyPolicy.Updated"));

        // Emptying the file resets every saved pref before the check is pointed at the local
        // listener.
        File.WriteAllText(prefs, "");
        Play.Start(agreed: false, prefsFile: prefs, privacyUrl: $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/");
        // Polls up to 100 times, about 2 s of sleep plus simulated frames, until the update flag
        // is set.
        for (int i = 0; i < 100 && PlayerPrefs.GetInt("PrivacyPolicy.Updated") == 0; i++) { Play.Frames(0.1f); System.Threading.Thread.Sleep(20); }
        Assert.Equal(1, PlayerPrefs.GetInt("PrivacyPolicy.Updated"));
        Play.Find("PrivacyPolicyDialog").SendMessage("Agree");

        // The next start shows the policy dialog on its updated tab; the start after that does not
        // show it, so the notice appears just once.
        Play.Start(agreed: false, prefsFile: prefs);
        Play.Frames(1);
        Assert.True(Play.Find("UpdatedTab").activeSelf);
        Assert.Contains("dialog shown: PrivacyPolicyDialog", Play.Said);
        Play.Start(agreed: false, prefsFile: prefs);
        Play.Frames(1);
        Assert.DoesNotContain("dialog shown: PrivacyPolicyDialog", Play.Said);
        listener.Stop();
        File.Delete(prefs);
    }

    [Fact]
    public void LinksQuitScreenshotAndCameraBars()
    {
        // On a 480×1000 portrait screen the top bar shows and m11 is 0.25 × (1 − (2.083 − 1.667)/2
        // + 0.12) = 0.25 × 0.912 ≈ 0.228.
        Screen.width = 480;
        Screen.height = 1000;
        var gm = Play.Start();
        Assert.True(Play.Find("HoverTop").activeSelf);
        Assert.False(Play.Find("HoverLeft").activeSelf);
        Assert.Equal(0.25f * (1 - (1000f / 480 - 800f / 480) / 2 + 0.12f), Camera.main.projectionMatrix.m11, 3);
        // A 1280×720 landscape screen switches to the side bar.
        Screen.width = 1280;
        Screen.height = 720;
        Play.Start();
        Assert.True(Play.Find("HoverLeft").activeSelf);
        Assert.False(Play.Find("HoverTop").activeSelf);

        // Each link is checked only through its open-url line in Play.Said.
        Play.Tap("PuzzleBoxAd");
        GameManager.Instance.OpenVK();
        GameManager.Instance.OpenFB();
        Assert.Contains("open url: market://details?id=com.example.puzzlebox&referrer=utm_source%3Dmenu", Play.Said);
        Assert.Contains("open url: https://vk.com/proteygames", Play.Said);
        Assert.Contains("open url: https://www.facebook.com/proteygames", Play.Said);
        // Holding Space for one 0.1 s step saves a screenshot under the Screenshots folder.
        Input.SetKey(KeyCode.Space, true);
        Play.Frames(0.1f);
        Input.SetKey(KeyCode.Space, false);
        Assert.Contains(Play.Said, s => s.StartsWith("screenshot: Screenshots/Screenshot"));
        // Quitting from the menu only sets the host's quit flag.
        Play.Find("Menu").SendMessage("Quit");
        Assert.True(EngineHost.QuitRequested);
    }
}
