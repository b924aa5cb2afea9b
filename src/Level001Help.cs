/*
 * Help state machine for the first level, with two states whose names match the help Animator's
 * states; both enter handlers are empty.
 */
using UnityEngine;

using MonsterLove.StateMachine;


public class Level001Help : HelpBehaviour {
	public enum States {
		TapButton, TapElevator
	}

	public Transform buttonTransform;
	
	// States variables
	bool buttonPressed;



	public override void Init () {
		Initialize<States> ();

		SetStates (new []{"TapButton", "TapElevator"});
	}
	// Button
	void TapButton_Enter(){
	}
	void TapElevator_Enter(){
	}
}
