/*
 * Moves a character toward a destination object and then on to a final one, and switches its
 * animation clip. Movement and animation are chosen through static fields that every instance
 * shares. When the taxi enters its trigger, the character stops, plays the door clip and sends
 * openDoor to the car.
 */
using System.Collections.Generic;
using UnityEngine;

public class charExpression : MonoBehaviour
{
	/// <summary>
	/// Shared by all instances; changeAnim maps it to a clip name. Any value other than the three
	/// handled is ignored.
	/// </summary>
	public static string anim = "static";
	public static bool canMove;
	public static bool canMoveOn;
	public float movementSpeed = 2.5f;
	public float rotationSpeed = 45f;
	public GameObject destination;
	public GameObject finalDest;
	private GameObject carInstance;
	private GameObject secondTarget;
	private static Dictionary<string, int> bk;
	
	private void Start()
	{
		this.destination = GameObject.Find("dest1");
		this.finalDest = GameObject.Find("finalDest1");
		this.carInstance = GameObject.Find("car_anim");
	}
	
	/// <summary>
	/// Only a collider whose object is named "taxi_new" has any effect. Clearing the static canMove
	/// stops every character, not only this one.
	/// </summary>
	private void OnTriggerEnter(Collider charCol)
	{
		if (charCol.gameObject.name == "taxi_new")
		{
			charExpression.canMove = false;
			charExpression.anim = "doorOpen";
			this.changeAnim();
			this.carInstance.SendMessage("openDoor");
		}
	}
	
	private void Update()
	{
		// canMove takes priority: the character moves toward finalDest only while canMove is false
		// and canMoveOn is true.
		if (charExpression.canMove)
		{
			base.transform.LookAt(this.destination.transform);
			// The step is speed times frame time, so at 2.5 units per second and 0.02 seconds per
			// frame the character moves 0.05 units.
			base.transform.position += base.transform.forward * this.movementSpeed * Time.deltaTime;
			base.transform.rotation = Quaternion.RotateTowards(base.transform.rotation, Quaternion.LookRotation(this.destination.transform.position - base.transform.position), this.rotationSpeed * Time.deltaTime);
		}
		else if (charExpression.canMoveOn)
		{
			base.transform.LookAt(this.finalDest.transform);
			base.transform.position += base.transform.forward * this.movementSpeed * Time.deltaTime;
			base.transform.rotation = Quaternion.RotateTowards(base.transform.rotation, Quaternion.LookRotation(this.finalDest.transform.position - base.transform.position), this.rotationSpeed * Time.deltaTime);
		}
	}
	
	public void changeAnim()
	{
		if (charExpression.anim == "static")
		{
			base.animation.Play("static_1");
		}
		else if (charExpression.anim == "walk")
		{
			base.animation.Play("walk1");
		}
		else if (charExpression.anim == "doorOpen")
		{
			base.animation.Play("walk2");
		}
	}
}
