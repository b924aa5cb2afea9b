/*
 * Binds a Toggle to either the sound or the music state, chosen by soundControl. Awake loads the
 * saved PlayerPrefs value into the toggle and then calls UpdateState. UpdateState shows the
 * matching on or off object, writes the state through GameManager's SetSound or SetMusic, and
 * applies it with UpdateAudio.
 */
using UnityEngine;
using UnityEngine.UI;

public class Switcher : MonoBehaviour
{
    public GameObject stateOn;
    public GameObject stateOff;

    public bool soundControl;

    private Toggle toggle;
    private GameManager gameManager;

    private void Awake()
    {
        if (toggle == null)
        {
            toggle = gameObject.GetComponent<Toggle>();
        }

        if (gameManager == null)
        {
            // Finds the scene object named GameManager. If that object is missing, calling
            // GetComponent on null throws here.
            gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        }

        if (soundControl)
        {
            // An unset key reads as 0, so the toggle starts off unless 0 equals AUDIO_STATE_ON.
            if (PlayerPrefs.GetInt("AUDIO_SOUND_STATE").Equals(GameManager.AUDIO_STATE_ON))
            {
                toggle.isOn = true;
            } 
            else
            {
                toggle.isOn = false;
            }
        } 
        else
        {
            if (PlayerPrefs.GetInt("AUDIO_MUSIC_STATE").Equals(GameManager.AUDIO_STATE_ON))
            {
                toggle.isOn = true;
            }
            else
            {
                toggle.isOn = false;
            }
        }

        UpdateState();
    }

    /// <summary>
    /// Awake also calls this, so GameManager receives the loaded state once before any user change.
    /// </summary>
    public void UpdateState()
    {
        if (toggle.isOn)
        {
            stateOn.SetActive(true);
            stateOff.SetActive(false);
            if (soundControl)
            {
                gameManager.SetSound(GameManager.AUDIO_STATE_ON);
            }
            else
            {
                gameManager.SetMusic(GameManager.AUDIO_STATE_ON);
            }
        } else
        {
            stateOn.SetActive(false);
            stateOff.SetActive(true);

            if (soundControl)
            {
                gameManager.SetSound(GameManager.AUDIO_STATE_OFF);
            }
            else
            {
                gameManager.SetMusic(GameManager.AUDIO_STATE_OFF);
            }
        }

        gameManager.UpdateAudio();
    }
}
