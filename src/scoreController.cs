using System;
using UnityEngine;

[Serializable]
public class scoreController : MonoBehaviour
{
	[NonSerialized]
	public static int score;
	[NonSerialized]
	public static int lives;

	public virtual void Start()
	{
		//a new game: no score and 3 lives
		score = 0;
		lives = 3;
	}
}
