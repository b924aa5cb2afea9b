/*
 * Help state machine for the second level. Init registers five state names that match the help
 * Animator's states, in States enum order, and every enter handler is empty.
 */
using UnityEngine;
using MonsterLove.StateMachine;

public class Level002Help : HelpBehaviour {
	public enum States {
		DragCarpet, PickupTheKey, SelectTheKey, UseTheKey, TapOnElevator
	}

	public Transform carpet;
	public Transform key;
	public Transform doorLock;

	public override void Init(){
		Initialize<States> ();

		SetStates (new []{"DragCarpet", "PickupTheKey", "SelectTheKey", "UseTheKey", "TapOnElevator"});
	}

	// States
	void DragCarpet_Enter(){
	}
	void PickupTheKey_Enter(){
	}
	void SelectTheKey_Enter(){
	}
	void UseTheKey_Enter(){
	}
	void TapOnElevator_Enter(){
	}
}
