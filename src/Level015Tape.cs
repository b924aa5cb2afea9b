using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Releases the level controller's lock and makes the left or right tape sprite fully opaque.
/// Level015Button checks that opacity.
/// </summary>
public class Level015Tape : MonoBehaviour
{
	public LevelController controller;
	public SpriteRenderer tapeLeft;
	public SpriteRenderer tapeRight;

	public void Unlock()
    {
		controller.Unlock();
    }

	public void ShowTapeLeft()
    {
		// Opaque white shows the sprite's own colours at full alpha, which Level015Button
		// requires.
		tapeLeft.color = new Color(1, 1, 1, 1);
	}

	public void ShowTapeRight()
    {
		tapeRight.color = new Color(1, 1, 1, 1);
	}
}
