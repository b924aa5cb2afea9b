/*
 * Holds at most one cog and reports whether that cog has the size this shaft needs.
 */
using UnityEngine;

public class Level049Shaft : MonoBehaviour {

    public int requiredSize;
    public float validSizeCogRotation;
    public float rotateBy;

    private Level049Cog cog;

    public Level049Cog GetCog() {

        return cog;

    }

    public void SetCog(Level049Cog targetCog) {

        cog = targetCog;

    }

    /// <summary>
    /// False while no cog is set or its size differs from requiredSize; for example, a size 3 cog
    /// on a shaft requiring 2 fails.
    /// </summary>
    public bool IsRequiredCogPlaced() {

        if (cog == null || cog.size != requiredSize) {

            return false;
        }

        return true;

    }

}
