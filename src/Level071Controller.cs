/*
 * Opens the room once every weight reports Valid, disabling their colliders first.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level071Controller : MonoBehaviour
{
    public Level071Weight[] weights;
    public LevelController controller;

    public void CheckPuzzle()
    {
        for(int i=0; i<weights.Length; i++)
        {
            if (!weights[i].Valid())
            {
                return;
            }
        }

        for(int i=0; i<weights.Length; i++)
        {
            weights[i].GetComponent<BoxCollider2D>().enabled = false;
        }

        controller.OpenRoom();
    }
}
