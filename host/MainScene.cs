/*
 * Assembles the game's main scene in code. Build resets the engine host and registers the sound
 * and PushEffect prefab that scripts load by path. It then hands Objects to EngineHost.LoadScene,
 * which creates the camera, managers, menu, inventory, overlays, dialogs, keypad and hint objects
 * and wires each into the game's components. Public fields are assigned directly, and private
 * fields are filled by name through Set. Dialogs start at y 800, off screen, and DialogAnimation
 * reports each one as shown once it slides to y 100.01 or below. Object names matter, since the
 * host's commands and the Dialogs list find objects by name.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the game's main scene in code, out of the game's own classes, as the Unity scene holds
/// them. Art and sound that the scripts do not ship are blank placeholders.
/// </summary>
public static class MainScene
{
    /// <summary>
    /// Level buttons are numbered 1 to LevelCount, while the prefab table has LevelCount + 1 slots,
    /// indexes 0 to LevelCount.
    /// </summary>
    public const int LevelCount = 125;
    public const string PrivacyPolicyUrl = "https://privacy.example/";
    /// <summary>
    /// Names every object that Objects builds with Dialog, eight in all. The host looks dialogs up
    /// by these names to decide what is on screen, so renaming a dialog object needs the same
    /// change here.
    /// </summary>
    public static readonly string[] Dialogs = { "PauseDialog", "HelpDialog", "LastLevelDialog", "RateDialog", "RewardedDialog", "SettingsDialog", "ConsentNotificationDialog", "PrivacyPolicyDialog" };

    /// <summary>
    /// Takes a zero-based slot index and names its resource one higher, padded to three digits: 0
    /// gives Levels/Level001, 124 gives Levels/Level125, and the extra slot 125 gives
    /// Levels/Level126.
    /// </summary>
    public static string LevelPath(int id) => string.Format("Levels/Level{0:D3}", id + 1);

    /// <param name="privacyUrl">where PrivacySync reads the policy; null keeps the game's own setting</param>
    public static void Build(string privacyUrl = null)
    {
        EngineHost.Clear();
        Resources.Register("Sounds/PickItem", new AudioClip("PickItem"));
        // The callback creates a single object carrying a ParticleSystem and PushEffect. The first
        // object Build returns is registered under PushEffect for scripts that load it by that
        // path.
        Resources.Register("PushEffect", EngineHost.Build(() =>
        {
            var effect = new GameObject("PushEffect");
            effect.AddComponent<ParticleSystem>();
            effect.AddComponent<PushEffect>();
        })[0]);
        // Objects runs as the scene's loader, with privacyUrl passed through to the PrivacySync
        // setup.
        EngineHost.LoadScene(() => Objects(privacyUrl));
    }

    static GameObject Obj(string name, Transform parent = null, float y = 0)
    {
        var go = new GameObject(name);
        // SetParent with false keeps local values rather than the world position, and the next
        // line sets the local position to (0, y, 0) either way.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(0, y, 0);
        return go;
    }

    static T Add<T>(string name, Transform parent, float y = 0) where T : Component => Obj(name, parent, y).AddComponent<T>();

    /// <summary>
    /// Writes an instance field by name, public or private, through reflection. GetField does not
    /// find private fields declared only on a base class, and gives null for any name the type
    /// lacks; SetValue on that null throws. Each name passed here must therefore match a field of
    /// the component exactly.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    static Text Label(string name, Transform parent, string key = null)
    {
        var text = Add<Text>(name, parent);
        if (key != null) text.gameObject.AddComponent<MultilangLabel>().translationKey = key;
        return text;
    }

    // A dialog waiting above the screen, with the Animator that the scene's dialogs carry.
    static GameObject Dialog(string name, Transform parent, bool rect = false)
    {
        var dialog = Obj(name, parent);
        if (rect) dialog.AddComponent<RectTransform>();
        // Starting at y 800 puts the dialog off screen. DialogAnimation counts it as shown only at
        // y 100.01 or lower, and the host treats y 800 or more as hidden.
        dialog.transform.localPosition = new Vector3(0, 800, 0);
        // Every dialog needs an Animator, because DialogAnimation's Update fetches it with
        // GetComponent on each frame and sets its state.
        dialog.AddComponent<Animator>();
        dialog.AddComponent<DialogAnimation>();
        return dialog;
    }

    static void Objects(string privacyUrl)
    {
        var camera = Add<Camera>("Main Camera", null);
        // The tag makes this the camera that Camera.main returns. The host's Pointer uses it for
        // screen points and reads the eventMask of the Physics2DRaycaster added below.
        camera.tag = "MainCamera";
        camera.orthographicSize = 4f;
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.gameObject.AddComponent<Physics2DRaycaster>();
        var stretch = camera.gameObject.AddComponent<StretchCamera>();
        // StretchCamera's hover fields are private, so they are filled through Set; all three
        // objects are children of the camera.
        Set(stretch, "_hoverLeft", Obj("HoverLeft", camera.transform));
        Set(stretch, "_hoverRight", Obj("HoverRight", camera.transform));
        Set(stretch, "_hoverTop", Obj("HoverTop", camera.transform));

        var managerObject = Obj("GameManager");
        var audioManager = managerObject.AddComponent<AudioManager>();
        audioManager.tapSound = new AudioClip("Tap");
        audioManager.achievementSound = new AudioClip("Achievement");
        var music = managerObject.AddComponent<AudioSource>();
        music.loop = true;
        var gm = managerObject.AddComponent<GameManager>();
        gm.audioManager = audioManager;
        // The chained assignment gives the AudioSource and GameManager.musicMenu the same clip, so
        // the looping source starts out holding the menu music.
        gm.musicMenu = music.clip = new AudioClip("MusicMenu", 120f);
        gm.musicGame = new AudioClip("MusicGame", 120f);
        gm.fanfareSound = new AudioClip("Fanfare");
        gm.langIconEN = new Sprite("LangEN");
        gm.langIconRU = new Sprite("LangRU");

        var levels = Obj("LevelsManager").AddComponent<LevelsManager>();
        // A level with no prefab has an empty path, as Unity serializes an unset string. One slot
        // past the last level stays empty, so its Elevator finds no further level.
        levels.levelsPrefabs = new string[LevelCount + 1];
        // Each slot keeps its path only when Resources.Load finds something there. Slot 0 checks
        // Levels/Level001, slot 124 checks Levels/Level125, and slot 125 checks Levels/Level126.
        for (int i = 0; i <= LevelCount; i++)
            levels.levelsPrefabs[i] = Resources.Load(LevelPath(i)) != null ? LevelPath(i) : "";
        // GameManager gets the LevelsManager's GameObject, not the component.
        gm.levelsManager = levels.gameObject;
        gm.sceneHolder = Obj("SceneHolder");
        var canvas = Obj("Canvas").transform;

        // Menu
        var menu = Add<MainMenuController>("Menu", canvas);
        gm.menu = menu.gameObject;
        menu.mainGroup = Add<CanvasGroup>("MainPanel", menu.transform);
        var main = menu.mainGroup.transform;
        gm.continueButtonText = Label("ContinueText", Add<Button>("ContinueButton", main).transform);
        gm.levelsButtonText = Label("LevelsText", Add<Button>("LevelsButton", main).transform);
        var quit = Add<Button>("ExitButton", main).transform;
        // _quitButton takes the ExitButton's Transform rather than the Button, and it is private,
        // so it goes through Set.
        Set(menu, "_quitButton", quit);
        gm.exitButtonText = Label("ExitText", quit);
        Obj("SettingsButton", main).AddComponent<Button>();
        Obj("AchievementsButton", main).AddComponent<Button>();
        gm.langIconImage = Add<Image>("LanguageButton", main);
        gm.adsGroupName = Label("AdsGroupName", main);
        Set(menu, "_adsImageTransform", Obj("AdsImage", main).AddComponent<RectTransform>());
        // Each pair is an object name and the bundle id given to that AdsIcon. The order of this
        // array fixes which ads entry gets which label below.
        var promos = new[] { ("PuzzleBoxAd", "com.example.puzzlebox"), ("Challenge2Ad", "com.example.challenge2"), ("ForgottenManorAd", "com.example.forgottenmanor"), ("MoreGamesAd", "com.example.games") };
        menu.ads = new GameObject[promos.Length];
        for (int i = 0; i < promos.Length; i++)
        {
            var icon = Add<AdsIcon>(promos[i].Item1, main);
            icon.bundleId = promos[i].Item2;
            icon.utmSource = "menu";
            menu.ads[i] = icon.gameObject;
            // Only the first promo icon starts active; the other three are created hidden.
            icon.gameObject.SetActive(i == 0);
        }
        // These indexes follow the promos order: 0 is PuzzleBoxAd, 1 Challenge2Ad, 2
        // ForgottenManorAd and 3 MoreGamesAd. Reordering promos moves the labels with it.
        gm.adsPuzzleBox = Label("PuzzleBoxText", menu.ads[0].transform);
        gm.adsChallenge2 = Label("Challenge2Text", menu.ads[1].transform);
        gm.adsForgottenManor = Label("ForgottenManorText", menu.ads[2].transform);
        gm.adsMoreGames = Label("MoreGamesText", menu.ads[3].transform);

        menu.levelsGroup = Add<CanvasGroup>("LevelsPanel", menu.transform);
        gm.levelsDialogTitleText = Label("LevelsTitle", menu.levelsGroup.transform, "Levels");
        // Button ids run from 1 to LevelCount, so this makes LevelButton001 to LevelButton125,
        // while levelsPrefabs slots are counted from 0.
        for (int i = 1; i <= LevelCount; i++)
        {
            var button = Add<LevelButton>(string.Format("LevelButton{0:D3}", i), menu.levelsGroup.transform);
            button.tag = "LevelButton";
            button.id = i;
            button.label = Label("Label", button.transform);
            button.bigLock = Obj("BigLock", button.transform);
            button.smallLock = Obj("SmallLock", button.transform);
        }
        // The panel is hidden only after its buttons exist, so the buttons start inactive in the
        // hierarchy along with it.
        menu.levelsGroup.gameObject.SetActive(false);

        menu.achievementsGroup = Add<CanvasGroup>("AchievementsPanel", menu.transform);
        Label("AchievementsTitle", menu.achievementsGroup.transform, "Achievements");
        var mask = new Material { name = "Mask" };
        var plain = new Material { name = "Default" };
        // Both achievements share one mask material and one default material.
        foreach (var name in new[] { "Amulet", "Crown" })
        {
            var a = Add<AchievementController>("Achievement" + name, menu.achievementsGroup.transform);
            a.achievementName = name;
            a.achIcon00 = Add<Image>("Part00", a.transform);
            a.achIcon01 = Add<Image>("Part01", a.transform);
            a.achIcon02 = Add<Image>("Part02", a.transform);
            a.achIcon03 = Add<Image>("Part03", a.transform);
            a.achDescription = Label("Description", a.transform);
            a.maskMaterial = mask;
            a.defaultMaterial = plain;
        }
        menu.achievementsGroup.gameObject.SetActive(false);
        // The menu controller and GameManager hold the same BackButton.
        menu.buttonBack = gm.buttonBack = Add<Button>("BackButton", menu.transform);

        // Inventory
        var inventory = Add<InventoryController>("Inventory", canvas);
        gm.inventory = inventory.gameObject;
        gm.inventoryController = inventory;
        inventory.levelName = Label("LevelName", inventory.transform);
        inventory.cells = new System.Collections.Generic.List<Cell>();
        for (int i = 0; i < 6; i++)
        {
            var cell = Add<Cell>("Cell" + i, inventory.transform);
            // The six cells sit in a row at y -3.5, one unit apart: i 0 gives x -2.5 and i 5 gives
            // x 2.5.
            cell.transform.localPosition = new Vector3(-2.5f + i, -3.5f, 0);
            cell.cleanupSound = new AudioClip("Cleanup");
            cell.gameObject.AddComponent<Toggle>().interactable = false;
            inventory.cells.Add(cell);
        }
        Obj("PauseButton", inventory.transform).AddComponent<Button>();
        Obj("HelpButton", inventory.transform).AddComponent<Button>();
        inventory.gameObject.SetActive(false);

        // Overlays and dialogs
        var between = Add<CanvasGroup>("BlackHoverBetweenLevels", canvas);
        // Both overlays start fully transparent with blocksRaycasts off. They neither show nor
        // stop taps from reaching what lies under them until their alpha and flag are changed.
        between.alpha = 0;
        between.blocksRaycasts = false;
        gm.blackHoverBetweenLevelsCanvasGroup = between;
        gm.loadingText = Label("LoadingText", between.transform);
        var hover = Add<CanvasGroup>("BlackHover", canvas);
        hover.alpha = 0;
        hover.blocksRaycasts = false;
        gm.blackHoverCanvasGroup = hover;

        gm.pauseDialog = Dialog("PauseDialog", canvas);
        var pause = gm.pauseDialog.transform;
        gm.pauseDialogTitleText = Label("Title", pause);
        gm.pauseDialogSoundsText = Label("SoundsText", pause);
        gm.pauseDialogMusicText = Label("MusicText", pause);
        gm.pauseDialogContinueText = Label("ContinueText", pause);
        gm.pauseDialogSkipText = Label("SkipText", pause);
        gm.pauseDialogRestartText = Label("RestartText", pause);
        gm.pauseDialogMenuText = Label("MenuText", pause);

        gm.helpDialog = Dialog("HelpDialog", canvas);
        var help = gm.helpDialog.transform;
        gm.helpDialogTitleText = Label("Title", help);
        gm.helpDialogHintText = Label("Hint", help);
        gm.helpDialogContinueText = Label("ContinueText", help);
        gm.helpDialogSkipText = Label("SkipText", help);
        gm.skipLevelButton = Obj("SkipButton", help);
        gm.adsPuzzleBoxHelp = Label("PuzzleBoxText", help);
        gm.adsChallenge2Help = Label("Challenge2Text", help);

        gm.lastLevelDialog = Dialog("LastLevelDialog", canvas);
        Label("Text", gm.lastLevelDialog.transform, "LastLevel.Text");
        gm.rewardedDialog = Dialog("RewardedDialog", canvas);
        Label("Text", gm.rewardedDialog.transform, "Help.Hint");
        gm.achivsNotificationIcon = Obj("AchievementsNotification", canvas);

        gm.rateUsDialog = Dialog("RateDialog", canvas);
        var rate = gm.rateUsDialog.AddComponent<RateDialogController>();
        Set(rate, "_tabRate", Label("RateTab", rate.transform, "Rate.Text").gameObject);
        Set(rate, "_tabThanks", Obj("ThanksTab", rate.transform));
        Set(rate, "_tabEmail", Obj("EmailTab", rate.transform));
        // The rate, consent and settings dialogs start inactive. The pause, help, last-level,
        // rewarded and privacy dialogs stay active, parked at y 800.
        gm.rateUsDialog.SetActive(false);

        // The consent dialog is built before the settings dialog because the settings controller
        // receives it through Set.
        var consent = Dialog("ConsentNotificationDialog", canvas, true).AddComponent<ConsentNotificationDialogController>();
        consent.gameObject.SetActive(false);

        var settingsObject = Dialog("SettingsDialog", canvas, true);
        var settings = settingsObject.AddComponent<SettingsDialogController>();
        Set(settings, "_consentNotificationDialogController", consent);
        Set(settings, "_privacyPolicyLink", PrivacyPolicyUrl);
        gm.settingsDialogSoundsText = Label("SoundsText", settings.transform);
        gm.settingsDialogMusicText = Label("MusicText", settings.transform);
        gm.settingsDialogLanguageText = Label("LanguageText", settings.transform, "Settings.Language");
        gm.settingsDialogPPText = Label("PrivacyText", settings.transform, "Settings.Privacy");
        gm.settingsDialogBackText = Label("BackText", settings.transform, "Settings.Back");
        // Two passes: true builds SoundToggle with soundControl true, and false builds MusicToggle
        // with soundControl false.
        foreach (var sound in new[] { true, false })
        {
            var toggle = Add<Toggle>(sound ? "SoundToggle" : "MusicToggle", settings.transform);
            var switcher = toggle.gameObject.AddComponent<Switcher>();
            switcher.soundControl = sound;
            switcher.stateOn = Obj("On", toggle.transform);
            switcher.stateOff = Obj("Off", toggle.transform);
            // A change of value calls that toggle's own Switcher.UpdateState. The variable
            // switcher is declared inside the loop, so each lambda keeps its own.
            toggle.onValueChanged.Add(_ => switcher.UpdateState());
        }
        settingsObject.SetActive(false);

        var privacyObject = Dialog("PrivacyPolicyDialog", canvas, true);
        var sync = privacyObject.AddComponent<PrivacySync>();
        // With no URL given, PrivacySync keeps whatever value its URL field already holds.
        if (privacyUrl != null) Set(sync, "URL", privacyUrl);
        var privacy = privacyObject.AddComponent<PrivacyPolicyDialogController>();
        Set(privacy, "_privacySync", sync);
        Set(privacy, "_tabLocalPolicy", Label("PolicyTab", privacy.transform, "Privacy.Text").gameObject);
        Set(privacy, "_tabUpdatedNotification", Label("UpdatedTab", privacy.transform, "Privacy.Updated").gameObject);
        Label("AgreeText", privacy.transform, "Privacy.Agree");
        // GameManager's link to the privacy dialog is private, hence Set.
        Set(gm, "_privacyPolicyDialogController", privacy);

        // The controller sits on the BlackHover overlay, not on BlackHoverBetweenLevels. Its
        // achievementDialog is the achievements CanvasGroup panel rather than a dialog built by
        // Dialog.
        var blackHover = hover.gameObject.AddComponent<BlackHoverController>();
        blackHover.pauseDialog = gm.pauseDialog;
        blackHover.helpDialog = gm.helpDialog;
        blackHover.achievementDialog = menu.achievementsGroup.gameObject;
        blackHover.rateDialog = gm.rateUsDialog;
        blackHover.lastLevelDialog = gm.lastLevelDialog;

        // Keypad
        var keyboard = Add<KeyboardController>("KeyboardWrapper", canvas);
        keyboard.gameObject.AddComponent<Animator>();
        keyboard.passwordText = Label("Password", keyboard.transform);
        keyboard.showSound = new AudioClip("KeyboardShow");
        keyboard.tapSound = new AudioClip("KeyboardTap");
        keyboard.errorSound = new AudioClip("KeyboardError");
        keyboard.successSound = new AudioClip("KeyboardSuccess");
        // Twelve keys, one per character of the string: Key0 to Key9, then Keyc and Keyx. Each
        // holds its character as a one-letter string and a link back to the keyboard.
        foreach (var c in "0123456789cx")
        {
            var key = Add<KeyboardButton>("Key" + c, keyboard.transform);
            key.character = c.ToString();
            key.controller = keyboard;
        }
        // _keyboardController is private in GameManager, so the keyboard is passed in through Set.
        Set(gm, "_keyboardController", keyboard);

        // Hints
        var master = Add<Master>("Master", canvas);
        master.helpLabel = Label("HelpLabel", master.transform);
        master.balloonImage = Add<Image>("Balloon", master.transform);
        master.viewImage = Add<Image>("View", master.transform);
        var hint = Add<Help>("Help", canvas);
        hint.pointer = Obj("Pointer", hint.transform).transform;
        hint.pointerAnimator = hint.pointer.gameObject.AddComponent<Animator>();

        Obj("Analytics").AddComponent<Analytics>();
        Obj("ScreenShotter").AddComponent<ScreenShotter>();
    }
}

/// <summary>
/// Stands in for the dialogs' animator controller: a dialog that has slid fully in is in the state
/// "PauseDialogShow", and the player is told when a dialog appears or goes.
/// </summary>
public class DialogAnimation : MonoBehaviour
{
    bool shown;

    /// <summary>
    /// The Animator state follows the position on every frame, but output is written only when
    /// shown changes. A dialog at y 800 gives now false, equal to the initial shown, so nothing
    /// prints. Once it reaches any y up to 100.01, the state becomes PauseDialogShow and "dialog
    /// shown" prints once.
    /// </summary>
    void Update()
    {
        bool now = transform.localPosition.y <= 100.01f;
        GetComponent<Animator>().state = now ? "PauseDialogShow" : "PauseDialogHide";
        if (now == shown) return;
        shown = now;
        EngineHost.Output((now ? "dialog shown: " : "dialog hidden: ") + name);
    }

    void OnDisable()
    {
        // A dialog disabled while shown reports itself hidden. shown is reset so that, if the
        // dialog is enabled again in place, the next Update reports it as shown again.
        if (shown) EngineHost.Output("dialog hidden: " + name);
        shown = false;
    }
}
