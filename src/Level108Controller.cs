/*
 * Each element calls this after a move. When every element sits on its required dot, it turns off
 * their colliders, then fades the shadow and shrinks this object, both after a half-second delay,
 * and finally opens the room. Any mismatch returns without effect.
 */
using DG.Tweening;
using UnityEngine;

public class Level108Controller : MonoBehaviour
{
    public Level108Element[] elements;
    public SpriteRenderer shadow;
    public LevelController levelController;
    
    public AudioClip successSound;
    public void Check()
    {
        for (int i = 0; i < elements.Length; i++)
        {
            if (!elements[i].Valid())
            {
                return;
            }
        }
        for (int i = 0; i < elements.Length; i++)
        {
            elements[i].TurnOff();
        }
        shadow.DOFade(0, 1.0f).SetEase(Ease.InBack).SetDelay(0.5f);
        AudioManager.Instance.PlaySound(successSound);
        transform.DOScale(Vector3.zero, 1.0f).SetEase(Ease.InBack).OnComplete(() =>
        {
            levelController.OpenRoom();
        }).SetDelay(0.5f);
    }
}
