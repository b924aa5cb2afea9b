/*
 * Tears the poster with a swipe: the press position is stored, and on release a pointer movement
 * of more than 40 screen pixels fades in the broken sprite, fades out the intact one and disables
 * the collider.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level077Poster : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    private Vector2 beginDragPosition;

    public SpriteRenderer brokenSpriteRenderer;

    public AudioClip paperSound;

    public void OnPointerDown(PointerEventData eventData) {
        beginDragPosition = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData) {
        if(Vector2.Distance(beginDragPosition, eventData.position) > 40) {
            brokenSpriteRenderer.DOFade(1, 1);
            GetComponent<SpriteRenderer>().DOFade(0, 1);
            GetComponent<BoxCollider2D>().enabled = false;

            AudioManager.Instance.PlaySound(paperSound);
        }
    }
}
