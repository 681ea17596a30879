/*
 * Plays the player's named animation clips on request and records the last clip name. stop_ani
 * freezes that clip by zeroing its speed, so it needs one of the play methods to have run first.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour {

	private string current_animation_string;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		
	}

	public void idle_ani(){
		animation.Play("idle");
		current_animation_string = "idle";
	}

	public void catch_ani(){
		animation["catch"].normalizedSpeed = 0.6f;
		animation.Play("catch");
		current_animation_string = "catch";
	}
	
	public void fight1_ani(){
		// Fight clips run at 5× speed and catch at 0.6×; the speed is set before Play on each
		// call.
		animation ["fight1"].normalizedSpeed = 5f;
		animation.Play("fight1");
		current_animation_string = "fight1";
	}

	public void fight2_ani(){
		animation ["fight2"].normalizedSpeed = 5f;
		animation.Play("fight2");
		current_animation_string = "fight2";
	}

	public void fight3_ani(){
		animation ["fight3"].normalizedSpeed = 5f;
		animation.Play("fight3");
		current_animation_string = "fight3";
	}

	public void die_ani(){
		animation.Play("die");
		current_animation_string = "die";
	}

	public void stop_ani(){
		animation [current_animation_string].normalizedSpeed = 0f;
	}
}
