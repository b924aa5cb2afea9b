/*
 * Checks a four-symbol code that is typed one symbol at a time. Each tap is appended to the
 * buffer. While the buffer is short, it is compared with the leading symbols of either accepted
 * code. A matching prefix lights the green light for that position. A mismatch at any length plays
 * the error sound, clears the buffer, fades every green light and flashes the red ones. A full
 * match shrinks the mini-game away and then opens the room.
 */
using UnityEngine;
using DG.Tweening;

public class Level064Controller : MonoBehaviour
{
	public AudioClip errorSound;
	public AudioClip successSound;
	public AudioClip tapSound;
	public SpriteRenderer[] greenLights;
	public SpriteRenderer[] redLights;
	public Transform miniGame;
	public LevelController controller;
	public BoxCollider2D buttonCollider;

	/// <summary>
	/// Both entries have the same length, and the code uses the first one's length as the target
	/// for both.
	/// </summary>
	private string[] validPasswords = { "0483", "0487" };
	private string currentPassword = string.Empty;

	public void ShowMiniGame()
	{
		buttonCollider.enabled = false;
		miniGame.DOScale(1f, 1f);
	}

	public void EnterPasswordSymbol(string symbol)
	{
		AudioManager.Instance.PlaySound(tapSound);
		currentPassword += symbol;
		if (currentPassword.Length == validPasswords[0].Length)
		{
			if (currentPassword.Equals(validPasswords[0]) || currentPassword.Equals(validPasswords[1]))
			{
				AudioManager.Instance.PlaySound(successSound);
				miniGame.DOScale(0f, 1f)
					.OnComplete(() =>{
						controller.OpenRoom();
					});
			}
			else
			{
				AudioManager.Instance.PlaySound(errorSound);
				currentPassword = string.Empty;
				for (int i=0; i<greenLights.Length; i++)
				{
					greenLights[i].DOFade(0f, 0.2f);
				}
				for (int i=0; i<redLights.Length; i++)
				{
					redLights[i].DOFade(1f, 0.5f);
					// The red light fades in over 0.5 s, and its fade-out is delayed 0.6 s so it
					// starts just after the fade-in ends.
					redLights[i].DOFade(0f, 0.5f).SetDelay(0.6f);
				}
			}
		}
		else if (currentPassword.Length < validPasswords[0].Length)
		{
			if (currentPassword.Equals(validPasswords[0].Substring(0, currentPassword.Length)) 
				|| currentPassword.Equals(validPasswords[1].Substring(0, currentPassword.Length)))
			{
				// After the n-th fitting symbol the buffer has length n, so the second fitting
				// symbol lights greenLights[1]; greenLights must hold at least three entries.
				greenLights[currentPassword.Length - 1].DOFade(1f, 0.4f);
			}
			else
			{
				AudioManager.Instance.PlaySound(errorSound);
				currentPassword = string.Empty;
				for (int i=0; i<greenLights.Length; i++)
				{
					greenLights[i].DOFade(0f, 0.2f);
				}
				for (int i=0; i<redLights.Length; i++)
				{
					redLights[i].DOFade(1f, 0.5f);
					redLights[i].DOFade(0f, 0.5f).SetDelay(0.6f);
				}
			}
		}
	}
}
