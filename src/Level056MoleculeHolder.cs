/*
 * A slot in the microscope that requires one molecule type and knows the molecule now in it.
 */
using UnityEngine;

public class Level056MoleculeHolder : MonoBehaviour {

    public Level056Molecule.Type requiredType;
    public Level056Molecule currentMolecule;

    /// <summary>
    /// False while empty or holding a molecule of another type.
    /// </summary>
    public bool ValidMoleculeInserted() {

        if(currentMolecule != null && currentMolecule.type == requiredType) {

            return true;

        } else {

            return false;

        }

    }

}
