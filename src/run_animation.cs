using UnityEngine;

public class run_animation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		
	}

	/// <summary>
	/// Pauses run in place; run_ani and slow_ani set the speed again before playing.
	/// </summary>
	void stop_ani(){
				animation["run"].normalizedSpeed = 0;
		}

	void run_ani(){
		animation["run"].normalizedSpeed = 10;
		animation.Play("run");
	}


	void slow_ani() {
		animation["run"].normalizedSpeed = 1;
		animation.Play("run");
	}
}
