/*
 * Opens the room once every arrow reports its valid angle, then disables each arrow component and
 * this controller. The first invalid arrow ends the check early.
 */
using UnityEngine;

public class Level017Controller : MonoBehaviour
{
    public Level017Arrow[] arrows;

    public void CheckCombination()
    {
        foreach (Level017Arrow arrow in arrows)
        {
            if (!arrow.IsValid())
            {
                return;
            }
        }
        foreach (Level017Arrow arrow in arrows)
        {
            arrow.enabled = false;
        }
        gameObject.GetComponent<LevelController>().OpenRoom();
        enabled = false;
    }
}
