/*
 * Draws a tug-of-war gauge from current_power and MAX_POWER and ends the game when either side
 * takes it all. The player's force taps and the train's periodic drain both go through addforce.
 */
using UnityEngine;

public class Power_gauge_bar : MonoBehaviour {

	public GameObject player_gauge;
	public GameObject subway_gauge;
	public GameObject symbol;

	public float MAX_POWER;
	public float current_power;
	public float center_point;
	
	void Start () {
		setCurrentPowerGraph ();
	}

	private void setCurrentPowerGraph(){
		// 캐릭터 그래프
		player_gauge.transform.localScale = VectorValueX (player_gauge.transform.localScale, current_power);
		// Example with MAX_POWER 100, current_power 40, center_point 0: the player bar has scale
		// 40 centred at -30, the train bar has scale 60 centred at 20, they meet at -10, and the
		// symbol sits at 1, which is 11 past that point.
		player_gauge.transform.localPosition = VectorValueZ (player_gauge.transform.localPosition, - (MAX_POWER/2) + current_power / 2 + center_point);

		float subway_power = MAX_POWER - current_power;

		symbol.transform.localPosition = new Vector3 (symbol.transform.localPosition.x, symbol.transform.localPosition.y, - (MAX_POWER/2) + current_power + 11 + center_point);

		// 지하철 그래프
		subway_gauge.transform.localScale = VectorValueX (subway_gauge.transform.localScale, subway_power);
		subway_gauge.transform.localPosition = VectorValueZ (subway_gauge.transform.localPosition, MAX_POWER/2 - subway_power / 2 + center_point);
	}

	private Vector3 VectorValueX(Vector3 vec ,float x){
		return new Vector3 (x, vec.y, vec.z);
	}

	private Vector3 VectorValueZ(Vector3 vec ,float z){
		return new Vector3 (vec.x, vec.y, z);
	}
	
	void Update () {
		setCurrentPowerGraph ();
	}

	public void addforce(int force){
		current_power += force;
		// The value is clamped to 0..MAX_POWER. Reaching either end reports a win or a loss, and
		// each further call at the limit reports it again.
		if (current_power >= MAX_POWER) {
			current_power = MAX_POWER;
			GameObject.Find("GameManager").GetComponent<GameManager>().PlayerWin();
			GameObject.Find("result_view").SendMessage("OnPlayerWin");
		}
		else if (current_power <= 0) {
			current_power = 0;
			GameObject.Find("GameManager").GetComponent<GameManager>().PlayerLose();
			GameObject.Find("result_view").SendMessage("OnPlayerLose");
		}
	}

}
