/*
 * Message handlers for the train's smoke emitter, called by name through SendMessage from subway
 * and GameManager: a strong initial puff, continuous running smoke, and off.
 */
using UnityEngine;
using System.Collections;

public class particle_smoke : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}

	private IEnumerator train_blow(){
		particleEmitter.enabled=true;
		particleEmitter.localVelocity = new Vector3(0, 80, 0);
		yield return new WaitForSeconds(1.5f);
		particleEmitter.localVelocity = new Vector3(0, 10, 0);
	}

	private void train_run(){
		particleEmitter.enabled = true;
		// Skips reassigning the force when it is already set, since train_run arrives every frame.
		if(GetComponent<ParticleAnimator>().force.z!=80){
			GetComponent<ParticleAnimator>().force = new Vector3(0, -10, 80);
		}
	}

	private void stop(){
		particleEmitter.enabled = false;
	}
}
