/*
 * Each physics step, moves the basket sideways by the horizontal input axis multiplied by the step
 * time and moveSpeed.
 */
using System;
using UnityEngine;

[Serializable]
public class basketController : MonoBehaviour
{
	public int moveSpeed;
	
	public virtual void Start()
	{
	}
	
	public virtual void FixedUpdate()
	{
			float movement = Input.GetAxis("Horizontal") * Time.deltaTime * moveSpeed; //basket movement left/right based on userInput
			transform.Translate(Vector3.right * movement);
	}
	
	public virtual void Main()
	{
	}
}
