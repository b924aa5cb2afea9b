using DG.Tweening;
using UnityEngine;

public class Level019Controller : MonoBehaviour
{
    public Transform holderLeft;
    public Transform rollerLeft;
    public Transform holderRight;
    public Transform rollerRight;
    public Level019Lever leverLeft;
    public Level019Lever leverRight;
    private bool opened;

    public void CheckCombination()
    {
        // A roller that comes within 1 unit of its holder snaps to the holder's height, and its
        // lever is disabled; a roller whose lever is already disabled is not checked again.
        if (leverLeft.enabled && Vector2.Distance(holderLeft.position, rollerLeft.position) < 1)
        {
            rollerLeft.DOMoveY(holderLeft.position.y, 0.3f).OnComplete(OpenRoom);
            leverLeft.enabled = false;
        }
        if (leverRight.enabled && Vector2.Distance(holderRight.position, rollerRight.position) < 1)
        {
            rollerRight.DOMoveY(holderRight.position.y, 0.3f).OnComplete(OpenRoom);
            leverRight.enabled = false;
        }
    }

    private void OpenRoom()
    {
        // The room opens once, after both levers are disabled, whichever roller's snap finishes
        // first after that.
        if (!opened && !leverLeft.enabled && !leverRight.enabled)
        {
            opened = true;
            gameObject.GetComponent<LevelController>().OpenRoom();
        }
    }
}
