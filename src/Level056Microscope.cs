/*
 * A molecule-fitting view over a set of holders. Dropped molecules are matched to a holder by
 * distance, and once every holder has the right type the table is told to fill the bottle and the
 * view scales away.
 */
using UnityEngine;
using DG.Tweening;

public class Level056Microscope : MonoBehaviour {

    public Level056MoleculeHolder[] holders;
    public LevelController controller;
    public Level056Table table;

    public Level056MoleculeHolder GetHolder(Transform moleculePosition) {

        for(int i = 0; i < holders.Length; ++i) {

            // Strictly less than 0.35 units; the first holder in array order wins.
            if(Vector2.Distance(holders[i].transform.position, moleculePosition.position) < 0.35f) {

                return holders[i];

            }

        }

        return null;

    }

    public void CheckPuzzle() {

        // One empty or wrong holder stops the check.
        for(int i = 0; i < holders.Length; ++i) {

            if(!holders[i].ValidMoleculeInserted()) {

                return;

            }

        }

        table.PerformChemical();
        Hide();

    }

    public void Show() {

        transform.DOScale(1f, 0.5f).SetEase(Ease.InOutSine);

    } 

    public void Hide() {

        transform.DOScale(0f, 0.5f).SetEase(Ease.InOutSine);

    }

}
