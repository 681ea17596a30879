/*
 * Drives the title screen. Start fixes frame rate and resolution, resets two preference strings
 * and shows the saved high score through the NumberManager object. Each frame, Update handles the
 * back key, which first closes an open information or creator panel and only otherwise quits. It
 * also handles a raycast from the first touch, whose hit object name, or tag for the creator view,
 * picks an action. Actions play the button sound, load the game scene, open or close panels, or
 * call named methods on the current Android activity.
 */
using UnityEngine;

public class Title_Menu : MonoBehaviour {

	public string Game_Scene;
	public GameObject information;
	public GameObject creator_view;
	public AudioClip button_down_sound;

	private bool panel_just_closed;
	private int hight_score;
	private float current_time;

	void Start ()
	{
		Application.targetFrameRate = 30;

		Screen.SetResolution (800, 480, true);

		PlayerPrefs.SetString("isBackground", "false");
		PlayerPrefs.SetString ("gameCenterLogin", string.Empty);

		// GetInt gives 0 when no score is saved, and that 0 also suppresses the score upload in
		// the gamecenter branch.
		hight_score = PlayerPrefs.GetInt("hight_score");

		// Needs a scene object named NumberManager that carries NumberManager_CShap.
		GameObject.Find("NumberManager").GetComponent<NumberManager_CShap>().SetNumber(hight_score);
		panel_just_closed = false;

		current_time = 0;
	}

	void Update ()
	{
		current_time += Time.deltaTime;

		// Back key presses in the second after a panel closed keep panel_just_closed true, so a
		// held key closes the panel without also quitting.
		if(current_time >= 1.0f) {
			panel_just_closed = false;
		}

		//戻るボタン押された時
		if (Input.GetKey(KeyCode.Escape))
		{
			//情報ビューを表示しているいるとき
			if(GameObject.FindGameObjectWithTag("information") != null)
			{
				Destroy(GameObject.FindGameObjectWithTag("information"));
				// Restarting the timer opens the one-second window checked at the top of Update.
				current_time = 0.0f;
				panel_just_closed = true;
			}  
			//クリエイター情報を表示しているとき
			else if(GameObject.FindGameObjectWithTag("creator") != null)
			{
				Destroy(GameObject.FindGameObjectWithTag("creator"));
				current_time = 0.0f;
				panel_just_closed = true;
			}
			else if(panel_just_closed == false)
			{
				// Reached only when no panel is open and none was closed during the last second.
				Application.Quit();	
			}
		}

		//タップ時
		if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
		{
			// Only touch 0 in its Began phase gets here, so a finger held down fires one action,
			// not one per frame.
			Ray ray = Camera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit , float.PositiveInfinity))
			{
				//ゲーム開始
				if(hit.transform.name.Equals("playbutton"))
				{
					audio.PlayOneShot(button_down_sound);
					Application.LoadLevel(Game_Scene);

				}  

				//GameCenterの処理
				else if(hit.transform.name.Equals("gamecenter"))
				{
					audio.PlayOneShot(button_down_sound);
					
					AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

					// A zero score is not sent, but the leaderboard is still opened.
					if(hight_score != 0) {
						jo.Call("openfeint_sendscore" , hight_score);
					}
					jo.Call("openfeint_Leaderboards");

				}

				//Facebook_SNSの処理
				else if(hit.transform.name.Equals("facebook"))
				{
					audio.PlayOneShot(button_down_sound);
					AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
					string[] score = new string[1];
					// The activity gets a one-element string array; a score of 120 gives "my
					// bestscore is 120M!!".
					score[0] = "my bestscore is " + hight_score + "M!!" ;
					jo.Call("fbShareNote" , score);
				}  

				//情報画面表示
				else if(hit.transform.name.Equals("info_button"))
				{
					audio.PlayOneShot(button_down_sound);
					Instantiate(information);
				}  

				//情報画面を消す
				else if(hit.transform.name.Equals("dark_window"))
				{
					// Tapping the darkened backdrop closes the information panel without the
					// button sound.
					Destroy(GameObject.FindGameObjectWithTag("information"));
				}  


				//クリエイター情報をタップすると広告を再表示して閉じる
				else if(hit.transform.tag.Equals("creator"))
				{

					// Matched by tag, not name, so tapping any object tagged creator shows the ad
					// again and closes the creator view.
					AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
					jo.Call("onAdShow");

					Destroy(GameObject.FindGameObjectWithTag("creator"));
				}
				else if(hit.transform.name.Equals("About_us"))
				{

					audio.PlayOneShot(button_down_sound);
					// The information panel closes before the creator view opens, and the ad
					// banner stays hidden until the creator branch above shows it again.
					Destroy(GameObject.FindGameObjectWithTag("information"));
					
					//クリエイター情報に遷移
					Instantiate(creator_view);
					
					//広告バナー非表示
					AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
					jo.Call("onAdHide");
					
					

				}

				else if(hit.transform.name.Equals("Contect_us"))
				{
					audio.PlayOneShot(button_down_sound);
					// Like Rate_Review below, this closes the information panel before handing off
					// to the activity.
					Destroy(GameObject.FindGameObjectWithTag("information"));
					
					//メール送信
					AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
					jo.Call("sendMail");
				}

				else if(hit.transform.name.Equals("Rate_Review"))
				{
					
					audio.PlayOneShot(button_down_sound);
					//情報ビューを表示中
					Destroy(GameObject.FindGameObjectWithTag("information"));
					
					AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
					jo.Call("appLink");
				}
			}

		}
	}
}
