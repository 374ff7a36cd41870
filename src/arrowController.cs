using System;
using UnityEngine;

[Serializable]
public class arrowController : MonoBehaviour
{
	/// <summary>
	/// Read by gameOver to choose the ending. mainMenuController clears it when Play is pressed.
	/// </summary>
	[NonSerialized]
	public static bool hasLost; //couldn't access in game over script because game over started in different script

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		//getting hit by arrow
		if(collision.gameObject.tag == "wizard")
		{
			Destroy(gameObject);
			// A hit with one or more lives only removes a life. The game is lost on the hit after
			// lives reach 0.
			if(scoreController.lives >= 1) scoreController.lives -=  1; //taking away a life until 0
			else
			{
				hasLost = true;
				Application.LoadLevel(4);
			}
		}
		else if(collision.gameObject.tag == "floor" || collision.gameObject.tag == "archerModel") //destroying arrow on contact with floor or archer models
		{
			Destroy(gameObject);
		}
			
	}

	public virtual void OnBecameInvisible()
	{
		Destroy(gameObject);
	}
	
	public virtual void Main()
	{
	}
}
