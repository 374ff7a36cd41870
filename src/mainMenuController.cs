using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class mainMenuController : MonoBehaviour
{

	public GUISkin theme;
	[NonSerialized]
	public static string playerName = "Enter your name"; //passing it to fireball controller for when it is saved
	public Array arrayscores; //from fireball controller script
	public Array arrayscoresN;

	public virtual void Start()
	{
		
	}
	public virtual void Update()
	{
	}
	
	//Displaying content on screen
	public virtual void OnGUI()
	{		
		GUI.skin = theme; //applying Theme from GUI library
		float screenX = Camera.main.WorldToScreenPoint(new Vector3(0,0,0)).x; //getting visual coordinates squared to the world 
		float screenY = Camera.main.WorldToScreenPoint(new Vector3(0,0,0)).y;
		
		// Input is capped at 40 characters.
		playerName = GUI.TextField(new Rect(screenX + 100,  screenY - 45,150,50), playerName,40); //textfield that player can enter their name into

		if(GUI.Button(new Rect(screenX + 100,  screenY + 15,150,25), "Play")) //button to level loaded
		{
			timingScript.gameDuration = 0; //resetting timer from timing script
			arrowController.hasLost = false; //a new game is neither lost nor has a high score yet
			fireballController.hasHighScore = false;
			Application.LoadLevel(1);
		}
		GUI.color = Color.white;
		GUI.Label(new Rect(screenX + 115, screenY + 55, 200,50), "Controls");
		GUI.color = Color.red;
		GUI.Label(new Rect(screenX + 115, screenY + 75, 250,50), "Left and Right arrow keys for movement");
		GUI.Label(new Rect(screenX + 115, screenY + 90, 250,50), "Up and Down arrow keys for aiming");
		GUI.Label(new Rect(screenX + 115, screenY + 105, 250,50), "Hold spacebar to charge and shoot fireballs");
		// OnGUI can run several times per frame, so this reads the registry and re-sorts it on
		// every call.
		getScores(); //getting scores from registry
	}
	
	public virtual void getScores()
	{
		float screenX = Camera.main.WorldToScreenPoint(new Vector3(0,0,0)).x;
		float screenY = Camera.main.WorldToScreenPoint(new Vector3(0,0,0)).y;
				
		//getting scores from registry
		int[] scoreBoard = playerPrefsX.GetIntArray("Scores");
		string[] nameBoard = playerPrefsX.GetStringArray("playerNames");
		
		//converting from built-in arrays to UnityScript arrays
		Array arraynames = nameBoard;
		Array arrayscore = scoreBoard;
		Array multiArray = new Array[]{arraynames, arrayscore};

		//giving the two arrays above (from registry) values of arraynames and arrayscore
		for(int i = 0; i < arraynames.length - 1; i++)
		{
			multiArray[i] = new object[]{arraynames[i], arrayscore[i]};
		}

		//Bubble Sort
		bool lessHigherScore = true; //due to while loop below
		string swapname = null; //to hold the lower value of nameBoard while the swap occurs
		int swapscore = 0; //to hold the lower value of  scoreBoard while the swap occurs
		// This is a descending bubble sort. Passes repeat until one makes no swap, and names move
		// with their scores so pairs stay matched. For example, 5,9,7 becomes 9,5,7, then 9,7,5,
		// and the next pass stops the loop.
		while(lessHigherScore)
		{ 
			lessHigherScore = false;
			for(int i = 0; i < scoreBoard.Length -1; i ++) //starting at first score and comparing it to the next until we reached the end of the array
			{
				// The strict comparison leaves equal scores in their stored order.
				if(scoreBoard[i] < scoreBoard[i+1]) //swapping around score numbers
				{
					swapname = nameBoard[i+1]; //holding the nameBoard[i+1] value as a swap so we still have it when we swap
					swapscore = scoreBoard[i+1]; //holding the scoreBoard[i+1] value as a swap so we still have it when we swap
					nameBoard[i+1] = nameBoard[i]; //moving current lower spot to higher spot
					scoreBoard[i+1] = scoreBoard[i]; //moving current lower spot to higher spot
					nameBoard[i] = swapname; //moving higher values to lower spot
					scoreBoard[i] = swapscore; //moving higher values to lower spot
					lessHigherScore = true; //setting above while loop to run again as long as there are less then higher values disrupting  bubble sort
					
				}
			}
		}
		
		
		// Sorting changes only these local arrays. The registry keeps its insertion order.
		GUI.color = Color.white;
		GUI.Label(new Rect(screenX - 250, screenY + 15, 200,50), "HighScores: "); //Highscore: message
		GUI.color = Color.red;
		for(int i = 0; i < scoreBoard.Length; i++) //getting sorted values from arrays
		{
			// Row y is fixed at 350 plus 20 per entry rather than offset from screenY, so only x
			// follows the camera.
			GUI.Label(new Rect(screenX - 175, 350 + 20*i,200,50), " " + scoreBoard[i]); //displaying highscore values (from scoreBoard) on screen
			GUI.Label(new Rect(screenX - 250, 350 + 20*i,200,100), " " + nameBoard[i]); //displaying highscore values (from nameBoard) on screen
		}

	}
	public virtual void Main()
	{
	}
}
