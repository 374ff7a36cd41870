using System;
using UnityEngine;

[Serializable]
public class wizardShootingController : MonoBehaviour
{
	public Rigidbody fireball;
	public int force;
	[NonSerialized]
	public static float shotPower; //seconds space was held, kept until the next press for the fireball's hit
	[NonSerialized]
	public static bool firestorm;

	public virtual void Update()
	{
		//charging while space is held
		if(Input.GetKeyDown("space")) shotPower = 0;
		if(Input.GetKey("space")) shotPower += Time.deltaTime;
		//letting go shoots along the staff's aim, harder the longer it was held
		if(Input.GetKeyUp("space"))
		{
			Rigidbody fireballPrefab = (Rigidbody) Instantiate(fireball, transform.position, transform.rotation);
			fireballPrefab.AddRelativeForce(Vector3.right * force * shotPower);
		}
	}
}
