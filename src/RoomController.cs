/*
 * Forwards a doors-opened notice to the level controller and plays the door sound through the
 * shared AudioManager.
 */
using UnityEngine;

public class RoomController : MonoBehaviour
{
    public AudioClip openDoorsSound;
    public LevelController levelController;

	public void SetDoorsOpened()
	{
        this.levelController.SetRoomOpened();
	}

	public void PlayOpenDoorsSound()
	{
        AudioManager.Instance.PlaySound(this.openDoorsSound);
	}
}
