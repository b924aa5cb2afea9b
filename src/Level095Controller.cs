/*
 * Checks a code entered one character at a time from the wheels. A wrong prefix resets the input
 * at once and plays an error. At full length, a match turns off every wheel's collider and opens
 * the room, while a mismatch plays the error. The input is cleared either way.
 */
using UnityEngine;
using DG.Tweening;

public class Level095Controller : MonoBehaviour {

	public string validPassword;
	public LevelController controller;
	string currentPassword = string.Empty;
    public BoxCollider2D[] wheels;
    public AudioClip tapSound;
    public AudioClip errorSound;

	public void EnterChar(string character) {
		AudioManager.Instance.PlaySound(tapSound);
		currentPassword += character;
		if (currentPassword.Length >= validPassword.Length) {
			if (currentPassword.Equals(validPassword)) {
                for (int i = 0 ; i < wheels.Length ; i++) {
                    wheels[i].enabled = false;
                }
				controller.OpenRoom();
			} else {
				AudioManager.Instance.PlaySound(errorSound);
			}
			currentPassword = string.Empty;
		} else if (!validPassword.Substring(0, currentPassword.Length).Equals(currentPassword)) {
			currentPassword = string.Empty;
			AudioManager.Instance.PlaySound(errorSound);
		}
	}
}
