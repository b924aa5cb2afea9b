/*
 * Drives one level-select button from a saved state read on enable. A closed level shows a big
 * lock, an opened one shows its number with a small lock, and a completed one shows the number
 * alone. Taps on buttons that are not closed load the level.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
	public static int STATE_CLOSED = 0;
	public static int STATE_OPENED = 1;
	public static int STATE_COMPLETED = 2;

	public int id;
	public int state;
	public Text label;
	public GameObject bigLock;
	public GameObject smallLock;

	void OnEnable()
	{
		ReadState();
		UpdateButtonView();
	}

	public void ReadState()
	{
		// The key uses the zero-based index while id is one-based, so id 7 reads LEVEL006_STATE; a
		// missing key counts as closed.
		state = PlayerPrefs.GetInt(string.Format("LEVEL{0:D3}_STATE", id - 1), STATE_CLOSED);
	}

	public void UpdateButtonView()
	{
		if (state.Equals(STATE_CLOSED))
		{
			bigLock.SetActive(true);
			smallLock.SetActive(false);
			label.gameObject.SetActive(false);
		}
		else
		{
			bigLock.SetActive(false);
			label.gameObject.SetActive(true);
			// The number is padded to three digits, so id 7 shows as 007.
			label.text = string.Format("{0:D3}", id);
			if (state.Equals(STATE_OPENED))
			{
				smallLock.SetActive(true);
			}
			else
			{
				smallLock.SetActive(false);
			}
		}
	}

	public void OnClick()
	{
		if (!state.Equals(STATE_CLOSED))
		{
            AudioManager.Instance.PlayTapSound();
            // An empty prefab path at id - 1 stands for a level that is not available and opens the
            // final dialog.
            if (!string.IsNullOrEmpty(LevelsManager.Instance.levelsPrefabs[id - 1]))
            {
                // levels
                GameManager.Instance.LoadLevel(id - 1);
            }
            else
            {
                // show dialog unavaible level
                GameManager.Instance.ShowLastDialog();
            }
		}
	}
}
