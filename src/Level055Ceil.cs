/*
 * Removes the ceiling once both locks are gone: over 3 s it shrinks, spins a full turn and fades
 * out while the box starts to float.
 */
using UnityEngine;
using DG.Tweening;

public class Level055Ceil : MonoBehaviour {

    public GameObject lock00;
    public GameObject lock01;
    public Level055Box box;

    public void CheckLocks() {

        // activeSelf is checked, so each lock must be deactivated before it calls CheckLocks.
        if(!lock00.activeSelf && !lock01.activeSelf) {

            transform.DOScale(0f, 3f);
            transform.DORotate(new Vector3(0f, 0f, 360f), 3f, RotateMode.LocalAxisAdd);
            GetComponent<SpriteRenderer>().DOFade(0f, 3f);

            box.DisableGravity();

        }

    }

}
