/*
 * After each circle click, it checks that every circle shows its required color. When all do, it
 * plays the success sound, shrinks this object to zero over two seconds and then opens the room.
 */
using DG.Tweening;
using UnityEngine;

public class Level104Controller : MonoBehaviour
{
    public Level104CircleButton[] circles;
    public LevelController levelController;
    public AudioClip successSound;
	
    public void Check()
    {
        for (int i = 0; i < circles.Length; i++)
        {
            if (!circles[i].Valid())
            {
                return;
            }
        }
        AudioManager.Instance.PlaySound(successSound);
        transform.DOScale(Vector3.zero, 2.0f).SetEase(Ease.InBack).OnComplete(() => {
            levelController.OpenRoom();
        });
    }
}
