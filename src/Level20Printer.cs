/*
 * Two-step printer interaction. Using the required item shows the paper, fades it in with
 * LeanTween, consumes the item and plays the wind sound. A later click without that item prints
 * only when the paper is already showing and the password screen is active and at least half
 * opaque. Printing flashes the light, moves the paper, plays the print sound and turns this
 * component off.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level20Printer : MonoBehaviour, IPointerClickHandler
{
    public Entity requiredEntity;
    public GameObject paperWithNumber;
    public GameObject screenPassword;
    public GameObject light;
    private GameManager gameManager;

    public AudioClip windSound;
    public AudioClip printSound;
    private AudioManager audioManager;

    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();

        if(selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity))
        {
            paperWithNumber.SetActive(true);
            LeanTween.alpha(paperWithNumber, 1, 0.3f);
            selectedCell.Clean();
            audioManager.PlaySound(windSound);
        }
        else
        {
            if(paperWithNumber.activeSelf)
            {   
                if(screenPassword.activeSelf)
                {
                    if(screenPassword.GetComponent<SpriteRenderer>().color.a >= 0.5f)
                    {
                        LeanTween.alpha(light, 1, 0.3f);
                        // The light fades in over 0.3 seconds, then fades out after a 1.1 second
                        // delay.
                        LeanTween.alpha(light, 0, 0.3f).setDelay(1.1f);
                        LeanTween.moveLocalY(paperWithNumber, -0.186f, 1f).setEase(LeanTweenType.easeInExpo);
                        audioManager.PlaySound(printSound);
                        // Disabling the component ends the sequence so a print runs only once.
                        this.enabled = false;
                    }
                }
            }
        }
    }
}
