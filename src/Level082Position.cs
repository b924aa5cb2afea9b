using UnityEngine;

/// <summary>
/// This is one slot of a circle. figure is the transform parented here, and the controller keeps it
/// matched to currentType.
/// </summary>
public class Level082Position : MonoBehaviour {
    
    // current figure type
    public Level082Controller.Type currentType;

    // required figure type
    public Level082Controller.Type requiredType;

    // current transform
    public Transform figure;
}
