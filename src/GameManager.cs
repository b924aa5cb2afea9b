/*
 * Drives the game's top level. It loads and tears down levels under a fading black cover, switches
 * between the menu and in-level UI and music, stores level progress, audio and language choices in
 * PlayerPrefs, and shows Appodeal ads. A level change runs LoadLevel, then OnHideComplete once the
 * cover is opaque, then LoadingRoutine, which waits while _lockedByAds is set by a shown ad and
 * cleared by the ad listener callbacks, then CompleteLevelLoading, which places the level and
 * fades the cover out. Dialogs slide in and out by tweening their local Y while a second cover
 * dims the screen and blocks input. Level states live under keys built from LEVEL, a three-digit
 * index and _STATE.
 */
using DG.Tweening;
using Firebase.Analytics;
using SmartLocalization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class GameManager : MonoBehaviour, INonSkippableVideoAdListener, IInterstitialAdListener, IRewardedVideoAdListener
{

    /// <summary>
    /// Values stored under AUDIO_SOUND_STATE and AUDIO_MUSIC_STATE; UpdateAudio treats anything
    /// other than AUDIO_STATE_ON as off.
    /// </summary>
    public static int AUDIO_STATE_ON = 0;
    public static int AUDIO_STATE_OFF = 1;

    public InventoryController inventoryController;

    // holder for level gameObjects
    public GameObject sceneHolder;

    /// <summary>
    /// Set by the first Awake to run; a later instance leaves it unchanged.
    /// </summary>
    public static GameManager Instance { get; private set; }
    /// <summary>
    /// Controller of the level on screen; null between destroying the old level and placing the new
    /// one, and while in the menu.
    /// </summary>
    private LevelController currentLevel;
    /// <summary>
    /// Last object passed to CompleteLevelLoading; RestartLevel does nothing until it has been set.
    /// </summary>
    private GameObject currentLevelPrefab;

    // dialog gameobjects
    public GameObject pauseDialog;
    public GameObject helpDialog;
    public GameObject lastLevelDialog;
    public GameObject rateUsDialog;
    public GameObject achivsNotificationIcon;
    public GameObject levelsManager;
    public GameObject rewardedDialog;

    // hover canvas group
    public CanvasGroup blackHoverCanvasGroup;
    public CanvasGroup blackHoverBetweenLevelsCanvasGroup;

    // menu gameobject
    public GameObject menu;

    // inventory gameobject
    public GameObject inventory;

    // some buttons
    public Button buttonBack;

    // audio
    public AudioClip musicMenu;
    public AudioClip musicGame;
    public AudioClip fanfareSound;
    public AudioSource musicAudioSource;

    // refernce to AudioManager
    public AudioManager audioManager;

    // callback for DOTween3 complete callback
    private Action onShowMenuHideComplete;
    
    public Sprite langIconRU;
    public Sprite langIconEN;
    public Image langIconImage;
    public Text continueButtonText;
    public Text levelsButtonText;
    public Text exitButtonText;
    public Text levelsDialogTitleText;
    public Text pauseDialogTitleText;
    public Text pauseDialogSoundsText;
    public Text pauseDialogMusicText;
    public Text pauseDialogContinueText;
    public Text pauseDialogSkipText;
    public Text pauseDialogRestartText;
    public Text pauseDialogMenuText;
    public Text loadingText;

    public Text settingsDialogSoundsText;
    public Text settingsDialogMusicText;

    public Text helpDialogTitleText;
    public Text helpDialogHintText;
    public Text helpDialogContinueText;
    public Text helpDialogSkipText;
    public Text adsIncredible;
    public Text adsPuzzleBox;
    public Text adsPuzzleBoxHelp;
    public Text adsMoreGames;
    public Text adsChallenge2;
    public Text adsChallenge2Help;
    public Text adsForgottenManor;
    public Text adsGroupName;

    public GameObject skipLevelButton;

    [Header("Settings dialog text")]
    public Text settingsDialogLanguageText;
    public Text settingsDialogResetText;
    public Text settingsDialogPPText;
    public Text settingsDialogBackText;

    [Header("Extra dialogs")]
    [SerializeField]
    private PrivacyPolicyDialogController _privacyPolicyDialogController;

    [SerializeField]
    private KeyboardController _keyboardController;

    /// <summary>
    /// Created on first registration; every entry is refreshed at the end of OnChangeLanguage.
    /// </summary>
    private List<MultilangLabel> multilanguageLabels;

    /// <summary>
    /// Set by SkipLevel and consumed by the next OnHideComplete, which then offers a rewarded video
    /// instead of counting toward an interstitial.
    /// </summary>
    private bool isLevelSkipped;
    // used to determine if need show ads
    private int _adsCounter;

    void Awake()
    {
        if (Instance == null)
            Instance = this;

        Application.targetFrameRate = 30;
        QualitySettings.vSyncCount = 1;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Start()
    {
        isLevelSkipped = false;


        // открываем ПЕРВЫЙ уровень
        if (PlayerPrefs.GetInt("LEVEL000_STATE", LevelButton.STATE_CLOSED).Equals(LevelButton.STATE_CLOSED))
        {
            // The GetInt default is STATE_CLOSED, so when no state is saved yet the first level is
            // written as opened.
            PlayerPrefs.SetInt("LEVEL000_STATE", LevelButton.STATE_OPENED);
            PlayerPrefs.Save();
        }

        // init cached callbacks
        onShowMenuHideComplete = OnShowMenuHideComplete;

        // get audiosource
        musicAudioSource = gameObject.GetComponent<AudioSource>();

        // audio
        UpdateAudio();

        // Subscribing before ChangeLanguage lets the handler fill the labels for the start-up
        // language too; a saved lang value wins over the system-derived default.
        LanguageManager lm = LanguageManager.Instance;
         lm.OnChangeLanguage += OnChangeLanguage;
        lm.ChangeLanguage(PlayerPrefs.GetString("lang", GetDefaultLanguage()));

        _adsCounter = 0;

        // Ad setup runs only from the privacy dialog's callback, so no ad is initialized or shown
        // before that callback fires; listeners are registered before initialize so early ad
        // events reach this object.
        _privacyPolicyDialogController.RequestUserAgreement(() =>
        {
            var appKey = "YOUR_APPODEAL_APP_KEY";
            Appodeal.disableLocationPermissionCheck();
            Appodeal.disableWriteExternalStoragePermissionCheck();
            Appodeal.setNonSkippableVideoCallbacks(this);
            Appodeal.setInterstitialCallbacks(this);
            Appodeal.setRewardedVideoCallbacks(this);
            Appodeal.setTesting(false);

            // Boot issues
            Appodeal.disableNetwork("ogury"); // Wrong params
            Appodeal.disableNetwork("inmobi"); // Conf getting hangs
            Appodeal.disableNetwork("mmedia"); // ??might causing long inits

            Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.BANNER | Appodeal.REWARDED_VIDEO);
            Appodeal.show(Appodeal.BANNER_BOTTOM);
        });
    }

    /// <summary>
    /// Registering the same label twice is ignored, so it gets one OnLanguageChanged call per
    /// language change.
    /// </summary>
    public void RegisterMultilanguageLabel(MultilangLabel label)
    {
	    if (multilanguageLabels == null)
	    {
		    multilanguageLabels = new List<MultilangLabel>();
	    }
	    if (!multilanguageLabels.Contains(label))
	    {
		    multilanguageLabels.Add(label);
	    }
    }

    void OnChangeLanguage(LanguageManager languageManager)
	{
		// The menu's first button reads NewGame while the stored state of level index 2 (key
		// LEVEL002_STATE) equals STATE_CLOSED, otherwise Continue.
		if (PlayerPrefs.GetInt("LEVEL002_STATE").Equals(LevelButton.STATE_CLOSED))
		{
			continueButtonText.text = languageManager.GetTextValue("NewGame");
		}
		else
		{
			continueButtonText.text = languageManager.GetTextValue("Continue");
		}

		levelsButtonText.text = languageManager.GetTextValue("Levels");

        // Only this label, adsChallenge2 and adsChallenge2Help are null-checked; every other Text
        // field used here must be assigned.
        if (exitButtonText != null)
        {
            exitButtonText.text = languageManager.GetTextValue("Exit");
        }
        

		pauseDialogTitleText.text = languageManager.GetTextValue("Pause.Title");
		pauseDialogSoundsText.text = languageManager.GetTextValue("Pause.Sounds");
		pauseDialogMusicText.text = languageManager.GetTextValue("Pause.Music");

		settingsDialogSoundsText.text = languageManager.GetTextValue("Pause.Sounds");
		settingsDialogMusicText.text = languageManager.GetTextValue("Pause.Music");

		pauseDialogContinueText.text = languageManager.GetTextValue("Continue");
		pauseDialogSkipText.text = languageManager.GetTextValue("Pause.Skip");
		pauseDialogRestartText.text = languageManager.GetTextValue("Pause.Restart");
		pauseDialogMenuText.text = languageManager.GetTextValue("Pause.Menu");

		helpDialogTitleText.text = languageManager.GetTextValue("Help.Title");
		helpDialogHintText.text = languageManager.GetTextValue("Help.Hint");
		helpDialogContinueText.text = languageManager.GetTextValue("Continue");
		loadingText.text = languageManager.GetTextValue("Loading");
		helpDialogSkipText.text = languageManager.GetTextValue("Pause.Skip");
		adsPuzzleBox.text = languageManager.GetTextValue("Ads.PuzzleBox");
		
		 if (adsChallenge2 != null)
        {
			adsChallenge2.text = languageManager.GetTextValue("Ads.Challenge2");
		}
		
		adsPuzzleBoxHelp.text = languageManager.GetTextValue("Ads.PuzzleBox");

		 if (adsChallenge2Help != null)
        {
			adsChallenge2Help.text = languageManager.GetTextValue("Ads.Challenge2");
		}
        
        adsMoreGames.text = languageManager.GetTextValue("Ads.MoreGames");
        adsForgottenManor.text = languageManager.GetTextValue("Ads.ForgottenManor");
        adsGroupName.text = languageManager.GetTextValue("Ads.MenuGroupName");

	    if (multilanguageLabels != null) {
		    for (int i = 0; i < multilanguageLabels.Count; i++) {
			    multilanguageLabels[i].OnLanguageChanged();
		    }
	    }

        // Any loaded language other than en-US shows the RU icon.
        if (LanguageManager.Instance.LoadedLanguage == "en-US")
        {
            langIconImage.sprite = langIconEN;
        } else
        {
            langIconImage.sprite = langIconRU;
        }
    }

	/// <summary>
	/// Russian, Ukrainian and Belarusian system languages map to ru; every other language falls
	/// back to en-US.
	/// </summary>
	public string GetDefaultLanguage() {
		if (Application.systemLanguage.Equals(SystemLanguage.Russian) || Application.systemLanguage.Equals(SystemLanguage.Ukrainian) || Application.systemLanguage.Equals(SystemLanguage.Belarusian)) {
			return "ru";
		} else {
			return "en-US";
		}
	}

	/// <summary>
	/// Toggles between the two languages: en-US goes to ru and anything else goes to en-US, and the
	/// choice is saved under lang for the next Start.
	/// </summary>
	public void ChangeLanguage() {
		AudioManager.Instance.PlayTapSound ();
		if (LanguageManager.Instance.LoadedLanguage == "en-US") {
			LanguageManager.Instance.ChangeLanguage("ru");
			PlayerPrefs.SetString("lang", "ru");
		} else {
			LanguageManager.Instance.ChangeLanguage("en-US");
			PlayerPrefs.SetString("lang", "en-US");
		}
		PlayerPrefs.Save ();
	}

    public LevelController GetCurrentLevel() { return currentLevel; }
    public InventoryController GetInventoryController() { return inventoryController; }

    /// <summary>
    /// Stores a ready object on the current level; OnHideComplete reads it before destroying that
    /// level, and LoadingRoutine then instantiates it instead of asking LevelsManager. Ignored when
    /// no level is loaded.
    /// </summary>
    public void SetNextLevel(GameObject nextLevel)
    {
        if (currentLevel != null)
        {
            currentLevel.nextLevel = nextLevel;
        }
    }

	/// <summary>
	/// With readyInstantiate true the given object itself is activated and used; otherwise a copy
	/// is instantiated one unit above the origin. Example: targetLevelID 4 gives the inventory
	/// title the localized word followed by 005, since the shown number is the id plus one, padded
	/// to three digits.
	/// </summary>
	public void CompleteLevelLoading(int targetLevelID, GameObject targetLevelPrefab, bool readyInstantiate)
	{
		currentLevelPrefab = targetLevelPrefab;

		GameObject spawnedLevelPrefab = null;

		if (readyInstantiate)
		{
			spawnedLevelPrefab = targetLevelPrefab;
			spawnedLevelPrefab.SetActive(true);
		}
		else
		{
			spawnedLevelPrefab = GameObject.Instantiate(currentLevelPrefab, Vector3.up, Quaternion.Euler(0, 0, 0));
		}

		currentLevel = spawnedLevelPrefab.GetComponent<LevelController>();
		currentLevel.id = targetLevelID;
		spawnedLevelPrefab.transform.parent = sceneHolder.transform;

		inventoryController.SetLevelName(string.Format(LanguageManager.Instance.GetTextValue("Inventory.Level") + " {0:D3}", currentLevel.GetID() + 1));

		// Input stays blocked until the cover has fully faded out. Only then may the rate dialog
		// open, when the level id equals RateOnLevel (NOTIFICATION_FREQUENCY if unset), and the
		// banner hidden by LoadLevel is shown again.
		blackHoverBetweenLevelsCanvasGroup.DOFade(0, 0.5f).OnComplete(() =>
		{
			blackHoverBetweenLevelsCanvasGroup.blocksRaycasts = false;
			if (currentLevel.id == PlayerPrefs.GetInt("RateOnLevel", RateDialogController.NOTIFICATION_FREQUENCY))
			{
				ShowRateDialog();
			}

			Appodeal.show(Appodeal.BANNER_BOTTOM);
		});

		// hide menu
		if (menu.activeSelf)
		{
			menu.SetActive(false);
		}

		// show inventory
		if (!inventory.activeSelf)
		{
			inventory.SetActive(true);
		}

		isLevelSkipped = false;

		// Runs after the old level was destroyed in OnHideComplete, so its assets can be released
		// here.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLevelStart, FirebaseAnalytics.ParameterLevel, currentLevel.id);
	}


	/// <summary>
	/// Runs once the between-levels cover is opaque. _lockedByAds is reset first and then set from
	/// the result of Appodeal.show, so LoadingRoutine waits only when an ad actually started.
	/// </summary>
	private void OnHideComplete(int targetLevelID)
	{
		_lockedByAds = false;

		if (isLevelSkipped)
		{
			isLevelSkipped = false;
			
			// Skip level by ads
			if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO) && Appodeal.canShow(Appodeal.REWARDED_VIDEO))
			{
				// A skip shows a rewarded video when one is ready and restarts the interstitial
				// count; without a ready video the skip goes ahead with no ad.
				_lockedByAds = Appodeal.show(Appodeal.REWARDED_VIDEO);
				_adsCounter = 0;
			}
		}
		else
		{
			// Only loads of level ids above 6 count. Example: loading ids 7, 8, 9 and 10 takes the
			// counter to 4, and the fourth load shows an interstitial if one is ready; if none is
			// ready the counter keeps growing, and the next load with a ready ad shows it.
			if (targetLevelID > 6)
			{
				_adsCounter += 1;
			}

			if (_adsCounter >= 4 && Appodeal.isLoaded(Appodeal.INTERSTITIAL) && Appodeal.canShow(Appodeal.INTERSTITIAL))
			{
				_lockedByAds = Appodeal.show(Appodeal.INTERSTITIAL);
				_adsCounter = 0;
			}
		}

		// Music restarts only when the clip actually changes, so moving between levels keeps the
		// game track playing; a disabled AudioSource gets the clip but does not play.
		if (!musicAudioSource.clip.Equals(musicGame))
		{
			musicAudioSource.clip = musicGame;
			if (musicAudioSource.enabled)
			{
				musicAudioSource.Play();
			}
		}

		GameObject nextLevel = null;

		// The preloaded next level must be read before the Destroy below, because currentLevel is
		// cleared there.
		if (currentLevel != null && currentLevel.nextLevel != null)
		{
			nextLevel = currentLevel.nextLevel;
		}

		// destroy prev level
		if (currentLevel != null)
		{
			Destroy(currentLevel.gameObject);
			currentLevel = null;
		}

		StartCoroutine(LoadingRoutine(targetLevelID, nextLevel));
	}

	/// <summary>
	/// The two one-second pauses bracket the ad only when one was shown, and the loop yields one
	/// frame at a time until a close or load-failure callback clears _lockedByAds. With no ad, the
	/// level is requested in the same frame.
	/// </summary>
	IEnumerator LoadingRoutine(int targetLevelID, GameObject nextLevelPrefab)
	{
		var sleepRequired = _lockedByAds;
		if (sleepRequired)
		{
			yield return new WaitForSeconds(1f);
        }

        while (_lockedByAds)
        {
            yield return true;
        }

		if (sleepRequired)
		{
			yield return new WaitForSeconds(1f);
		}

		// A preloaded object from SetNextLevel takes priority; otherwise LevelsManager loads the
		// level by id.
		if (nextLevelPrefab != null)
		{
			CompleteLevelLoading(targetLevelID, nextLevelPrefab, false);
		}
		else
		{
			StartCoroutine(LevelsManager.Instance.LoadLevel(targetLevelID));
		}
	}

    /// <summary>
    /// Runs after the ShowMainMenu cover is opaque: it swaps to menu music, destroys the level and
    /// shows the menu while the cover fades back out. Input is released at once, not after the
    /// fade.
    /// </summary>
    public void OnShowMenuHideComplete()
	{
		if (!musicAudioSource.clip.Equals(musicMenu))
		{
			musicAudioSource.clip = musicMenu;
			if (musicAudioSource.enabled)
			{
				musicAudioSource.Play();
			}
		}

		// destroy current level
		if (currentLevel != null)
		{
			GameObject.Destroy(currentLevel.gameObject);
			currentLevel = null;
		}

		inventoryController.Cleanup();

		blackHoverCanvasGroup.DOFade(0, 0.5f);
		blackHoverCanvasGroup.blocksRaycasts = false;

		// show menu
		if (!menu.activeSelf)
		{
			menu.SetActive(true);
		}

		// hide inventory
		if (inventory.activeSelf)
		{
			inventory.SetActive(false);
		}
	}

	/// <summary>
	/// Marks the current level completed and opens the next one only if it is still closed, so an
	/// already completed next level keeps its state. Example: finishing id 5 writes LEVEL005_STATE
	/// and checks LEVEL006_STATE.
	/// </summary>
	public void CompleteLevel()
    {
		PlayerPrefs.SetInt("LEVEL" + string.Format("{0:D3}", GetCurrentLevel().GetID()) + "_STATE", LevelButton.STATE_COMPLETED);
		// открываем следующий уровень
		if (PlayerPrefs.GetInt("LEVEL" + string.Format("{0:D3}", GetCurrentLevel().GetID() + 1) + "_STATE") == LevelButton.STATE_CLOSED)
        {
			PlayerPrefs.SetInt("LEVEL" + string.Format("{0:D3}", GetCurrentLevel().GetID() + 1) + "_STATE", LevelButton.STATE_OPENED);
		}
		PlayerPrefs.Save();

		Parameter[] CompleteLevelParameters = {
			  new Parameter(FirebaseAnalytics.ParameterLevel, GetCurrentLevel().GetID()),
			  new Parameter(FirebaseAnalytics.ParameterSuccess, Convert.ToInt32(true))
		};
		FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLevelEnd, CompleteLevelParameters);
	}

	/// <summary>
	/// Same opening step as CompleteLevel without marking the current level; SkipLevel uses it.
	/// </summary>
	public void OpenLevel()
	{
		if (PlayerPrefs.GetInt("LEVEL" + string.Format("{0:D3}", GetCurrentLevel().GetID() + 1) + "_STATE") == LevelButton.STATE_CLOSED)
		{
			PlayerPrefs.SetInt("LEVEL" + string.Format("{0:D3}", GetCurrentLevel().GetID() + 1) + "_STATE", LevelButton.STATE_OPENED);
		}
		PlayerPrefs.Save();
	}

	public void UpdateLevelButtons() {
		// FindGameObjectsWithTag returns only active objects, so inactive level buttons are not
		// refreshed.
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("LevelButton");
		foreach (GameObject button in buttons) {
			button.GetComponent<LevelButton>().ReadState();
			button.GetComponent<LevelButton>().UpdateButtonView();
		}
	}

	/// <summary>
	/// Starts every level change: input is blocked, the cover fades in over half a second and
	/// OnHideComplete continues from there. The current level stays alive until then.
	/// </summary>
	public void LoadLevel(int id)
	{
		if (Master.Instance != null) {
			Master.Instance.gameObject.SetActive(false);
		}
		blackHoverBetweenLevelsCanvasGroup.blocksRaycasts = true;
		inventoryController.Cleanup();		
		blackHoverBetweenLevelsCanvasGroup.DOFade(1f, 0.5f).OnComplete(() =>
		{
			OnHideComplete(id);
		});


        if (_keyboardController.Visible)
        {
            HideKeyboard();
        }

        Appodeal.hide(Appodeal.BANNER);
    }

	/// <summary>
	/// Picks the highest index whose saved state is above STATE_CLOSED, or 0 if none is. Example:
	/// with levels 0 to 3 above closed and 4 closed, level 3 loads. An empty prefab entry at that
	/// index shows the last-level dialog instead.
	/// </summary>
	public void ContinueGame()
	{
		AudioManager.Instance.PlayTapSound ();
		int nextLevelId = 0;
		for (int i = 0; i < LevelsManager.Instance.levelsPrefabs.Length; i++)
		{
			if (PlayerPrefs.GetInt("LEVEL" + string.Format("{0:D3}", i) + "_STATE") > LevelButton.STATE_CLOSED)
			{
				nextLevelId = i;
			}
		}
		if (!string.IsNullOrEmpty(LevelsManager.Instance.levelsPrefabs[nextLevelId]))
		{
			LoadLevel(nextLevelId);
		}
		else
		{
			ShowLastDialog();
		}
	}

	public void RestartLevel()
	{
		AudioManager.Instance.PlayTapSound ();
		// Reloads the same id through the full LoadLevel path, so the level is destroyed and
		// rebuilt.
		if (currentLevelPrefab != null)
		{
			LoadLevel(GetCurrentLevel().GetID());
		}
	}

	public void SkipLevel()
	{
		AudioManager.Instance.PlayTapSound ();
		// проверка существует ли следующий уровень
		if (LevelsManager.Instance.levelsPrefabs.Length > (GetCurrentLevel().GetID() + 1) && !string.IsNullOrEmpty(LevelsManager.Instance.levelsPrefabs[GetCurrentLevel().GetID() + 1]))
		{
			// Read and cleared by OnHideComplete after the fade, which then tries a rewarded
			// video.
			isLevelSkipped = true;
			OpenLevel();
			LoadLevel(GetCurrentLevel().GetID() + 1);

			// GetCurrentLevel still returns the skipped level here, since LoadLevel only starts
			// the fade; success is logged as 0.
			Parameter[] CompleteLevelParameters = {
				new Parameter(FirebaseAnalytics.ParameterLevel, GetCurrentLevel().GetID()),
				new Parameter(FirebaseAnalytics.ParameterSuccess, Convert.ToInt32(false))
			};
			FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLevelEnd, CompleteLevelParameters);
		}
		else
		{
			// Reached when there is no next index or its prefab entry is empty.
			Master.Instance.Show("HelpLevel100");
		}
	}
    
    

    /// <summary>
    /// Same fade-then-continue pattern as LoadLevel but on the dialog cover, with the cached
    /// onShowMenuHideComplete run after the fade in.
    /// </summary>
    public void ShowMainMenu() {

        blackHoverCanvasGroup.blocksRaycasts = true;

        inventoryController.Cleanup();

		blackHoverCanvasGroup.DOFade(1f, 0.5f).OnComplete(() =>
		{
			
			onShowMenuHideComplete();
		});

		if (_keyboardController.Visible)
		{
			_keyboardController.Hide();
		}
	}

	/// <summary>
	/// Dialogs share one pattern: showing slides to local Y 100 and dims the cover to 0.7 while
	/// blocking input; hiding slides to 800 and clears the cover with input released immediately.
	/// </summary>
	public void ShowPauseDialog()
    {
		AudioManager.Instance.PlayTapSound ();
		blackHoverCanvasGroup.blocksRaycasts = true;
		pauseDialog.transform.DOLocalMoveY(100f, 0.5f);
		blackHoverCanvasGroup.DOFade(0.7f, 0.5f);
	}
    
    public void HidePauseDialog()
    {
		AudioManager.Instance.PlayTapSound ();

        blackHoverCanvasGroup.blocksRaycasts = false;
        blackHoverCanvasGroup.DOFade(0f, 0.5f);

        pauseDialog.transform.DOLocalMoveY(800f, 0.5f);
    }

    public void ShowHelpDialog()
    {
		AudioManager.Instance.PlayTapSound ();
        blackHoverCanvasGroup.blocksRaycasts = true;
        helpDialog.transform.DOLocalMoveY(100f, 0.5f);
        blackHoverCanvasGroup.DOFade(0.7f, 0.5f);
    }

    public void HideHelpDialog()
    {
		AudioManager.Instance.PlayTapSound ();

        blackHoverCanvasGroup.blocksRaycasts = false;
        blackHoverCanvasGroup.DOFade(0f, 0.5f);

        helpDialog.transform.DOLocalMoveY(800f, 0.5f);
    }

    // aka RateUs
    public void ShowRateDialog()
    {
        AudioManager.Instance.PlayTapSound();
        blackHoverCanvasGroup.blocksRaycasts = true;
        rateUsDialog.SetActive(true);
        rateUsDialog.transform.DOLocalMoveY(100f, 0.5f);
        blackHoverCanvasGroup.DOFade(0.7f, 0.5f);
    }

    public void HideRateDialog()
    {
        AudioManager.Instance.PlayTapSound();

        blackHoverCanvasGroup.blocksRaycasts = false;
        blackHoverCanvasGroup.DOFade(0f, 0.5f);

        // This dialog is deactivated after it has slid out; ShowRateDialog reactivates it.
        rateUsDialog.transform.DOLocalMoveY(800f, 0.5f).OnComplete(() =>
        {
            rateUsDialog.SetActive(false);
        });
    }

    // Reward dialog
    public void ShowRewardedDialog()
    {

		// Skip level if no rewarded advertisement
		if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO) && Appodeal.canShow(Appodeal.REWARDED_VIDEO)) {
			// The dialog appears only when a rewarded video is ready; otherwise SkipLevel runs
			// straight away with no dialog.
			AudioManager.Instance.PlayTapSound();
			blackHoverCanvasGroup.blocksRaycasts = true;
			rewardedDialog.transform.DOLocalMoveY(100f, 0.5f);
			blackHoverCanvasGroup.DOFade(0.7f, 0.5f);
		}
		else
		{
			SkipLevel();
		}
    }

    public void HideRewardedDialog()
    {
        AudioManager.Instance.PlayTapSound();

        blackHoverCanvasGroup.blocksRaycasts = false;
        blackHoverCanvasGroup.DOFade(0f, 0.5f);

        rewardedDialog.transform.DOLocalMoveY(800f, 0.5f);
    }

    public void ShowBlackHover()
    {
        blackHoverCanvasGroup.blocksRaycasts = true;
        blackHoverCanvasGroup.DOFade(0.7f, 0.5f);
    }

    public void HideBlackHover()
    {
        // Unlike the dialog hides, input stays blocked until the fade has finished.
        blackHoverCanvasGroup.DOFade(0f, 0.5f).OnComplete(() =>
        {
            blackHoverCanvasGroup.blocksRaycasts = false;
        });
    }

	[Obsolete]
	public void RateTheGame()
	{
        // 999 moves the rate check in CompleteLevelLoading to level id 999.
        PlayerPrefs.SetInt("RateOnLevel", 999);
		PlayerPrefs.Save();
		Application.OpenURL("market://details?id=com.belvero.doors_challenge");
	}

	public void OpenVK()
	{
        Application.OpenURL("https://vk.com/proteygames");
	}
    
    public void OpenFB() {
		Application.OpenURL("https://www.facebook.com/proteygames");
    }
    
	[Obsolete]
	public void RateLater() {
		// Pushes the rate prompt ten levels further; with nothing saved the base is 24, giving 34.
		PlayerPrefs.SetInt("RateOnLevel", PlayerPrefs.GetInt("RateOnLevel", 24) + 10);
		PlayerPrefs.Save();
	}

	public void ShowLastDialog()
	{
		AudioManager.Instance.PlayTapSound ();
		blackHoverCanvasGroup.blocksRaycasts = true;
		lastLevelDialog.transform.DOLocalMoveY(100f, 0.5f);
		blackHoverCanvasGroup.DOFade(0.7f, 0.5f);
	}

	public void HideLastDialog()
	{
		AudioManager.Instance.PlayTapSound ();

		blackHoverCanvasGroup.blocksRaycasts = false;
		blackHoverCanvasGroup.DOFade(0f, 0.5f);

		lastLevelDialog.transform.DOLocalMoveY(800f, 0.5f);
	}

	// AUDIO STUFF
	public void SetSound(int state) {
		// These setters only persist the choice; UpdateAudio must run for it to take effect.
		PlayerPrefs.SetInt("AUDIO_SOUND_STATE", state);
		PlayerPrefs.Save();
	}

	public void SetMusic(int state) {
		PlayerPrefs.SetInt("AUDIO_MUSIC_STATE", state);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Sound goes through AudioManager, while music is muted on this object's AudioSource; both
	/// default to on when nothing is saved.
	/// </summary>
	public void UpdateAudio() {
		// SOUND
		if (PlayerPrefs.GetInt("AUDIO_SOUND_STATE", AUDIO_STATE_ON).Equals(AUDIO_STATE_ON)) {
			audioManager.SetSoundEnabled(true);
		} else {
			audioManager.SetSoundEnabled(false);
		}

		// MUSIC
		if (PlayerPrefs.GetInt("AUDIO_MUSIC_STATE", AUDIO_STATE_ON).Equals(AUDIO_STATE_ON)) {
			musicAudioSource.mute = false;
		} else {
			musicAudioSource.mute = true;
		}
	}

    /// <summary>
    /// True while an ad started by OnHideComplete is on screen; LoadingRoutine waits on it, and the
    /// close and load-failure callbacks below clear it.
    /// </summary>
    private bool _lockedByAds = false;

	public void HideKeyboard()
	{
		_keyboardController.Hide();
	}

    /// <summary>
    /// The empty handlers exist to satisfy the listener interfaces; only the ones that clear
    /// _lockedByAds affect level loading.
    /// </summary>
    public void onNonSkippableVideoLoaded(bool isPrecache)
    {
        
    }

    void INonSkippableVideoAdListener.onNonSkippableVideoFailedToLoad()
    {
        // A failed load also clears the flag, so LoadingRoutine does not wait on an ad that will
        // not appear.
        _lockedByAds = false;
    }

    void INonSkippableVideoAdListener.onNonSkippableVideoShown()
    {
        
    }

    void INonSkippableVideoAdListener.onNonSkippableVideoFinished()
    {
        
    }

    public void onNonSkippableVideoClosed(bool finished)
    {
        _lockedByAds = false;
    }

    public void onNonSkippableVideoExpired()
    {
        
    }

    public void onInterstitialLoaded(bool isPrecache)
    {
        
    }

    public void onInterstitialFailedToLoad()
    {
        _lockedByAds = false;
    }

    public void onInterstitialShown()
    {
        
    }

    public void onInterstitialClosed()
    {
        _lockedByAds = false;
    }

    public void onInterstitialClicked()
    {
        
    }

    public void onInterstitialExpired()
    {
        
    }

    public void onRewardedVideoLoaded(bool precache)
    {
        
    }

    public void onRewardedVideoFailedToLoad()
    {
        _lockedByAds = false;
    }

    public void onRewardedVideoShown()
    {
        
    }

    public void onRewardedVideoFinished(double amount, string name)
    {
        
    }

    public void onRewardedVideoClosed(bool finished)
    {
        _lockedByAds = false;
    }

    public void onRewardedVideoExpired()
    {
        
    }
}
