using System;
using UnityEngine;

[Serializable]
public class timingScript : MonoBehaviour
{
	[NonSerialized]
	public static int gameDuration; //whole seconds played, reset by the main menu's Play

	public virtual void Update()
	{
		//counting up once a second while the level runs
		if(!IsInvoking("countSecond")) Invoke("countSecond", 1);
	}

	public virtual void countSecond()
	{
		gameDuration += 1;
	}
}
