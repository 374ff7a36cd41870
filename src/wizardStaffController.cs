/*
 * Turns this object about its local z axis from the vertical input axis, and draws a red on-screen
 * display of its angle plus lives, score and time, read from other scripts.
 */
using UnityEngine;

public class wizardStaffController : MonoBehaviour {

	public int rotationSpeed;
	
	
	public Font hudFont;

	void Start () {
	}
	
	void Update () {
		// Time.deltaTime makes rotationSpeed degrees per second: speed 90 at full input turns 90
		// degrees each second.
		transform.Rotate(Vector3.forward * Input.GetAxis("Vertical") * rotationSpeed * Time.deltaTime);
	}
	
	void OnGUI () {
		GUI.color = Color.red;
		GUI.skin.font = hudFont;
		GUI.Label (new Rect (10, 10, 200, 50), "Angle: " + transform.eulerAngles.z);
        GUI.Label (new Rect (150, 10, 200, 50), "Lives: " + scoreController.lives);
        GUI.Label (new Rect (250, 10, 200, 50), "Score: " + scoreController.score);
        GUI.Label (new Rect (350, 10, 200, 50), "Time: " + timingScript.gameDuration);
	}
}
