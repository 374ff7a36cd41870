/*
 * Keeps a single shoot call queued at a random delay, and each shot spawns an arrow rotated 90
 * degrees about z and pushes it along its own up axis with a force range picked by the archer's
 * tag.
 */
using System;
using UnityEngine;

[Serializable]
public class archerShootingController : MonoBehaviour
{
	
	public Rigidbody arrow;
	public int maxRange;
	
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		//shoot an arrow every 1-4 seconds randomly
		if(!IsInvoking("shoot"))
		{
			float time = UnityEngine.Random.Range(1,5); //random whole number between 1 and 4 inclusive
			Invoke("shoot",time);
		}
	}
	public virtual void shoot()
	{
		// Stays null when the tag matches none of the three archer tags, and then no arrow is
		// spawned.
		Rigidbody arrowPrefab = null;
		
		//Setting archers shooting range based on their respective tags
		if(gameObject.tag == "archer1")
		{
			arrowPrefab = (Rigidbody) Instantiate(arrow, transform.position, Quaternion.Euler(0f,0f,90f));
			// The integer overload of Range excludes maxRange, so the force runs from 90 up to
			// maxRange - 1.
			arrowPrefab.AddRelativeForce(Vector3.up*UnityEngine.Random.Range(90,maxRange));
		}
		else if(gameObject.tag == "archer2")
		{
			arrowPrefab = (Rigidbody) Instantiate(arrow, transform.position, Quaternion.Euler(0f,0f,90f));
			arrowPrefab.AddRelativeForce(Vector3.up*UnityEngine.Random.Range(700,maxRange));
		}
		else if(gameObject.tag == "archer3")
		{
			arrowPrefab = (Rigidbody) Instantiate(arrow, transform.position, Quaternion.Euler(0f,0f,90f));
			arrowPrefab.AddRelativeForce(Vector3.up*UnityEngine.Random.Range(990,maxRange));
		}	
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "floor")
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
