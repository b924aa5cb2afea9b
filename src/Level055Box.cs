/*
 * Makes a box float. It eases to y -1.15, then bobs between -1.45 and -1.15, taking 4 s each way,
 * and repeats forever.
 */
using UnityEngine;
using DG.Tweening;

public class Level055Box : MonoBehaviour {

    public void DisableGravity() {

        transform.DOLocalMoveY(-1.15f, 1f).SetEase(Ease.InOutSine).OnComplete(() => {

            Sequence flying = DOTween.Sequence();
            flying.Append(transform.DOLocalMoveY(-1.45f, 4f).SetEase(Ease.InOutSine));
            flying.Append(transform.DOLocalMoveY(-1.15f, 4f).SetEase(Ease.InOutSine));
            flying.SetLoops(-1);

            // The collider turns off only after the first move ends.
            GetComponent<Collider2D>().enabled = false;

        });

    }

}
