using UnityEngine;

public class add_force_button_ani : MonoBehaviour {

	public Material button_1;
	public Material button_2;
	public float change_time;
	private float current_time;
	private bool check;
	private bool stop;

	// Use this for initialization
	void Start () {
		check = false;
		stop = false;
	}
	
	// Update is called once per frame
	void Update () {
		// The timer keeps running while stopped, so the first swap after a restart can come at
		// once.
		current_time += Time.deltaTime;
		if (!stop) {
			if (current_time >= change_time) {
				// Alternates the two materials every change_time seconds to make the button blink.
				if (check) {
						renderer.material = button_1;
				} else {
						renderer.material = button_2;
				}
				current_time = 0;
				check = !check;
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
