/*
 * Opens a chained lock in two steps with inventory items. Using the welding tool fades in the hot
 * lock and consumes the tool. Once that fade ends, the hammer fades lock and chain away and opens
 * the room.
 */
using UnityEngine;
using DG.Tweening;

public class Level069Controller : MonoBehaviour
{
    private bool lockFired;

	public SpriteRenderer lockRenderer;
    public SpriteRenderer hotLockRenderer;
    public SpriteRenderer chainRenderer;
    public Entity hammerEntity;
    public Entity weldingToolEntity;
    public LevelController controller;

	public AudioClip weldingSound;
    public AudioClip hitSound;

    void Start()
    {
        lockFired = false;
    }

    public void OnLockTap()
    {
        Cell selectedCell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (selectedCell != null && selectedCell.GetEntity().Equals(weldingToolEntity) && !lockFired)
        {
			hotLockRenderer.DOFade(1f, 1f)
			    .OnComplete(() =>{
			        // lockFired is set only when the fade ends, so the hammer does nothing during
			        // the one-second heating.
			        lockFired = true;
			    });
			lockRenderer.DOFade(0f, 1f);
            selectedCell.Clean();
			AudioManager.Instance.PlaySound(weldingSound);
        }
        else if (selectedCell != null && selectedCell.GetEntity().Equals(hammerEntity) && lockFired)
        {
            lockRenderer.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            hotLockRenderer.DOFade(0f, 1f);
            chainRenderer.DOFade(0f, 1f)
                .OnComplete(() => {
					controller.OpenRoom();
				});
			AudioManager.Instance.PlaySound(hitSound);
        }
    }
}
