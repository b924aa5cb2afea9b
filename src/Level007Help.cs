/*
 * Help state machine for the seventh level, with ten states matching the help Animator. Init hooks
 * the two hole controllers to Animator bools: opening the top hole sets "HoleOpened", going down
 * through it clears "OnTop", and coming up through the bottom hole sets "OnTop" again.
 */
using UnityEngine;
using MonsterLove.StateMachine;

public class Level007Help : HelpBehaviour {
	public enum States {
		PickupHammer, OpenHole, GoDown, SelectHammer, BreakBarrel, PickupLever, SelectLever, TapLever, GoUp, TapElevator
	}

	public Transform hammer;
	public Transform holeTop;
	public Transform holeBottom;
	public Transform barrel;
	public Transform leverEntity;
	public Transform lever;
	public MagicHole topHoleController;
	public MagicHole bottomHoleController;

	public override void Init(){
		Initialize<States> ();

		SetStates (new []{"PickupHammer", "OpenHole", "GoDown", "SelectHammer", "BreakBarrel", "PickupLever", "SelectLever", "TapLever", "GoUp", "TapElevator"});

		topHoleController.onOpened = delegate {
			// Nothing here resets HoleOpened, so it stays true once set.
			SetValue ("HoleOpened", true);
		};
		topHoleController.onGoDown = delegate {
			SetValue ("OnTop", false);
		};
		bottomHoleController.onGoUp = delegate {
			SetValue ("OnTop", true);
		};
	}
	// States
	void PickupHammer_Enter(){
	}
	void OpenHole_Enter(){
	}
	void GoDown_Enter(){
	}
	void SelectHammer_Enter(){
	}
	void BreakBarrel_Enter(){
	}
	void PickupLever_Enter(){
	}
	void SelectLever_Enter(){
	}
	void TapLever_Enter(){
	}
	void GoUp_Enter(){
	}
	void TapElevator_Enter(){
	}
}
