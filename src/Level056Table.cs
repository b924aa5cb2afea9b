/*
 * A lab table that drives the bottle puzzle. While the empty bottle is visible, a tap opens the
 * microscope. Otherwise the table takes the required inventory item and shows the empty bottle.
 * PerformChemical swaps in the full bottle and ends interaction with the table.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level056Table : MonoBehaviour, IPointerClickHandler {

    public Entity requiredEntity;
    public GameObject emptyBottle;
    public GameObject fullBottle;
    public Level056Microscope microscope;

    public void PerformChemical() {

        emptyBottle.SetActive(false);
        fullBottle.SetActive(true);
        // The collider turns off here, so the table takes no taps after the chemical is made.
        GetComponent<Collider2D>().enabled = false;

    }
    public void OnPointerClick(PointerEventData eventData) {

        if (emptyBottle.activeSelf) {

            microscope.Show();

        } else {

            Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();

            // Without the right selected item the tap has no effect.
            if (cell != null && cell.GetEntity().Equals(requiredEntity)) {

                cell.Clean();
                emptyBottle.SetActive(true);

            }

        }

    }



}
