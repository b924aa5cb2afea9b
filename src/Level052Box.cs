/*
 * Opens a box on tap by fading the closed sprite out over 0.5 s while the opened one is shown and
 * faded in.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using DG.Tweening;

public class Level052Box : MonoBehaviour, IPointerClickHandler {

    public GameObject boxClosed;
    public GameObject boxOpened;
    public AudioClip openSound;

    public void OnPointerClick(PointerEventData eventData) {

        // The closed box is deactivated only after its fade ends, so both sprites overlap during
        // the 0.5 s cross-fade.
        boxClosed.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).OnComplete(() => { boxClosed.SetActive(false); });
        boxOpened.SetActive(true);
        boxOpened.GetComponent<SpriteRenderer>().DOFade(1, 0.5f);
        AudioManager.Instance.PlaySound(openSound);

    }

}
