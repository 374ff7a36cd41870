/*
 * Swaps to the archerFalling material once the archer drops below y = -4.5, adds 10 points when it
 * lands on a floor-tagged object, and destroys it on landing or when it leaves view.
 */
using System;
using UnityEngine;

[Serializable]
public class archerController : MonoBehaviour
{
	
	public Material archerFalling;
	
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		//changing archer model to falling archer model when not on platform
		if(transform.position.y < -4.5f)
		{
			gameObject.renderer.material = archerFalling;
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "floor")
		{
			scoreController.score += 10;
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
