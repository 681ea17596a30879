/*
 * Drives the intro cut-scene as a small state machine polled each frame. Num1 plays the "cut_1"
 * animation on 1_Camera and parks in ING, and while in ING changeCamera acts on whichever step
 * pre_camera_action recorded. Later steps advance only when another script sets camera_action to
 * ING, which the train's trigger checkpoints do. Control thus moves from 1_Camera to 2_Camera to
 * 3_Camera to Main Camera and ends in NONE.
 */
using UnityEngine;

public class CameraAnimation : MonoBehaviour {

	public enum CAMERA_ACTION{
		Num1,
		Num2,
		Num3,
		ING,
		NONE
	}

	public CAMERA_ACTION camera_action;
	/// <summary>
	/// Remembers which step put the machine into ING, because ING itself carries no step;
	/// changeCamera switches on this value.
	/// </summary>
	private CAMERA_ACTION pre_camera_action;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		switch (camera_action) {
			case CAMERA_ACTION.Num1 : 
				GameObject.Find("1_Camera").animation.Play("cut_1");
				camera_action = CAMERA_ACTION.ING;
				pre_camera_action = CAMERA_ACTION.Num1;
				break;
			case CAMERA_ACTION.Num2 : 
				pre_camera_action = CAMERA_ACTION.Num2;
				break;
			case CAMERA_ACTION.Num3 : 
				pre_camera_action = CAMERA_ACTION.Num3;
				break;
			case CAMERA_ACTION.ING : 
					changeCamera ();
				break;
		}
	}

	private void changeCamera(){
		switch (pre_camera_action) {
		case CAMERA_ACTION.Num1 : 
			// Polled every frame until the clip ends; only then does the skybox follow the player
			// and the intro game state begin.
			if (!GameObject.Find("1_Camera").animation.IsPlaying("cut_1")) {
					GameObject.Find("skybox").transform.parent = GameObject.Find("player").transform;
					GameObject.Find ("1_Camera").GetComponent<Camera> ().enabled = false;
					GameObject.Find ("2_Camera").GetComponent<Camera> ().enabled = true;
					camera_action = CAMERA_ACTION.Num2;
					GameObject.Find("GameManager").GetComponent<GameManager>().GameIntro();
				}
			break;
		case CAMERA_ACTION.Num2 : 
			GameObject.Find ("2_Camera").GetComponent<Camera> ().enabled = false;
			GameObject.Find ("3_Camera").GetComponent<Camera> ().enabled = true;
			camera_action = CAMERA_ACTION.Num3;
			break;
		case CAMERA_ACTION.Num3 : 
			// The angle is -10 × 2π / 360 ≈ -0.175, a 10-degree turn written in radians.
			GameObject.Find("skybox").transform.RotateAround(Vector3.up, -10 * 2 * Mathf.PI / 360);
			GameObject.Find ("3_Camera").GetComponent<Camera> ().enabled = false;
			GameObject.Find ("Main Camera").GetComponent<Camera> ().enabled = true;
			camera_action = CAMERA_ACTION.NONE;

			break;
		default :
				break;
				
			}
	}
}
