/*
 * Opens the cupboard on any click, with no item needed: the collider is disabled so it fires only
 * once, and both closed door sprites fade out while both opened ones fade in over one second.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level085Cupboard : MonoBehaviour, IPointerClickHandler {
    
    // renderers for closed doors
    public SpriteRenderer closedDoor00;
    public SpriteRenderer closedDoor01;

    // renderers for opened doors
    public SpriteRenderer openedDoor00;
    public SpriteRenderer openedDoor01;

    // Variable for audio open sound
    public AudioClip openSound;

    // OnPointerClick
    public void OnPointerClick(PointerEventData eventData) {

        AudioManager.Instance.PlaySound(openSound);
        GetComponent<BoxCollider2D>().enabled = false;
        closedDoor00.DOFade(0, 1);
        closedDoor01.DOFade(0, 1);
        openedDoor00.DOFade(1, 1);
        openedDoor01.DOFade(1, 1);
    }
}
