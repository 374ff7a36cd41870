using System;
using UnityEngine;
[Serializable]
public class gameOver : MonoBehaviour
{

	public GUISkin theme; //theme for GUI

	public virtual void Start()
	{
		
	}
	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{		
		GUI.skin = theme; //applying theme
		// The world origin is projected to screen every GUI call, and every label is placed as an
		// offset from it.
		float screenX = Camera.main.WorldToScreenPoint(new Vector3(0,0,0)).x; //getting visual coordinates squared to the world 
		float screenY = Camera.main.WorldToScreenPoint(new Vector3(0,0,0)).y;
		
		// The result depends only on this flag. arrowController sets it on a loss, and Play in the
		// main menu clears it.
		if(arrowController.hasLost) //lose ending
		{
			GUI.color = Color.white; //message color
			GUI.Label(new Rect(screenX - 270,  screenY + 20,200,100), "You have died");
			GUI.color = Color.red;
			GUI.Label(new Rect(screenX - 320,  screenY + 20,200,100), "Score " + scoreController.score);
		}
		else //win ending
		{
			GUI.color = Color.white;
			GUI.Label(new Rect(screenX - 320,  screenY + 50,200,100), "You have defeated the Warlord!");
			GUI.color = Color.red;
			GUI.Label(new Rect(screenX - 320,  screenY + 20,200,100), "Score " + scoreController.score);
			GUI.Label(new Rect(screenX - 320,  screenY + 40,200,100), " " + fireballController.multiplierMessage); //getting multiplier message 
			// hasHighScore is set only by saveScore, and only when the player's stored entry was
			// updated.
			if(fireballController.hasHighScore) GUI.Label(new Rect(screenX - 320,  screenY + 60,200,100), "New Highscore! ");//new HighScore?
		}
			
		if(GUI.Button(new Rect(screenX  -250 ,  screenY -130 ,200,75),"Back to main menu")) //going back to main menu
		{
			Application.LoadLevel(0);
		}
	}
	
	public virtual void Main()
	{
	}
}
