/*
 * Starts and ends rounds of the board game. Tapping the mage while unlocked resets the board and
 * grows it into view. A player win shrinks the board, slides the mage away and opens the room. An
 * opponent win or a full board shrinks the board and flashes a second figure before another tap is
 * accepted.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level057Mage : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Blocks taps while a show or hide animation runs.
    /// </summary>
    private bool locked;
    public SpriteRenderer funnyMage;
    public Level057Controller gameController;
    public LevelController controller;
    public AudioClip funSound;
    public AudioClip successSound;

    public void ShowGame()
    {
        locked = true;
        gameController.Reset();
        gameController.transform.DOScale(1f, 1f).OnComplete(() =>
        {
            locked = false;
        });
    }

    public void HideMageAndCompleteLevel()
    {
        // Nothing here clears this again, so a won game cannot be restarted by tapping.
        locked = true;
        gameController.transform.DOScale(0f, 1f);
        transform.DOLocalMoveX(-5f, 1f).SetDelay(1f).OnComplete(() =>
        {
            controller.OpenRoom();
        });
        AudioManager.Instance.PlaySound(successSound);
    }

    public void ShowFunnyMage()
    {
        locked = true;
        gameController.transform.DOScale(0f, 1f);
        // Fades in after the board's one-second shrink, waits 2 s, fades out, and only then
        // unlocks.
        funnyMage.DOFade(1f, 0.5f).SetDelay(1f).OnComplete(() =>
        {
            funnyMage.DOFade(0f, 0.5f).SetDelay(2f).OnComplete(() =>
            {
                locked = false;
            });
        });
        AudioManager.Instance.PlaySound(funSound);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!locked)
        {
            ShowGame();
        }
    }
}
