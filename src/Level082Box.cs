using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

/// <summary>
/// Opens the box in two clicks: the first swaps the closed sprite for the opened one over half a
/// second, and the second disables the collider and scales the field up to full size. The locked
/// flag drops clicks during the first fade and is never cleared after the second click.
/// </summary>
public class Level082Box : MonoBehaviour, IPointerClickHandler {
    // step
    private int step;

    // locked during animation
    private bool locked;

    // sprite renderer references
    public SpriteRenderer closedRenderer;
    public SpriteRenderer openedRenderer;
    
    // Field transform
    public Transform field;


    // Variable for audio open box sound
    public AudioClip openBoxSound;

    // audio tap sound
    public AudioClip tapSound;

    // OnPointerClick
    public void OnPointerClick(PointerEventData eventData) {

        if(!locked) {
            locked = true;
            if (step == 0) {
                step = 1;
                closedRenderer.DOFade(0, 0.5f);
                openedRenderer.DOFade(1, 0.5f).OnComplete(()=> {
                    locked = false;
                });
                AudioManager.Instance.PlaySound(openBoxSound);
            }
            else {
                GetComponent<BoxCollider2D>().enabled = false;
                field.DOScale(1, 1);
                AudioManager.Instance.PlaySound(tapSound);
            }

        }
    }
}
