/*
 * Moves the object along local x to -0.7 over six seconds, then back to 1, looping forever.
 */
using UnityEngine;
using DG.Tweening;

public class Level086HorisontalPlatform : MonoBehaviour {

	private void Start() {
        Sequence sequence = DOTween.Sequence();
        sequence.Append(transform.DOLocalMoveX(-0.7f, 6));
        sequence.Append(transform.DOLocalMoveX(1, 6));
        sequence.SetLoops(-1);
    }
}
