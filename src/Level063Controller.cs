/*
 * Cycles a four-state display after the box is opened. Each tap advances displayMode from 0 to 3
 * and back to 0, cross-fades the outgoing and incoming display sprites, and slides the handler to
 * the matching height. The opened box's collider is off during each 0.5 s switch and is re-enabled
 * by SwitchDisplayModeCallback, so taps do not arrive mid-transition.
 */
using DG.Tweening;
using UnityEngine;

public class Level063Controller : MonoBehaviour
{
    public GameObject boxClosed;
    public GameObject boxOpened;
    public Transform handler;
    public SpriteRenderer display00;
    public SpriteRenderer display01;
    public SpriteRenderer display02;
    public SpriteRenderer display03;
    private int displayMode;
    public AudioClip openBoxSound;
    public AudioClip tapSound;
    /// <summary>
    /// One Y position per display mode, indexed by displayMode.
    /// </summary>
    private float[] handlerPositions = { 0.061f, -0.11f, -0.3f, -0.48f };
    private float switchDuration = 0.5f;

    void Start()
    {
        displayMode = 0;
    }

    public void OpenBox()
    {
        AudioManager.Instance.PlaySound(openBoxSound);
        boxClosed.SetActive(false);
        boxOpened.SetActive(true);
    }

    public void SwitchDisplayMode()
    {
        AudioManager.Instance.PlaySound(tapSound);
        boxOpened.GetComponent<Collider2D>().enabled = false;

        // Example: from mode 3 the increment gives 4, which wraps to 0, so display03 fades out,
        // display00 fades in and the handler moves to 0.061.
        displayMode++;
        if (displayMode > 3)
        {
            displayMode = 0;
        }

        switch (displayMode)
        {
            case 0: // 1
                display03.DOFade(0f, switchDuration);
                display00.DOFade(1f, switchDuration);
                break;
            case 1: // 2
                display00.DOFade(0f, switchDuration);
                display01.DOFade(1f, switchDuration);
                break;
            case 2: // 3
                display01.DOFade(0f, switchDuration);
                display02.DOFade(1f, switchDuration);
                break;
            case 3: // 4
                display02.DOFade(0f, switchDuration);
                display03.DOFade(1f, switchDuration);
                break;
        }

        // The tap is re-enabled only after the handler tween finishes.
        handler.DOLocalMoveY(handlerPositions[displayMode], switchDuration)
               .OnComplete(SwitchDisplayModeCallback);
    }

    private void SwitchDisplayModeCallback()
    {
        boxOpened.GetComponent<Collider2D>().enabled = true;
    }
}
