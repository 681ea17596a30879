/*
 * Blinks its renderer between two materials every change_time seconds, with a pause switch that
 * the pause menu uses.
 */
using UnityEngine;

public class add_force_button_ani : MonoBehaviour {

	public Material button_1;
	public Material button_2;
	public float change_time;
	private float current_time;
	private bool showing_button_2;
	private bool stop;

	// Use this for initialization
	void Start () {
		showing_button_2 = false;
		stop = false;
	}
	
	// Update is called once per frame
	void Update () {
		// The timer keeps running while stopped, so after restart_animation the swap happens at
		// once if change_time has already passed.
		current_time += Time.deltaTime;
		if (!stop) {
			if (current_time >= change_time) {
				if (showing_button_2) {
						renderer.material = button_1;
				} else {
						renderer.material = button_2;
				}
				current_time = 0;
				showing_button_2 = !showing_button_2;
			}
		}
	}

	public void stop_animation(){
		stop = true;
	}

	public void restart_animation(){
		stop = false;
	}

}
