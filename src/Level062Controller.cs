/*
 * Handles taps on a hole according to the selected inventory item, with floorBroken and
 * clothPlaced recording progress. The hammer breaks the floor, and the cloth is accepted only
 * after that. The paint either plays a cleaning reaction, or, once both steps are done, ends the
 * level with the bot's fall and opens the room. Any other selection does nothing.
 */
using DG.Tweening;
using UnityEngine;

public class Level062Controller : MonoBehaviour
{
    public LevelController controller;
    public Transform floorPart00;
    public Transform floorPart01;
    public Transform floorPart02;
    public Transform floorPart03;
    public Entity hammerEntity;
    public Entity clothEntity;
    public Entity paintEntity;
    public Animator botAnimator;
    public SpriteRenderer paint;
    public SpriteRenderer cloth;
    public BoxCollider2D holeCollider;
    private bool floorBroken;
    private bool clothPlaced;
    public AudioClip hitSound;
    public AudioClip spraySound;
    public AudioClip successSound;

    public void TapOnHole()
    {
        Cell selectedCell = GameManager.Instance.GetInventoryController().FindSelectedCell();

        // The paint is not removed from the inventory here, so it can be used again.
        if (selectedCell != null && selectedCell.GetEntity().Equals(paintEntity))
        {
            AudioManager.Instance.PlaySound(spraySound);
            if (!floorBroken)
            {
                // The collider stays off for the whole 2 s reaction (0.5 s fade in, 1 s delay, 0.5
                // s fade out), and the sequence turns it back on at the end.
                holeCollider.enabled = false;
                Sequence seq = DOTween.Sequence();
                seq.Append(paint.DOFade(1f, 0.5f).OnComplete(() =>
                {
                    botAnimator.SetTrigger("Clean");
                }));
                seq.Append(paint.DOFade(0f, 0.5f).SetDelay(1f).OnComplete(() =>
                {
                    holeCollider.enabled = true;
                }));
            }
            else if (floorBroken && clothPlaced)
            {
                // Final use: the collider stays off, so the room opens once. The paint flashes in
                // over 0.1 s, then the paint and cloth fade out after 0.5 s, and the cloth fade's
                // completion opens the room. With the floor broken but no cloth placed, the paint
                // only plays its sound.
                holeCollider.enabled = false;
                paint.DOFade(1f, 0.1f);
                paint.DOFade(0f, 0.3f).SetDelay(0.5f);
                cloth.DOFade(0f, 0.3f).SetDelay(0.5f).OnComplete(() =>
                {
                    AudioManager.Instance.PlaySound(successSound);
                    controller.OpenRoom();
                });
                botAnimator.SetTrigger("Fall");
            }
        }
        else if (selectedCell != null && selectedCell.GetEntity().Equals(hammerEntity))
        {
            AudioManager.Instance.PlaySound(hitSound);
            // The hammer leaves the inventory after one use.
            hammerEntity.Use();
            selectedCell.Clean();
            floorBroken = true;
            // The four floor parts drop 3 units, staggered by 0, 0.1, 0.15 and 0.2 s.
            floorPart00.DOLocalMoveY(-3f, 1f);
            floorPart01.DOLocalMoveY(-3f, 1f).SetDelay(0.1f);
            floorPart02.DOLocalMoveY(-3f, 1f).SetDelay(0.15f);
            floorPart03.DOLocalMoveY(-3f, 1f).SetDelay(0.2f);
        }
        else if (selectedCell != null && selectedCell.GetEntity().Equals(clothEntity))
        {
            // Before the floor is broken the cloth tap is ignored and the item stays in the
            // inventory.
            if (floorBroken)
            {
                clothEntity.Use();
                selectedCell.Clean();
                clothPlaced = true;
                cloth.DOFade(1f, 0.5f);
            }
        }
    }
}
