using System;
using System.Collections.Generic;
using UnityEngine;
using Array = UnityScript.Lang.Array;

//This class controls the fireballs behaviour, contact/collision detection and highscore saving (from 5.Level 3 script)
[Serializable]
public class fireballController : MonoBehaviour
{
	public Rigidbody randomTarget;
	[NonSerialized]
	public static bool contact; //couldn't access this in archer related scripts
	[NonSerialized]
	public static string multiplierMessage; //couldn't access this in game over script because game over started in different script
	[NonSerialized]
	public static string myPlayerName;//couldn't access this in main menu script because game over started in different script
	[NonSerialized]
	public static bool canSaveScore; //couldn't access this in game over script because game over started in different script
	[NonSerialized]
	public static int highscore; //if I declare this in main menu script, odd results for players score is found when starting game
	[NonSerialized]
	public static bool hasHighScore; //couldn't access this in game over script because game over started in different script

	public virtual void Start()
	{
		//Setting statics (I had problems getting this from other scripts)
		myPlayerName = mainMenuController.playerName;
		canSaveScore = false; //no save on level load

	}

	public virtual void Update()
	{
		//saving score if criteria is met from wizard shooting controller
		if(canSaveScore)
		{
			// getScores must run first. It sets highscore and appends a new name with score 0, so
			// saveScore can find the player's slot.
			getScores();
			saveScore();
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "archerModel")
		{
			Destroy(gameObject);
			contact = true;
		}

		else if(collision.gameObject.tag == "platform")
		{
			print(wizardShootingController.shotPower);
			// A shotPower of exactly 3 takes this branch. Below 1.5, a platform hit changes
			// nothing, not even contact.
			if(wizardShootingController.shotPower >= 3) //scoring for removing platform
			{
				scoreController.score += 2;
				Destroy(collision.gameObject);
				contact = true;
			}	
			else if(wizardShootingController.shotPower >= 1.5f && wizardShootingController.shotPower <= 3 ) //changing velocity of fireball if it hits a platform
			{
				collision.gameObject.transform.Translate(Vector3.right * 5);
			}
		}
						
		else if(collision.gameObject.tag == "chandelierChain")
		{
			Destroy(gameObject);
			Destroy(collision.gameObject);
			// Turning off kinematic and enabling gravity lets the chandelier fall. Its own
			// collision then handles the warlord.
			GameObject.FindGameObjectWithTag("chandelier").rigidbody.isKinematic = false;
			GameObject.FindGameObjectWithTag("chandelier").rigidbody.useGravity = true;
		}
		
		else if(collision.gameObject.tag == "floor") //destroy fireball
		{
			Destroy(gameObject);
			contact = true;
		}

		else if(collision.gameObject.tag == "warlord")
		{
			warlordController enemyScript = collision.gameObject.GetComponent<warlordController>();
			Destroy(gameObject);
			enemyScript.warlordLives -=  1;
			
			// Scoring runs only when lives reach exactly 0 on this hit.
			if(enemyScript.warlordLives == 0)
			{
				scoreController.score += 20;
				scoreController.score += 2 * scoreController.lives; //scoring for leftover lives)
				// The multiplier scales the whole accumulated score, not just the bonus. For
				// example, score 50 with 3 lives gives 50+20+6 = 76, and at 45 seconds that
				// becomes 380.
				if(timingScript.gameDuration <= 60) //multiplying the score if game has been played over a certain period of time
				{
					scoreController.score *= 5;
					multiplierMessage = "5x Multiplier";
				}	
				else if(timingScript.gameDuration >= 61 && timingScript.gameDuration <= 180)
				{
					scoreController.score *= 2;
					multiplierMessage = "2x Multiplier";
				}	
				else if(timingScript.gameDuration >= 181)
				{
					scoreController.score *= 1;
					multiplierMessage = "No Multiplier";
				}
				// The save itself happens later, in Update of a fireballController while this flag
				// is true.
				canSaveScore = true;
				warlordController.isLevel3 = false;
				Application.LoadLevel(4);
			}
		}
		
		else contact = true; //contact with something non-destructive
	}

	public virtual void OnBecameInvisible()
	{
		Destroy(gameObject);
	}
	public static void saveScore()
	{
		//getting scores from registry
		int[] scoreBoard = playerPrefsX.GetIntArray("Scores");
		string[] nameBoard = playerPrefsX.GetStringArray("playerNames");
		
		//comparing scores from registry w/ player score
		for (int i = 0; i < scoreBoard.Length; i++)
		{
			//if player has a HighScore from registry, we found in which spot
			if(scoreController.score >= highscore && myPlayerName == nameBoard[i])
			{
				hasHighScore = true;
				scoreBoard[i] = scoreController.score;
			}
		}
		
		//passing in the new values of scores to the registry
		playerPrefsX.SetIntArray("Scores", scoreBoard);
		print("saving done");
		canSaveScore = false;
	}
	
	public static void getScores()
	{
		//getting scores from registry
		int[] scoreBoard = playerPrefsX.GetIntArray("Scores");
		string[] nameBoard = playerPrefsX.GetStringArray("playerNames");
		
		//converting from array to list
		Array arraynames = nameBoard;
		List<int> toplist = new List<int>();
		foreach(int score in scoreBoard) toplist.Add(score);
		highscore = 0;
		for(int i = 0; i < scoreBoard.Length; i++)
		{
			//finding player's current highscore, if  it exist
			if(myPlayerName == nameBoard[i]) highscore = scoreBoard[i];
		}
		if(highscore == 0) //if it DOES NOT exist, the player is a new player (as in the first time they are playing)
		{
			// Appending the name and a 0 score together keeps the two arrays index-aligned.
			arraynames.push(myPlayerName); //add the new name
			toplist.Add(0);				   //with a score of 0
		}
	
		//converting from list back to array and adding to  registry
		nameBoard =  (string[]) arraynames.ToBuiltin(typeof(string));
		scoreBoard = toplist.ToArray();
		playerPrefsX.SetStringArray("playerNames", nameBoard);
		playerPrefsX.SetIntArray("Scores", scoreBoard);
	}
	
	public virtual void Main()
	{
	}
}
