/*
 * Help state machine for the third level, with six states matching the help Animator. Init also
 * hooks the clock's past and future callbacks to the Animator's "InPast" bool, so the Animator can
 * follow which way the clock switched last.
 */
using UnityEngine;
using MonsterLove.StateMachine;

public class Level003Help : HelpBehaviour {
	public enum States {
		TapOnClock, PickTheScrap, SelectTheScrap, TapOnLeftSide, TapOnRightSide, TapOnElevator
	}

	public Transform clock;
	public Transform scrap;
	public Transform leftDoor;
	public Transform rightDoor;
	public IndustrialClock clockController;

	public override void Init(){
		Initialize<States> ();

		SetStates (new []{"TapOnClock", "PickTheScrap", "SelectTheScrap", "TapOnLeftSide", "TapOnRightSide", "TapOnElevator"});

		clockController.onGoPast = delegate {
			SetValue("InPast", true);
		};
		clockController.onGoFuture = delegate {
			SetValue("InPast", false);
		};
	}

	// States
	void TapOnClock_Enter(){
	}
	void PickTheScrap_Enter(){
	}
	void SelectTheScrap_Enter(){
	}
	void TapOnLeftSide_Enter(){
	}
	void TapOnLeftSide_Exit(){
	}
	void TapOnRightSide_Enter(){
	}
	void TapOnRightSide_Exit(){
	}
	void TapOnElevator_Enter(){
	}
}
