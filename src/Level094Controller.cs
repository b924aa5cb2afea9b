/*
 * Holds one flag, which the panel sets once the battery's fade-in ends.
 */
using DG.Tweening;
using UnityEngine;

public class Level094Controller : MonoBehaviour {

	public bool batteryPlaced;
}
