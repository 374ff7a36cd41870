using System;
using UnityEngine;

[Serializable]
public class chandelierController : MonoBehaviour
{
    public AudioClip impact;
	public Material[] materials;

	public virtual void Start()
	{
		// A warlord-tagged object must exist at Start, and materials needs at least two entries.
		GameObject warlord = GameObject.FindWithTag("warlord");
		warlord.renderer.material = materials[0];
	}

	public virtual void Update()
	{
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
        //getting hit by the chandelier changes the warlords' material and rotates him to the other side
		if(collision.gameObject.tag == "warlord")
		{
			Destroy(gameObject);
			var warlord = GameObject.FindWithTag("warlord");
			warlord.renderer.material = materials[1];
			Quaternion rotation = warlord.transform.rotation;
			// Only the y angle is forced to 270. The x and z angles keep their current values.
			warlord.transform.rotation = Quaternion.Euler(rotation.eulerAngles.x, 270, rotation.eulerAngles.z);
			wizardShootingController.firestorm = true;
            AudioSource.PlayClipAtPoint(impact, transform.position, 7); //played apart, as this object is destroyed at frame end
        }
	}
	
	public virtual void Main()
	{
	}
}
