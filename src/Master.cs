/*
 * Shows a localized help balloon through a static instance. Awake keeps the first instance,
 * records the balloon, view and text colors, and hides the object. Show restores those colors,
 * because Hide fades all three alphas to zero, and then sets the text from the help id.
 */
using DG.Tweening;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class Master : MonoBehaviour
{
    public Text    helpLabel;
    public Image   balloonImage;
    public Image   viewImage;
    private Color defaultTextColor;
    private Color defaultViewColor;
    private Color defaultBallonColor;
    private readonly float FADE_TIME = 0.5f;

    public static Master Instance { get; private set; }

    void Awake()
    {
        if (Instance == null) Instance = this;

        defaultTextColor = helpLabel.color;
        defaultViewColor = viewImage.color;
        defaultBallonColor = balloonImage.color;
        gameObject.SetActive(false);
    }

    public void Show(string helpID)
    {
        balloonImage.color = defaultBallonColor;
        viewImage.color = defaultViewColor;
        helpLabel.color = defaultTextColor;
        gameObject.SetActive(true);
        helpLabel.text = LanguageManager.Instance.GetTextValue(helpID);
    }

    public void Hide()
    {
        // Only the balloon fade deactivates the object; the other two fades use the same duration.
        balloonImage.DOFade(0, FADE_TIME).OnComplete(() => { gameObject.SetActive(false); });
        viewImage.DOFade(0, FADE_TIME);
        helpLabel.DOFade(0, FADE_TIME);
    }
}
