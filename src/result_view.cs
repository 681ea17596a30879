/*
 * Shows the end-of-game and pause overlays and handles taps on them. OnPlayerWin, OnPlayerLose and
 * OnStopMenu arrive by SendMessage, and each sets isStop so Update starts raycasting touches. The
 * end handlers also set isEnding, which is the only case where tapping dark_window returns to the
 * title. Resume undoes the pause overlay and hands control back to GameManager.
 */
using UnityEngine;
using System.Collections;

public class result_view : MonoBehaviour {
	
	public Material stop_menu;

	public AudioClip win_sound;
	public AudioClip fail_sound;
	public AudioClip button_down_sound;

	public NumberManager_CShap score_number;

	public GameObject score_M;
	public GameObject best_score_ui;

	public add_force_button_ani button_ani_script;
	public add_force_button_ani finger_ani_script;

	/// <summary>
	/// isEnding separates the end screens from the pause menu; isStop gates all touch handling in
	/// Update.
	/// </summary>
	private bool isEnding;
	private bool isStop;

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		if (isStop ==  true && isTabGesture()) {
				Ray ray = Camera.mainCamera.ScreenPointToRay (Input.GetTouch (0).position);
				RaycastHit hit;
				
				if (Physics.Raycast (ray, out hit, Mathf.Infinity)) {
						print ("hit : " + hit.transform.name);
						if (hit.transform.name.Equals ("dark_window")) {
								if (isEnding == true) {
										PlayerPrefs.SetString ("ad_refresh", string.Empty);
										Application.LoadLevel ("Main_Title");
								}
						} else if (hit.transform.name.Equals ("restart")) {
								// Restart reloads the play scene rather than resetting state in
								// place.
								PlayerPrefs.SetString ("isBackground", "false");
								audio.PlayOneShot (button_down_sound);
								Application.LoadLevel ("Game_Play");
						} else if (hit.transform.name.Equals ("resume")) {
								PlayerPrefs.SetString ("isBackground", "false");
								audio.PlayOneShot (button_down_sound);
								isStop = false;
								GameObject.Find ("dark_window").renderer.enabled = false;
								this.renderer.enabled = false;
								// Returns the menu to x = -1, undoing OnStopMenu's move to x = 6.
								GameObject.Find ("stop_menu").transform.localPosition = new Vector3 (-1, 0, 0);
								GameObject.Find ("GameManager").GetComponent<GameManager> ().GamePlaying ();
								button_ani_script.restart_animation();
								finger_ani_script.restart_animation();
						} else if (hit.transform.name.Equals ("title")) {
								PlayerPrefs.SetString ("isBackground", "false");
								audio.PlayOneShot (button_down_sound);
								PlayerPrefs.SetString ("ad_refresh", string.Empty);
								Application.LoadLevel ("Main_Title");
						}
				}
		}
	}
	
	IEnumerator OnPlayerWin(){
		yield return new WaitForSeconds (1);

		isStop = true;
		isEnding = true;
		GameObject.Find ("GameManager").audio.Stop ();
		audio.PlayOneShot (win_sound);
		GameObject.Find ("dark_window").collider.enabled = true;
		GameObject.Find ("dark_window").renderer.enabled = true;
		GameObject.Find ("win_window").renderer.enabled = true;
		GameObject.Find ("tab_to_continue").renderer.enabled = true;
		int hight_score = PlayerPrefs.GetInt ("hight_score");
		int current_score = GameObject.FindGameObjectWithTag ("number").GetComponent<NumberManager_CShap> ().number;
		// A lower score replaces the stored one, and so does any score when none is stored, since
		// GetInt returns 0 for a missing key. Stored 5000 and current 3200 saves 3200; stored 2000
		// and current 3200 keeps 2000.
		if (hight_score > current_score || hight_score == 0) {
				PlayerPrefs.SetInt ("hight_score", current_score);
				best_score_ui.renderer.enabled = true;
		}
		score_number.number_state = NumberManager_CShap.State.SHOW;
		
		score_number.SetNumber (current_score);
		score_M.renderer.enabled = true;

	}

	IEnumerator OnPlayerLose(){
		yield return new WaitForSeconds (1);

		isStop = true;
		isEnding = true;
		GameObject.Find ("GameManager").audio.Stop ();
		audio.PlayOneShot (fail_sound);
		GameObject.Find ("dark_window").collider.enabled = true;
		GameObject.Find ("dark_window").renderer.enabled = true;
		GameObject.Find ("fail_window").renderer.enabled = true;
		GameObject.Find ("tab_to_continue").renderer.enabled = true;
	}

	/// <summary>
	/// Pauses both button blink animations and shows the stop menu material on this object;
	/// GameManager has already set STOP before sending this.
	/// </summary>
	void OnStopMenu(){
		audio.PlayOneShot (button_down_sound);
		isStop = true;
		GameObject.Find ("stop_menu").transform.localPosition = new Vector3 (6, 0, 0);
		this.renderer.enabled = true;
		GameObject.Find ("dark_window").renderer.enabled = true;
		this.renderer.material = stop_menu;

		button_ani_script.stop_animation ();
		finger_ani_script.stop_animation ();
	}

	private bool isTabGesture() {
		return Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began;
	}
}
