/*
 * Holds the grid of cells. Cells call Check after each toggle, and once every cell's state matches
 * its required flag, the cells are turned off and the panel plays a success sound, scales down,
 * deactivates and opens the room. Show pops the panel in from zero scale. The _locked flag lets
 * only one cell fade run at a time.
 */
using DG.Tweening;
using UnityEngine;

public class Level106Minigame : MonoBehaviour
{
    public AudioClip successSound;
    public Level106Cell[] cells;
    public LevelController controller;
    private bool _locked;

    public bool Check()
    {
        for (int i = 0; i < cells.Length; i++)
        {
            if (!cells[i].Valid())
            {
                return false;
            }
        }
        for (int i = 0; i < cells.Length; i++)
        {
            cells[i].TurnOff();
        }
        Hide();
        return true;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        transform.localScale = Vector3.zero;
        transform.DOScale(1.0f, 0.5f).SetEase(Ease.OutBack);
    }

    public void Hide()
    {
        AudioManager.Instance.PlaySound(successSound);
        transform.DOScale(0.0f, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
        {
            gameObject.SetActive(false);
            controller.OpenRoom();
        });
    }

    public bool Locked()
    {
        return _locked;
    }

    public void Lock()
    {
        _locked = true;
    }

    public void Unlock()
    {
        _locked = false;
    }
}
