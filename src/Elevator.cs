/*
 * Once the current level's room is opened, tapping the elevator loads the level with the next id.
 * If that prefab entry is empty it shows the last-level dialog instead; for example, from id 4 it
 * checks entry 5.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Elevator : MonoBehaviour,IPointerClickHandler
{
	public void OnPointerClick(PointerEventData eventData)
	{
        if (GameManager.Instance.GetCurrentLevel().isRoomOpened()) 
        {
            if ((GameManager.Instance.GetCurrentLevel() != null) && !string.IsNullOrEmpty(LevelsManager.Instance.levelsPrefabs[GameManager.Instance.GetCurrentLevel().GetID() + 1]))
            {
                GameManager.Instance.LoadLevel(GameManager.Instance.GetCurrentLevel().GetID() + 1);
            } else {
                GameManager.Instance.ShowLastDialog();
            }
		}
	}
}
