/*
 * Coordinates the ring puzzle. Start scrambles the board with instant rotations. The minigame
 * holds the lock flag that cells set while animating, and each finished turn checks every cell.
 * Once all cells are valid it locks for good, plays a sound, moves the board up and fades the
 * shadow, and the room opens when the move ends.
 */
using DG.Tweening;
using UnityEngine;

public class Level103Minigame : MonoBehaviour
{
    #region SERIALIZABLE PROPERTIES

    public Level103Cell[] cells;
    public LevelController controller;
    public SpriteRenderer shadow;
    public AudioClip successSound;

    #endregion
    #region PRIVATE FIELDS

    private bool _locked;
    private bool _deadLocked;

    #endregion
    #region MONOBEHAUIOUR METHODS

    private void Start()
    {
        // Turning cell 8 three times moves each of its neighbours' balls three places, halfway
        // around the ring.
        cells[8].RotateBalls(true);
        cells[8].RotateBalls(true);
        cells[8].RotateBalls(true);
        cells[9].RotateBalls(true);
        cells[13].RotateBalls(true);
        cells[5].RotateBalls(true);
    }
     
    #endregion
    #region PUBLIC METHODS

    public bool IsLocked()
    {
        return _locked;
    }

    public void Lock()
    {
        _locked = true;
    }

    public void Unlock()
    {
        // After a solve, _deadLocked keeps the lock on, so the Unlock that runs right after
        // CheckPuzzle in the last turn's callback cannot reopen the board.
        if(!_deadLocked)
        {
            _locked = false;
        }
    }

    public void CheckPuzzle()
    {
        for (int i = 0; i < cells.Length; i++)
        {
            if (!cells[i].Valid())
            {
                return;
            }
        }
        _deadLocked = true;
        AudioManager.Instance.PlaySound(successSound);
        transform.DOLocalMoveY(10f, 1f).SetDelay(0.5f).OnComplete(() =>
        {
            controller.OpenRoom();
        });
        shadow.DOFade(0f, 1f).SetDelay(0.5f);
    }
    
    #endregion
}
