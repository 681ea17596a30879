/*
 * Runs the player's per-frame behaviour from a state set by GameManager, or by itself for SLOW to
 * CATCH: waiting for the train, latching on, fighting it with taps, and dying. While fighting it
 * derives the score from distance travelled and picks a fight animation from the shared power
 * gauge. It also routes taps on the force button or the stop button, and reports the end of the
 * game to GameManager and result_view by name.
 */
using UnityEngine;


public class PlayerController : MonoBehaviour {

	public enum PLAYER_STATE {
		IDLE,
		SLOW,
		CATCH,
		FIGHT,
		WIN,
		LOSE,
		STOP
	}

	private PLAYER_STATE player_state;
	public int player_power;
	public GameObject catch_target;

	private GameObject player_animation;
	private GameObject game_manager;
	private bool show_die_ani;

	public GameObject right_smoke;
	public GameObject left_smoke;

	// Use this for initialization
	void Start () {
		// Resets the preference flags that subway and result_view read at the start of each scene.
		PlayerPrefs.SetString ("ad_refresh", string.Empty);
		game_manager = GameObject.Find ("GameManager");
		player_animation = GameObject.Find ("mouse");
		player_state = PLAYER_STATE.IDLE;

		PlayerPrefs.SetString ("isBackground", "false");

	}
	
	// Update is called once per frame
	void Update () {
		switch (player_state) {
			case PLAYER_STATE.IDLE: idle_state();break;
			case PLAYER_STATE.FIGHT: fight_state();break;
			case PLAYER_STATE.SLOW: slow_motion();break;
			case PLAYER_STATE.CATCH: catch_state();break;
			case PLAYER_STATE.WIN: player_animation.SendMessage("die_ani");
									right_smoke.particleEmitter.emit = false;
									left_smoke.particleEmitter.emit = false;break;
			case PLAYER_STATE.LOSE: die_state();break;
			case PLAYER_STATE.STOP: player_animation.SendMessage("stop_ani");break;
		}
	}

	void idle_state(){
		player_animation.SendMessage ("idle_ani");
		if(catch_target.transform.position.z <= 0){
			// Once the train passes z = 0 the player is placed 5 units behind it and parented to
			// it, so it moves with the train from then on. GamePlaying switches the game to PLAY,
			// whose handler sets this state to FIGHT.
			transform.position = new Vector3(transform.position.x, transform.position.y, catch_target.transform.position.z - 5);
			transform.parent = catch_target.transform;
			game_manager.GetComponent<GameManager>().GamePlaying();
			string isBackground = PlayerPrefs.GetString("isBackground");
			if(isBackground.Equals("true")){
				PlayerPrefs.SetString ("isBackground", "false");
			}
		}
	}

	void catch_state(){
		if(catch_target.transform.position.z <= 0){
			transform.position = new Vector3(transform.position.x, transform.position.y, catch_target.transform.position.z - 5);
			transform.parent = catch_target.transform;
			game_manager.GetComponent<GameManager>().GamePlaying();
			string isBackground = PlayerPrefs.GetString("isBackground");
			if(isBackground.Equals("true")){
					PlayerPrefs.SetString ("isBackground", "false");
			}
		}
	}

	void fight_state() {

		right_smoke.particleEmitter.emit = true;
		left_smoke.particleEmitter.emit = true;

		// Distance is the negated, truncated z: at z = -1234.7 the cast gives -1234 and the score
		// shown is 1234. Past -90000 the game is lost.
		int cur_position = (int)transform.position.z;

		if (cur_position < -90000) {
				GameObject.Find ("GameManager").GetComponent<GameManager> ().PlayerLose ();
				GameObject.Find ("result_view").SendMessage ("OnPlayerLose");
		}

		// for score
		GameObject.Find ("NumberManager").GetComponent<NumberManager_CShap>().SetNumber (-cur_position);


		// for fight animation
		float max = GameObject.Find ("GUI").GetComponent<Power_gauge_bar> ().MAX_POWER;
		float cur = GameObject.Find ("GUI").GetComponent<Power_gauge_bar> ().current_power;
		// Example: current_power 30 of MAX_POWER 100 gives 0.3, below 0.35, so fight3 plays; 80 of
		// 100 picks fight2; 50 picks fight1.
		float power_ratio = cur / max;

		if (power_ratio > 0.75f) {
			player_animation.GetComponent<PlayerAnimation>().fight2_ani();
		} else if (power_ratio < 0.35f) {
			player_animation.GetComponent<PlayerAnimation>().fight3_ani();
		} else {
			player_animation.GetComponent<PlayerAnimation>().fight1_ani();
		}

		if (isTabGesture ()) {
			// Only a touch that began this frame counts, so holding a finger down adds force once.
			Ray ray = Camera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, Mathf.Infinity)){
				if(hit.transform.tag.Equals("button")){
					Power_gauge_bar GUIscript = GameObject.FindWithTag("GUI").GetComponent<Power_gauge_bar>();
					GUIscript.addforce(player_power);
				}
				else if(hit.transform.name.Equals("stop")){
					game_manager.GetComponent<GameManager>().StopGame();
				}
			}
		}
		
		if (Input.GetKey (KeyCode.Menu)) {
			game_manager.GetComponent<GameManager>().StopGame();
		}
	}

	void die_state(){
		// show_die_ani makes the death setup run once, although LOSE is handled every frame;
		// unparenting lets the train move on without the player.
		if (show_die_ani) {
					
				} else {
					player_animation.SendMessage ("die_ani");
					transform.parent = null;
					show_die_ani = true;
					right_smoke.particleEmitter.emit = false;
					left_smoke.particleEmitter.emit = false;
			}
	}

	void slow_motion(){
		player_animation.SendMessage ("catch_ani");
		// The catch animation starts once, then CATCH waits for the train to reach z = 0.
		player_state = PLAYER_STATE.CATCH;
	}

	private bool isTabGesture() {
		return Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began;
	}

	public void change_state(PLAYER_STATE new_state) {
		player_state = new_state;
	}


}
