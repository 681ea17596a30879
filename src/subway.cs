/*
 * Moves the train and drives its animation, smoke, sparks and sound from a state set by
 * GameManager, and reports back to GameManager and the cut-scene through trigger checkpoints. In
 * PLAY it also drains the shared power gauge at a fixed interval and sounds the horn while the
 * player's side of the gauge is high. Running sounds are held off while the isBackground
 * preference reads "AD_SHOW".
 */
using UnityEngine;

public class subway : MonoBehaviour {
	
	public enum SUBWAY_STATE {
		IDLE,
		SLOW, 
		RUN,
		STOP,
		PLAY
	}

	public float velocity;
	public int subway_power;
	public GameObject animation_object;

	public AudioClip train_blow;
	public AudioClip train_horn;
	public AudioClip move_train;
	public AudioClip slow_motion;

	public GameObject spark;
	public GameObject spark2;

	private SUBWAY_STATE subway_state;
	private float current_time;
	private float horn_time;

	public particle_smoke smoke;

	// Use this for initialization
	void Start () {
		smoke.SendMessage ("train_blow");
		audio.PlayOneShot (train_blow);
		// Starting at 5, past the 3-second gap, lets the first horn sound as soon as the gauge
		// ratio qualifies.
		horn_time = 5f;
	}
	
	// Update is called once per frame
	void Update () {

		switch(subway_state){
			case SUBWAY_STATE.IDLE: 
				animation_object.SendMessage("stop_ani"); 
				spark.particleEmitter.emit = false;
				spark2.particleEmitter.emit = false;
				break;
			case SUBWAY_STATE.STOP: 
				animation_object.SendMessage("stop_ani"); 
				audio.Pause ();
				smoke.SendMessage("stop");
				spark.particleEmitter.emit = false;
				spark2.particleEmitter.emit = false;
				break;
			case SUBWAY_STATE.RUN: 
				animation_object.SendMessage("run_ani"); 
				smoke.SendMessage("train_run");
				transform.position += transform.forward * velocity * Time.deltaTime;
				if(GameObject.Find("GameManager").GetComponent<GameManager>().isFinish()){
					audio.Stop ();
				}
				else{
					string isBackground = PlayerPrefs.GetString("isBackground");
				
					if(!isBackground.Equals("AD_SHOW")){
						sound_play(move_train);
					}
					else{
						audio.Stop();
					}
				}

				spark.particleEmitter.emit = false;
				spark2.particleEmitter.emit = false;

				break;
			case SUBWAY_STATE.SLOW: 
				animation_object.SendMessage("slow_ani");
				// SLOW moves at a tenth of velocity.
				transform.position += transform.forward * velocity / 10 * Time.deltaTime; 
				string current_background = PlayerPrefs.GetString("isBackground");
				
				if(!current_background.Equals("AD_SHOW")){
					sound_play(slow_motion);
				}
				else{
					audio.Stop();
				}

				break;
			case SUBWAY_STATE.PLAY: 
				animation_object.SendMessage("run_ani");
				current_time += Time.deltaTime;
				horn_time += Time.deltaTime;
				// At the 30 fps target each frame adds about 0.033 s, so the threshold is passed
				// every second frame and the drain runs about 15 times per second.
				if(current_time > 0.05f){
								Power_gauge_bar GUIscript = GameObject.FindWithTag("GUI").GetComponent<Power_gauge_bar>();
								GUIscript.addforce(-subway_power);
								current_time = 0;

								float max = GUIscript.MAX_POWER;
								float cur = GUIscript.current_power;
								float power_ratio = cur / max;

								// The horn plays when the player holds at least 80% of the gauge
								// and at least 3 seconds have passed since the last horn.
								if (power_ratio >= 0.8f) {
									if(horn_time >= 3f){
									audio.PlayOneShot (train_horn);
									horn_time = 0;
									}
								}

				}

				spark.particleEmitter.emit = true;
				spark2.particleEmitter.emit = true;

				smoke.SendMessage("train_run");

				// Moving
				transform.position += transform.forward * velocity * Time.deltaTime;

				sound_play(move_train);
				break;
		}
	}

	private void sound_play(AudioClip new_sound){
		if (!audio.isPlaying || audio.clip != new_sound) {
						audio.clip = new_sound;
						audio.Play ();
		}
	}

	public void change_state(SUBWAY_STATE new_state) {
		subway_state = new_state;
	}

	private void OnTriggerEnter(Collider hit){

		if (hit.transform.tag.Equals ("catch")) {
			// Deactivating the checkpoint keeps it from firing again.
			hit.gameObject.active = false;
			GameObject.Find("/GameManager").GetComponent<GameManager>().CatchingTimming ();
		}
		else if(hit.transform.name.Equals("2_camera_check")){
			hit.gameObject.active = false;
			
			// CameraAnimation's recorded step decides which camera switch this ING performs.
			GameObject.Find("/camera cut scene").GetComponent<CameraAnimation>().camera_action = CameraAnimation.CAMERA_ACTION.ING;
		}
		else if(hit.transform.name.Equals("3_camera_check")){
			hit.gameObject.active = false;
			
			GameObject.Find("/camera cut scene").GetComponent<CameraAnimation>().camera_action = CameraAnimation.CAMERA_ACTION.ING;
		}
	}

}
