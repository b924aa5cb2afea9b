/*
 * Base for per-level help state machines that follow an Animator on the same object. Awake gets
 * that Animator and lets the subclass register its states in Init. UpdateSystem then switches to
 * whichever registered name matches the Animator's current layer-0 state.
 */
using UnityEngine;
using MonsterLove.StateMachine;

public abstract class HelpBehaviour : StateBehaviour {
	[System.Serializable]
	public struct Requirement {
		public string name;
		public bool value;
	}

	// Controller
	string[] states;
	Animator helpController;
	int currentStateHash;

	public abstract void Init ();

	void Awake(){
		helpController = gameObject.GetComponent<Animator> ();
		// Init must call SetStates, because UpdateSystem loops over states.
		Init ();
		UpdateSystem ();
	}
	public void SetStates(string[] targetStates){
		states = targetStates;
	}

	public void SetValue(string name, bool value){
		helpController.SetBool (name, value);
	}
	public bool GetValue(string name){
		return helpController.GetBool (name);
	}

	protected void UpdateSystem(){
		AnimatorStateInfo currentState = helpController.GetCurrentAnimatorStateInfo (0); 
		currentStateHash = currentState.GetHashCode ();
		for (var i = 0; i < states.Length; i++) {
			if (currentState.IsName (states [i])) {

				ChangeState (GetStateByName (states [i]));
			}
		}

	}

	void Update(){
	}
}
