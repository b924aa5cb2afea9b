/*
 * Moves the object along local y up to 2 over six seconds, then down to -2.757, looping forever.
 */
using UnityEngine;
using DG.Tweening;

public class Level086VerticalPlatform : MonoBehaviour {

	private void Start() {
        Sequence sequence = DOTween.Sequence();
        sequence.Append(transform.DOLocalMoveY(2, 6));
        sequence.Append(transform.DOLocalMoveY(-2.757f, 6));
        sequence.SetLoops(-1);
    }
}
