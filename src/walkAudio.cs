/*
 * An animator state behaviour that refreshes the player's footstep audio whenever its state is
 * entered.
 */
using UnityEngine;

public class walkAudio: StateMachineBehaviour {

    Movement3 playerScript; 

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

        // Runs on every state entry, finding the object tagged Player and taking its Movement3
        // each time. PlayWalkAudio then starts or stops the footstep clip depending on input and
        // grounding.
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Movement3>();
        Debug.Log("test");
        playerScript.PlayWalkAudio();
    }
	
	

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	void OnStateUpdate () {
		
	}

}
