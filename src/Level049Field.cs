/*
 * Checks a gear puzzle made of shafts and finishes it when solved. Dropped cogs can be matched to
 * the nearest shaft through FindShaftForCog. When CheckPuzzle finds every shaft holding a cog of
 * its required size, all cogs are frozen and spun, and the field shrinks over 5 s, hides itself
 * and opens the room.
 */
using UnityEngine;

public class Level049Field : MonoBehaviour {

    public Level049Shaft[] shafts;
    /// <summary>
    /// Public, but Start overwrites it with OnPuzzleHidden, which the closing tween calls.
    /// </summary>
    public System.Action onPuzzleHidden;

    public LevelController controller;
    public AudioClip gearsSound;

    private void Start() {

        onPuzzleHidden = OnPuzzleHidden;

    }

    private void OnPuzzleHidden() {

        gameObject.SetActive(false);
        controller.OpenRoom();

    }

    /// <summary>
    /// Returns the first shaft, in array order, whose centre lies within 0.4 units in x and y of
    /// the cog; null when none is that close. A cog at distance 0.4 still counts.
    /// </summary>
    public Level049Shaft FindShaftForCog(Transform cogTransform) {

        for(int i = 0; i < shafts.Length; ++i) {

            if(Vector2.Distance(shafts[i].gameObject.transform.position, cogTransform.position) <= 0.4f){

                return shafts[i];

            }

        }

        return null;

    }

    /// <summary>
    /// Returns at the first shaft without its required cog, so nothing happens until all are right.
    /// </summary>
    public void CheckPuzzle() {

        for(int i = 0; i < shafts.Length; ++i) {

            if(!shafts[i].IsRequiredCogPlaced()) {

                return;

            }

        }

        for (int i = 0; i < shafts.Length; ++i) {

            // Disabling each cog's collider keeps the player from moving cogs while the solved
            // animation runs.
            shafts[i].GetCog().gameObject.GetComponent<Collider2D>().enabled = false;
            // Each cog turns by its own shaft's rotateBy degrees about z, in step with the 5 s
            // shrink below.
            LeanTween.rotate(shafts[i].GetCog().gameObject, new Vector3(0f, 0f, shafts[i].rotateBy), 5f);

        }

        LeanTween.scale(gameObject, new Vector3(0f, 0f, 0f), 5f).setEase(LeanTweenType.easeInExpo).setOnComplete(onPuzzleHidden);
        AudioManager.Instance.PlaySound(gearsSound);

    }

}
