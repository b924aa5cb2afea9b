/*
 * On start, shows the help whose ID is set in helpID, through Master.
 */
using UnityEngine;

public class LevelMasterController : MonoBehaviour {
	public string helpID;
	void Start () {
		Master.Instance.Show (helpID);
	}
}
