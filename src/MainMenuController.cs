/*
 * Switches the main menu between three panels (main, levels and achievements), with currentDialog
 * tracking the visible one. Each Show method brings its panel in, fades the previous panel out
 * over 0.2 seconds and then deactivates it. The back button is held non-interactable meanwhile.
 * Opening the achievements panel resyncs each achievement, and the main panel displays one ad
 * chosen at random.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    private GameManager gameManager;
    public Button buttonBack;
    public const int DIALOG_MAIN = 0;
    public const int DIALOG_LEVELS = 1;
    public const int DIALOG_ACHIEVEMENTS = 2;
    private int currentDialog;
    public CanvasGroup mainGroup;
    public CanvasGroup levelsGroup;
    public CanvasGroup achievementsGroup;
    [SerializeField] private Transform _quitButton;

    [SerializeField] private RectTransform _adsImageTransform;
    public GameObject[] ads;

    void Awake()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _quitButton.gameObject.SetActive(false);
        }
    }

    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        currentDialog = DIALOG_MAIN;
    }

    public void Quit()
    {
        AudioManager.Instance.PlayTapSound();
        Application.Quit();
    }

    public void ShowLevelsSubmenu()
    {
        AudioManager.Instance.PlayTapSound();
        levelsGroup.alpha = 0;
        levelsGroup.gameObject.SetActive(true);
        levelsGroup.DOFade(1, 0.5f);
        // The back button stays disabled until the previous panel's fade-out completes. When
        // levels is already the current panel, no case matches and the button stays disabled.
        buttonBack.interactable = false;
        switch (currentDialog)
        {
            case DIALOG_MAIN:
                mainGroup.DOFade(0, 0.2f).OnComplete(() =>
                {
                    mainGroup.gameObject.SetActive(false);
                    buttonBack.interactable = true;
                });
                break;
            case DIALOG_ACHIEVEMENTS:
                achievementsGroup.DOFade(0, 0.2f).OnComplete(() =>
                {
                    achievementsGroup.gameObject.SetActive(false);
                    buttonBack.interactable = true;
                });
                break;
        }
        currentDialog = DIALOG_LEVELS;
    }

    public void ShowAchievementsSubmenu()
    {
        AudioManager.Instance.PlayTapSound();
        achievementsGroup.alpha = 0;
        achievementsGroup.gameObject.SetActive(true);
        achievementsGroup.DOFade(1, 0.5f);
        // GetComponentsInChildren returns active components by default, which is why the panel is
        // activated first. Achievements under it are then synced while it fades in.
        foreach (var achievement in achievementsGroup.GetComponentsInChildren<AchievementController>())
        {
            achievement.Sync();
        }
        buttonBack.interactable = false;
        switch (currentDialog)
        {
            case DIALOG_MAIN:
                mainGroup.DOFade(0, 0.2f).OnComplete(() =>
                {
                    mainGroup.gameObject.SetActive(false);
                    buttonBack.interactable = true;
                });
                break;
            case DIALOG_LEVELS:
                levelsGroup.DOFade(0, 0.2f).OnComplete(() =>
                {
                    levelsGroup.gameObject.SetActive(false);
                    buttonBack.interactable = true;
                });
                break;
        }
        currentDialog = DIALOG_ACHIEVEMENTS;
    }

    public void ShowMainSubmenu()
    {
        AudioManager.Instance.PlayTapSound();
        mainGroup.alpha = 0;
        mainGroup.gameObject.SetActive(true);
		// The main panel appears at full opacity at once rather than fading in.
		mainGroup.alpha = 1;
        buttonBack.interactable = false;

        for (var i = 0; i < ads.Length; i++)
        {
            ads[i].SetActive(false);
        }
        // Random.Range with int bounds excludes the upper bound, so the index runs from 0 to
        // ads.Length - 1, for example 0 to 3 with four ads.
        ads[Random.Range(0, ads.Length)].SetActive(true);

        switch (currentDialog)
        {
            case DIALOG_LEVELS:
                levelsGroup.DOFade(0, 0.2f).OnComplete(() =>
                {
                    levelsGroup.gameObject.SetActive(false);
                    // These callbacks leave the back button disabled, so it stays non-interactable
                    // while the main panel shows.
                    buttonBack.interactable = false;
                });
                break;
            case DIALOG_ACHIEVEMENTS:
                achievementsGroup.DOFade(0, 0.2f).OnComplete(() =>
                {
                    achievementsGroup.gameObject.SetActive(false);
                    buttonBack.interactable = false;
                });
                break;
        }

        currentDialog = DIALOG_MAIN;
    }
}
