/*
 * Checks a code entered one value at a time against the password array, using _passwordID as the
 * index of the next expected value. A correct value advances the index, and after the last value
 * the buttons are disabled, the tip slides up and the room opens. A wrong value plays an error
 * sound, resets the index and shakes the tip, with the buttons disabled until the shake ends.
 */
using DG.Tweening;
using UnityEngine;

public class Level105Controller : MonoBehaviour
{
    public int[] password;
    public Transform tip;
    public Collider2D[] buttons;
    public LevelController levelController;
    private int _passwordID;
    private Vector3 _deltaPosition = new Vector3(0.5f, 0, 0);
    private bool _completed;
    public AudioClip successSound;
    public AudioClip errorSound;
    
    public void Input(int passwordValue)
    {
        if (_completed) return;
        if (password[_passwordID] == passwordValue)
        {
            _passwordID++;
            if (_passwordID >= password.Length)
            {
                DeactivateButtons();
                _completed = true;
                AudioManager.Instance.PlaySound(successSound);
                tip.DOLocalMoveY(5.0f, 2.0f).OnComplete(() =>
                {
                    levelController.OpenRoom();
                });
            }
        }
        else
        {
            AudioManager.Instance.PlaySound(errorSound);
            // A wrong press restarts the whole code. For example, with password {1,2,3}, entering
            // 1, 2, 5 means 1, 2, 3 must be entered again from the start.
            _passwordID = 0;
            DeactivateButtons();
            tip.DOPunchPosition(_deltaPosition, 0.5f, 10).OnComplete(() =>
            {
                ActivateButtons();
            });
        }
    }

    private void DeactivateButtons()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].enabled = false;
        }
    }

    private void ActivateButtons()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].enabled = true;
        }
    }
}
