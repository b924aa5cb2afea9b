/*
 * Pushing the wheel entity plays a sound and slides the barrel to local x -2.8 over one second.
 * The hole's collider is turned on only when that slide ends.
 */
using DG.Tweening;
using UnityEngine;

public class Level121Wheel : MonoBehaviour
{
    [SerializeField]
    private Transform _barrelTransform;

    [SerializeField]
    private Collider2D _holeCollider;

    [SerializeField]
    private AudioClip _moveClip;

    void Start()
    {
        GetComponent<Entity>().SetOnPushAction(delegate
        {
            AudioManager.Instance.PlaySound(_moveClip);
            _barrelTransform.DOLocalMoveX(-2.8f, 1).SetEase(Ease.InExpo).OnComplete(delegate
            {
                _holeCollider.enabled = true;
            });
        });
    }
}
