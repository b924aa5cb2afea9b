/*
 * Breaks the box open when it is clicked while the selected item is named Hammer. The hammer is
 * removed from its inventory cell, a hit sound plays, and this object is swapped for the opened
 * box.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level098Box : MonoBehaviour, IPointerClickHandler
{
    #region SERIALIZABLE PROPERTIES

    public GameObject openedBox;
    public AudioClip hitSound;

    #endregion
    #region EVENT HANDLERS

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell selectedCell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (selectedCell != null && selectedCell.GetEntity().gameObject.name.Equals("Hammer"))
        {
            selectedCell.Clean();
            AudioManager.Instance.PlaySound(hitSound);
            gameObject.SetActive(false);
            openedBox.SetActive(true);
        }
    }

    #endregion
}
