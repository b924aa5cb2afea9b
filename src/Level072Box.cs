/*
 * Opens a box when it is clicked while the matching inventory item is selected. The item is
 * consumed and the opened sprite is shown and faded in. The closed box fades out over one second
 * and is then deactivated.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level072Box : MonoBehaviour, IPointerClickHandler
{
    public Entity targetEntity;
    public SpriteRenderer boxOpened;
    public AudioClip openSound;

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell c = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (c != null && c.GetEntity().Equals(targetEntity))
        {
            AudioManager.Instance.PlaySound(openSound);
            c.Clean();
            boxOpened.gameObject.SetActive(true);
            boxOpened.DOFade(1f, 1f);
            gameObject.GetComponent<SpriteRenderer>().DOFade(0f, 1f)
                .OnComplete(() => {
                    gameObject.SetActive(false);
                });
        }
    }
}
