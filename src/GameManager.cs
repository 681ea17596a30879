/*
 * Central game-state machine: other scripts call the public setters (GameIntro, CatchingTimming,
 * GamePlaying, PlayerWin, PlayerLose, StopGame), and Update then applies the matching handler
 * every frame. The handlers push states into the train (subway), the player controller and the
 * score display. Each handler except GameState_Catching runs again every frame while its state
 * holds, so the states it sets are re-sent; Catching runs once and drops to NONE. During PLAY it
 * also keeps the background music going and leapfrogs two terrain pieces ahead of the player.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public enum GAME_STATE{
		NONE,
		INTRO,
		CATCHING,
		PLAY,
		PLAYER_WIN,
		PLAYER_LOSE,
		STOP
	}

	public GAME_STATE game_state;

	private GameObject player_obj;

	private subway subway_script;
	private PlayerController player_script;
	private NumberManager_CShap number_script;

	public float terrain_length;
	public GameObject[] terrain_array;
	/// <summary>
	/// Number of terrain lengths laid so far; it starts at the array length minus one and grows
	/// each time the player passes a threshold.
	/// </summary>
	private float terrain_count;

	public AudioClip play_bgm;

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 30;
		Screen.SetResolution (800, 480, true);

		subway_script = GameObject.Find("/train").GetComponent<subway>();
		player_script = GameObject.Find("/player").GetComponent<PlayerController>();
		number_script = GameObject.Find("NumberManager").GetComponent<NumberManager_CShap>();

		player_obj = GameObject.FindGameObjectWithTag ("Player");

		terrain_count = terrain_array.Length - 1;
	}
	
	// Update is called once per frame
	void Update () {
		switch (game_state) {
			case GAME_STATE.INTRO: GameState_Intro(); break;
			case GAME_STATE.CATCHING: GameState_Catching(); break;
			case GAME_STATE.STOP: GameState_Stop(); break;
			case GAME_STATE.PLAY: GameState_Play(); break;
			case GAME_STATE.PLAYER_WIN: GameState_PlayerWin(); break;
			case GAME_STATE.PLAYER_LOSE: GameState_PlayerLose(); break;
		}
	}

	private void GameState_Intro(){
		subway_script.change_state (subway.SUBWAY_STATE.RUN);
		player_script.change_state (PlayerController.PLAYER_STATE.IDLE);
	}

	private void GameState_Catching(){
		subway_script.change_state (subway.SUBWAY_STATE.SLOW);
		player_script.change_state (PlayerController.PLAYER_STATE.SLOW);
		// Dropping to NONE makes the SLOW states a one-shot push; the player controller then moves
		// itself on from SLOW to CATCH.
		game_state = GAME_STATE.NONE;
	}

	private void GameState_Play(){
		sound_play (play_bgm);

		subway_script.change_state (subway.SUBWAY_STATE.PLAY);
		player_script.change_state (PlayerController.PLAYER_STATE.FIGHT);

		number_script.number_state = NumberManager_CShap.State.SHOW;

		// The player travels toward negative z. Example with terrain_length 1000 and two pieces:
		// count starts at 1, so the threshold is 100 - 1000 = -900. At z = -901 count becomes 2,
		// the piece with the larger z (the one already passed) jumps to z = -2000, and the next
		// threshold is -1900. Only entries 0 and 1 are compared and moved.
		if (player_obj.transform.position.z < 100 - terrain_length * terrain_count) {
						terrain_count ++;
						if (terrain_array [0].transform.position.z > terrain_array [1].transform.position.z) {
								terrain_array [0].transform.position = new Vector3 (terrain_array [0].transform.position.x, terrain_array [0].transform.position.y, -(terrain_length * terrain_count));
						} else {
								terrain_array [1].transform.position = new Vector3 (terrain_array [1].transform.position.x, terrain_array [1].transform.position.y, -(terrain_length * terrain_count));
						}
		}

	}

	private void GameState_PlayerWin(){
		number_script.number_state = NumberManager_CShap.State.HIDE;
		number_script.hideNumber ();

		// Unlike the lose branch, the win branch halts the train and its smoke; on a loss the
		// train stays in RUN.
		subway_script.change_state(subway.SUBWAY_STATE.STOP);
		player_script.change_state(PlayerController.PLAYER_STATE.LOSE);
		GameObject.Find("smoke").SendMessage ("stop");
		GameObject.Find ("add_force_button").collider.enabled = false;
		GameObject.Find ("add_force_button").renderer.enabled = false;
		GameObject.Find ("finger").renderer.enabled = false;
	}

	private void GameState_PlayerLose(){
		number_script.number_state = NumberManager_CShap.State.HIDE;
		number_script.hideNumber ();

		subway_script.change_state (subway.SUBWAY_STATE.RUN);
		player_script.change_state (PlayerController.PLAYER_STATE.LOSE);
		GameObject.Find ("add_force_button").collider.enabled = false;
		GameObject.Find ("add_force_button").renderer.enabled = false;
		GameObject.Find ("finger").renderer.enabled = false;
	}

	private void GameState_Stop() {
		audio.Pause ();
		subway_script.change_state (subway.SUBWAY_STATE.STOP);
		player_script.change_state (PlayerController.PLAYER_STATE.STOP);

	}

	/// <summary>
	/// Restarts only when nothing is playing or the clip differs, so calling this every frame from
	/// GameState_Play does not restart the music.
	/// </summary>
	private void sound_play(AudioClip new_sound){
		if (!audio.isPlaying || audio.clip != new_sound) {
				audio.clip = new_sound;
				audio.Play ();
		}

	}
	
	public void GamePlaying(){
		// Also used to resume from the pause menu, which is why it re-enables the UI camera that
		// GameIntro hid.
		GameObject.Find ("UI_Camera").camera.enabled = true;
		game_state = GAME_STATE.PLAY;
	}

	public void CatchingTimming(){
		game_state = GAME_STATE.CATCHING;
	}

	public void GameIntro(){
		GameObject.Find ("UI_Camera").camera.enabled = false;
		game_state = GAME_STATE.INTRO;
	}

	public void PlayerWin(){
		game_state = GAME_STATE.PLAYER_WIN;
	}

	public void PlayerLose(){
		game_state = GAME_STATE.PLAYER_LOSE;
	}

	public void StopGame(){
		// The pause menu itself is shown by result_view's OnStopMenu; GameState_Stop then freezes
		// audio, train and player each frame.
		game_state = GAME_STATE.STOP;
		GameObject.Find ("result_view").SendMessage ("OnStopMenu");
	}

	public bool isFinish(){
		// The train uses this to silence its running sound once either end state is reached.
		return game_state == GAME_STATE.PLAYER_WIN || game_state == GAME_STATE.PLAYER_LOSE;
	}

}
