/*
 * Plays the ResultTransition animation on this object's Animator when Transition is called.
 */
using UnityEngine;

public class UITransitionManager : MonoBehaviour {
	public Animator anim;

	// Use this for initialization
	void Start () {
		// Replaces any Animator assigned in the Inspector with this object's own.
		anim = GetComponent<Animator>();
	}
	
	public void Transition () {
		anim.Play("ResultTransition");
	}
}
