/*
 * Shoots the lock off when it is clicked while the selected item is named PistolWithBullet. The
 * lock drops one unit and fades over a second while a smoke puff rises, and the room opens when
 * the smoke's rise completes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level097Lock : MonoBehaviour, IPointerClickHandler  
{
    #region SERIALIZABLE PROPERTIES

    public SpriteRenderer smoke;
    public LevelController controller;
    public AudioClip shotSound;

    #endregion
    #region EVENT HANDLERS

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell selectedCell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (selectedCell != null && selectedCell.GetEntity().gameObject.name.Equals("PistolWithBullet"))
        {
            AudioManager.Instance.PlaySound(shotSound);
            // Turning the collider off stops further clicks from replaying the shot while the
            // tweens run.
            GetComponent<BoxCollider2D>().enabled = false;
            transform.DOLocalMoveY(transform.localPosition.y - 1f, 1f);
            GetComponent<SpriteRenderer>().DOFade(0f, 1f);
            smoke.DOFade(1f, 0.5f);
            // The delay starts the fade-out when the 0.5-second fade-in ends, so the smoke peaks
            // halfway through its one-second rise.
            smoke.DOFade(0f, 0.5f).SetDelay(0.5f);
            smoke.transform.DOLocalMoveY(smoke.transform.localPosition.y + 1f, 1f).OnComplete(() =>
            {
                controller.OpenRoom();
            });
        }
    }

    #endregion
}
