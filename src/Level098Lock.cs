/*
 * Opens the room when the lock is clicked while the selected inventory cell holds exactly
 * requiredEntity. The lock fades out over a second and then opens the room; meanwhile the item is
 * removed from its cell and an unlock sound plays.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level098Lock : MonoBehaviour, IPointerClickHandler
{
    #region SERIALIZABLE PROPERTIES

    public Entity requiredEntity;
    public LevelController levelController;
    public AudioClip unlockSound;

    #endregion
    #region PRIVATE FIELDS

    private GameManager gameManager;

    #endregion
    #region MONOBEHAUIOUR METHODS

    private void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    #endregion
    #region EVENT HANDLERS

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
        // This compares the entity object itself rather than its name, so only that one instance
        // matches.
        if (selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity))
        {
            // The fade is started first, but the cell is cleaned and the sound is played in the
            // same frame, well before OpenRoom runs one second later.
            GetComponent<SpriteRenderer>().DOFade(0f, 1f).OnComplete(() =>
            {
                levelController.OpenRoom();
            });
            selectedCell.Clean();
            AudioManager.Instance.PlaySound(unlockSound);
        }
    }

    #endregion
}
