/*
 * Adds 15 points and destroys any object tagged warriorModel that collides with this platform; it
 * ignores all other collisions.
 */
using System;
using UnityEngine;

[Serializable]
public class platformController : MonoBehaviour
{

	public virtual void Start()
	{
	}	
	
	public virtual void Update()
	{
	}
	
	//if archer falls on platform, they will die
	public virtual void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "warriorModel")
		{
			scoreController.score += 15;
			Destroy(collision.gameObject);
		}
	}
	
	public virtual void Main()
	{
	}
}
