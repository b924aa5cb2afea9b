/*
 * Help state machine for the sixth level. Init registers seven state names that UpdateSystem
 * matches against the help Animator's current state, and every enter handler is empty.
 */
using UnityEngine;
using MonsterLove.StateMachine;

public class Level006Help : HelpBehaviour {
	public enum States {
		DragCanon, PickupMathes, PickupBall, SelectBall, TapCanon, SelectMathes, TapElevator
	}

	public Transform canon;
	public Transform matches;
	public Transform ball;

	public override void Init(){
		Initialize<States> ();

		SetStates (new []{"DragCanon", "PickupMathes", "PickupBall", "SelectBall", "TapCanon", "SelectMathes", "TapElevator"});
	}
	// States
	void DragCanon_Enter(){
	}
	void PickupMathes_Enter(){
	}
	void PickupBall_Enter(){
	}
	void SelectBall_Enter(){
	}
	void TapCanon_Enter(){
	}
	void SelectMathes_Enter(){
	}
	void TapElevator_Enter(){
	}
}
