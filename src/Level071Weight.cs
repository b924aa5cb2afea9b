/*
 * A weight that is clicked through four positions; each click moves it and asks the controller to
 * check the puzzle once the move ends.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level071Weight : MonoBehaviour, IPointerClickHandler
{
	public AudioClip moveSound;

    private bool locked;
    private int currentIndex;
    public int requiredIndex;
    public Level071Controller controller;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!locked)
        {
            locked = true;
            currentIndex++;
            // Positions cycle 0 to 3 and back to 0, and the target Y is (index + 1) * 0.5, so 0.5,
            // 1.0, 1.5 or 2.0.
            if(currentIndex >= 4)
            {
                currentIndex = 0;
            }
            
            AudioManager.Instance.PlaySound(moveSound);
			transform.DOLocalMoveY((currentIndex + 1) * 0.5f, 1f)
				.OnComplete(() => {
                    locked = false;
					controller.CheckPuzzle();
                });
        }
    }

    public bool Valid()
    {
        // A weight still moving counts as wrong even if its index matches.
        return !locked && currentIndex == requiredIndex;
    }
}
