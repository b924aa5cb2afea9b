/*
 * Help state machine for the fourth level, with three states matching the help Animator; its enter
 * handlers are empty.
 */
using UnityEngine;
using MonsterLove.StateMachine;

public class Level004Help : HelpBehaviour {
	public enum States {
		TapOnBox, HoldOnBox, TapOnElevator
	}
	public Transform box;

	public override void Init(){
		Initialize<States> ();
		SetStates (new []{"TapOnBox", "HoldOnBox", "TapOnElevator"});
	}

	void TapOnBox_Enter(){
	}
	void HoldOnBox_Enter(){
	}
	void TapOnElevator_Enter(){
	}
}
