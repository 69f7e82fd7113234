using UnityEngine;

public class LogoMusic : StateMachineBehaviour {
    GameObject LogoGO;

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
	    LogoGO = GameObject.FindWithTag("LogoTag");

        // Adds a new AudioSource each time this state is entered, and this code never removes it.
        AudioSource AS = LogoGO.AddComponent<AudioSource>();

        AS.clip = Resources.Load<AudioClip>("logo");
        AS.loop = false;
        AS.Play();
	}
}
