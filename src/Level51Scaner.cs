/*
 * Using the required inventory item on the scanner opens the room, consumes the item and plays the
 * sound through the shared AudioManager.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level51Scaner : MonoBehaviour, IPointerClickHandler
{
    public Entity requiredEntity;
    public LevelController levelController;

    private GameManager gameManager;

    public AudioClip sound;

    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();

        if (selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity))
        {
            levelController.OpenRoom();
            selectedCell.Clean();

            AudioManager.Instance.PlaySound(sound);
        }
        
    }
}
