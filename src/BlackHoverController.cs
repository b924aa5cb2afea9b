/*
 * Closes dialogs when the dark backdrop is tapped. It checks the pause, help, rate and last-level
 * dialogs in that order and closes only the first active one whose animator base layer is in the
 * PauseDialogShow state.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BlackHoverController : MonoBehaviour,IPointerClickHandler
{
    public GameObject pauseDialog;
    public GameObject helpDialog;
    public GameObject achievementDialog;
    public GameObject rateDialog;
    public GameObject lastLevelDialog;

    public void OnPointerClick(PointerEventData eventData)
	{
        if (pauseDialog.activeSelf)
		{
            // Every dialog is tested against this same state name, so each dialog's animator must
            // use PauseDialogShow for its shown state, or backdrop taps leave that dialog open.
            if (pauseDialog.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("PauseDialogShow"))
            {
                GameManager.Instance.HidePauseDialog();
                return;
            }
		}
        if (helpDialog.activeSelf)
        {
            if (helpDialog.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("PauseDialogShow"))
            {
                GameManager.Instance.HideHelpDialog();
                return;
            }
        }
		if (rateDialog.activeSelf)
		{
            if (rateDialog.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("PauseDialogShow"))
            {
                GameManager.Instance.HideRateDialog();
                // Dismissing the rate dialog through the backdrop also counts as choosing to rate
                // later.
                GameManager.Instance.RateLater();
                return;
            }
		}
        if (lastLevelDialog.activeSelf)
        {
            if (lastLevelDialog.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("PauseDialogShow"))
            {
                GameManager.Instance.HideLastDialog();
            }
        }
	}
}
