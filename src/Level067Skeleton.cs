/*
 * Turns taps and swipes on a skeleton into animator triggers. A short press is an attack, while a
 * swipe is read as one of four directions and checked against a fixed seven-step sequence. Each
 * correct swipe advances the sequence and plays a hit, and the last step plays the death. A wrong
 * swipe restarts the sequence and plays a block facing that direction. Every release locks input
 * until Unlock is called, and CompleteLevel opens the room and hides the skeleton.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level067Skeleton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public enum HitDirection
    {
        LEFT,
        RIGHT,
        UP,
        DOWN
    }

	public Animator animator;
    private Vector2 tapPosition;
    public LevelController controller;

    public AudioClip hitSound;
    public AudioClip attackSound;
    public AudioClip dieSound;

	private bool locked= false;
	/// <summary>
	/// Index into hits of the swipe expected next.
	/// </summary>
	private int hitIndex = 0;
    
    private  HitDirection[] hits = { HitDirection.LEFT, HitDirection.DOWN, HitDirection.LEFT, HitDirection.RIGHT, HitDirection.UP, HitDirection.RIGHT, HitDirection.DOWN };

    public void OnPointerDown(PointerEventData eventData)
    {
        tapPosition = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!locked)
        {
            locked = true;
            
            // Movement under 10 screen pixels, the event system's drag threshold, counts as a tap,
            // not a swipe.
            if(Vector2.Distance(tapPosition, eventData.position) < 10f)
            {
                animator.SetTrigger("Attack");
                AudioManager.Instance.PlaySound(attackSound);
            }
            else
            {
                tapPosition = eventData.position - tapPosition;
                // Adding 180 puts the angle in 0 to 360. A rightward swipe gives 0 + 180 = 180
                // (RIGHT), upward 90 + 180 = 270 (UP), downward -90 + 180 = 90 (DOWN). Leftward
                // gives 180 + 180 = 360, which falls to LEFT together with angles under 45.
                float angle = Mathf.Atan2(tapPosition.y, tapPosition.x) * 180f / Mathf.PI + 180f;
                HitDirection hitDirection;
                
                if (angle >= 45f && angle < 135f)
                {
                    hitDirection = HitDirection.DOWN;
                }
                else if (angle >= 135f && angle < 225f)
                {
                    hitDirection = HitDirection.RIGHT;
                }
                else if (angle >= 225f && angle < 315f)
                {
                    hitDirection = HitDirection.UP;
                }
                else
                {
                    hitDirection = HitDirection.LEFT;
                }

                if (hits[hitIndex].Equals(hitDirection))
                {
                    hitIndex++;

                    if (hitIndex >= hits.Length)
                    {
                        animator.SetTrigger("Die");
                        AudioManager.Instance.PlaySound(dieSound);
                    }
                    else
                    {
                        animator.SetTrigger("Hit");
                        AudioManager.Instance.PlaySound(hitSound);
                    }
                }
                else
                {
                    hitIndex = 0;
                    switch (hitDirection)
                    {
                        case HitDirection.DOWN:
                            animator.SetTrigger("BlockBottom");
                            break;
                        case HitDirection.UP:
                            animator.SetTrigger("BlockTop");
                            break;
                        case HitDirection.LEFT:
                            animator.SetTrigger("BlockLeft");
                            break;
                        case HitDirection.RIGHT:
                            animator.SetTrigger("BlockRight");
                            break;
                    }
                    AudioManager.Instance.PlaySound(attackSound);
                }
            }
        }
    }

	/// <summary>
	/// The only place the lock is cleared; without a call here every release after the first is
	/// ignored.
	/// </summary>
	public void Unlock()
	{
        locked = false;
    }

    public void CompleteLevel()
    {
        controller.OpenRoom();
        gameObject.SetActive(false);
    }
}
