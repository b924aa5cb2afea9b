/*
 * Inserting the required disk fires the Insert animation and shows the password screen. After one
 * second the screen fades in while this object fades out over half a second. The item is consumed
 * and the use sound plays.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level020Computer : MonoBehaviour, IPointerClickHandler
{
    public Entity requiredEntity;
    public Animator diskViewAnimator;
    public GameObject screenPassword;
    private GameManager gameManager;
    public AudioClip useSound;
    private AudioManager audioManager;

    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
        if ((selectedCell != null) && selectedCell.GetEntity().Equals(requiredEntity))
        {
            diskViewAnimator.SetTrigger("Insert");
            screenPassword.SetActive(true);
            LeanTween.alpha(screenPassword, 1, 0.5f).setDelay(1);
            LeanTween.alpha(gameObject, 0, 0.5f).setDelay(1);
            selectedCell.Clean();
            audioManager.PlaySound(useSound, 0.5f);
        }
    }
}
