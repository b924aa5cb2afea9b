/*
 * A ball of a red or green type, or NONE; selecting shrinks it to half size in 0.2 s and
 * deselecting restores it.
 */
using UnityEngine;
using DG.Tweening;

public class Level052Ball : MonoBehaviour {

    public enum Type { RED, GREEN, NONE};
    public Type type;

    public void Select() {

        transform.DOScale(0.5f, 0.2f);

    }

    public void Deselect() {

        transform.DOScale(1f, 0.2f);

    }

}
