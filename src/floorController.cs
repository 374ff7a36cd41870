/*
 * Prints a message for each collision with this object and the x position of its first contact
 * point.
 */
using System;
using UnityEngine;

[Serializable]
public class floorController : MonoBehaviour
{

	public virtual void Start()
	{
	}

	public virtual void OnCollisionEnter(Collision collisionObject)
	{
		print("Hit Floor");
		print("X pos:"+collisionObject.contacts[0].point.x);
	}

	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
