/*
 * Keeps the warlord's lives, three on a new component, and a shared isLevel3 flag.
 */
using System;
using UnityEngine;

[Serializable]
public class warlordController : MonoBehaviour
{
	public int warlordLives = 3;
	[NonSerialized]
	public static bool isLevel3;
}
