/*
 * Arms the gun when tapped while the required item is selected: the item is removed and this
 * object is replaced by the armed gun entity.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level055Gun : MonoBehaviour, IPointerClickHandler{

    public Entity requiredEntity;
    public Entity armedGunEntity;

    public void OnPointerClick(PointerEventData eventData) {

        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();

        if (cell != null && cell.GetEntity().Equals(requiredEntity)) {

            cell.Clean();
            gameObject.SetActive(false);
            armedGunEntity.gameObject.SetActive(true);

        }

    }

}
