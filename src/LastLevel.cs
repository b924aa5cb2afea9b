/*
 * On click, opens the "HelpLevel100" help through Master, but only once the current level's room
 * is opened.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LastLevel : MonoBehaviour, IPointerClickHandler {

	public void OnPointerClick(PointerEventData eventData)
	{
		if (GameManager.Instance.GetCurrentLevel ().isRoomOpened ()) {
			Master.Instance.Show ("HelpLevel100");
		}
	}
}
