/*
 * Opens the conch when it is clicked while the selected inventory item is named Knife. It plays a
 * sound and swaps this object for the opened one, and it does not clean the knife's cell.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level097Conch : MonoBehaviour, IPointerClickHandler
{
    #region SERIALIZABLE PROPERTIES

    public GameObject openedConch;
    public AudioClip openSound;

    #endregion
    #region EVENT HANDLERS

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell selectedCell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        // The match is on the GameObject name, so renaming the knife object stops this check from
        // passing.
        if (selectedCell != null && selectedCell.GetEntity().gameObject.name.Equals("Knife"))
        {
            AudioManager.Instance.PlaySound(openSound);
            gameObject.SetActive(false);
            openedConch.SetActive(true);
        }
    }

    #endregion
}
