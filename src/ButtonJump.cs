/*
 * Turns a held jump button into a charged jump. A press is queued and only acted on in Update
 * while the player is climbing and not stunned. During the hold window the aim arrow grows and
 * swings from -45 toward 75 degrees while the force builds. Releasing inside the window jumps with
 * the current force; holding past it cancels. setData sets every rate from speed and agility.
 */
using UnityEngine;

public class ButtonJump : MonoBehaviour {

	public bool isBlue;
	public Player player;
	private float nextTime;
	private bool pressed;
	private bool canJump;
	private bool callPress;
	private float force;
	public float chisoChenhlech;
	[SerializeField]
	private float toForce,forceSpeed, toForce2;
	float adjustTime = 1f;
	public void press(){
		callPress = true;

	}
	public void setData(int speed, int agility){
		// Example with speed 10 and agility 5: adjustTime 0.85, toForce 1200, forceSpeed 1100 /
		// (0.85 - 0.353) ≈ 2213, toForce2 1350. The divisor stays positive only while agility is
		// 15 or less.
		adjustTime = 1f - ((float)agility) * 0.03f;
		toForce = 1000 + ((float)speed) * 20;
		forceSpeed = (toForce - 100) / (adjustTime - 0.3f * (1f/adjustTime));
		toForce2 = toForce + 150f;
		chisoChenhlech = (adjustTime / 0.75f);
	}
	/// <summary>
	/// Opens the hold window of adjustTime seconds and resets force to 100.
	/// </summary>
	void btnDown(){
		if (GamePlay.Instance.getStartFight ()) {
			if (player.getClimb () && !player.getStun ()) {
				nextTime = Time.time + adjustTime;
				player.director.localEulerAngles = new Vector3 (0, 0, -45);
				force = 100;
				pressed = true;
				player.director.GetChild (0).localScale = new Vector2 (0.1f, 0.1f);
				player.director.gameObject.SetActive (true);
			}
		}
	}
	// Update is called once per frame
	void Update () {
		
		if (player.getClimb ()) {
			if (callPress) {
				callPress = false;
				btnDown ();
			}
			if (pressed) {
				if (Time.time < nextTime) {
					player.director.GetChild (0).localScale = new Vector2 (Mathf.Lerp (player.director.GetChild (0).localScale.x, 1.2f, (1.1f/adjustTime)* Time.deltaTime), Mathf.MoveTowards (player.director.GetChild (0).localScale.y, 1.2f, (1.1f/adjustTime)* Time.deltaTime));
					player.director.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (player.director.localEulerAngles.z, 75, (120f/adjustTime) * Time.deltaTime));
					// forceSpeed is chosen so that force climbs from 100 to exactly toForce when
					// this cut-off is reached, 0.3 / adjustTime seconds before the window ends.
					if (Time.time < (nextTime - (0.3 * (1f/adjustTime)))) {
						force = Mathf.MoveTowards (force, toForce, forceSpeed * Time.deltaTime);
					}
					// The angle starts at -45, which reads back as 315, and swings through 0
					// toward 75. The upper bound keeps that starting range from counting, so force
					// jumps to toForce2 once the arrow passes 55, about 0.83 × adjustTime after
					// the press.
					if (player.director.localEulerAngles.z > 55f) {
						if (player.director.localEulerAngles.z < 315f) {
							force = toForce2;
						}
					}
				} else {
					pressed = false;
					player.director.gameObject.SetActive (false);
				}
			}
		}
	}
	public void mouseUp(){
		// A release after the window has ended finds pressed already false, so no jump happens.
		if (pressed && player.getClimb ()) {
			player.jumping ((int)force);
		}
		pressed = false;
		callPress = false;
		player.director.gameObject.SetActive (false);
	}
}
