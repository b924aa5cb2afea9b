/*
 * Help state machine for the fifth level, with ten states matching the help Animator.
 */
using UnityEngine;
using MonsterLove.StateMachine;

public class Level005Help : HelpBehaviour {
	public enum States {
		PickupSpray, OpenTheHole, GoUnderwater, PickupSponge, SelectSpray, SelectSponge, SelectSpongeWithSpray, GoInside, CleanTheDoor, TapElevator
	}

	public Transform spray;
	public Transform sponge;
	public Transform hover;
	public Transform hole;
	public Transform spongeWithSpray;
	public Transform doorLock;
	public SubmarineHole holeController;
	public SubmarineHole underwaterHoleController;

	public override void Init(){
		Initialize<States> ();

		// UpdateSystem matches these strings to the Animator's state names, so renaming one on
		// either side breaks the match.
		SetStates (new []{"PickupSpray", "OpenTheHole", "GoUnderwater", "PickupSponge", "SelectSpray", "SelectSponge", "SelectSpongeWithSpray", "GoInside", "CleanTheDoor", "TapElevator"});
		// Both holes report the same way: going down sets the Animator's "Inside" bool to false
		// and going up sets it to true. The Animator therefore sees the latest move through either
		// hole.
		holeController.onGoDown = delegate {
			SetValue("Inside", false);
		};
		holeController.onGoUp = delegate {
			SetValue("Inside", true);
		};
		underwaterHoleController.onGoDown = delegate {
			SetValue("Inside", false);
		};
		underwaterHoleController.onGoUp = delegate {
			SetValue("Inside", true);
		};
	}
		
	void PickupSpray_Enter(){
	}
	void OpenTheHole_Enter(){
	}
	void GoUnderwater_Enter(){
	}
	void PickupSponge_Enter(){
	}
	void GoInside_Enter(){
	}
	void SelectSpray_Enter(){
	}
	void SelectSponge_Enter(){
	}
	void SelectSpongeWithSpray_Enter(){
	}
	void CleanTheDoor_Enter(){
	}

	void TapElevator_Enter(){
	}

}
