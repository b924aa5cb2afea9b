/*
 * Controls a level's room. OpenRoom either fires the room Animator's "OpenDoors" trigger or, if
 * there is none, slides the doors apart and then marks the room opened, which reports level
 * completion to GameManager. Lock and Unlock switch which layers the main camera's 2D raycaster
 * sends pointer events to.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using MonsterLove.StateMachine;
using DG.Tweening;

public class LevelController : MonoBehaviour {
	public int id;

	public Animator roomAnimator;

	private bool roomOpened;

	private Physics2DRaycaster raycaster;

	public GameObject nextLevel;

	public Transform doorLeft;
	public Transform doorRight;

	// Use this for initialization
	void Start () {
		roomOpened = false;
		raycaster = Camera.main.GetComponent<Physics2DRaycaster> ();
	}

	public void Shake(float duration, float power){
		transform.DOShakePosition (duration, power);
	}

	public int GetID(){
		return id;
	}

	public void SetRoomOpened(){
		roomOpened = true;
		GameManager.Instance.CompleteLevel ();
	}

	public bool isRoomOpened(){
		return roomOpened;
	}

	public void OpenRoom(){
		if (roomAnimator != null) {
			roomAnimator.SetTrigger ("OpenDoors");
		} else {
			doorLeft.DOLocalMoveX (doorLeft.localPosition.x - 1f, 1f);
			doorRight.DOLocalMoveX (doorRight.localPosition.x + 1, 1).OnComplete(delegate {
				SetRoomOpened();
			});
		}
	}

	public void Lock(){
		// With only Default and UI in the mask, clicks on the Level, LevelColliders and Mirrors
		// layers reach no handler until Unlock.
		raycaster.eventMask = LayerMask.GetMask ("Default", "UI");
	}
	public void Unlock(){
		raycaster.eventMask = LayerMask.GetMask ("Default", "UI", "Level", "LevelColliders", "Mirrors");
	}
}
