/*
 * Resets the local rotation once at start, then turns the object every frame about each axis.
 */
using System;
using UnityEngine;

[Serializable]
public partial class ObjectSpin : MonoBehaviour
{
	public float DegreesX;
	public float DegreesY;
	public float DegreesZ;

	public ObjectSpin() {}

	public virtual void Start()
	{
		transform.localRotation = Quaternion.identity;
	}

	public virtual void Update()
	{
		// The rates are degrees per second: DegreesY 90 gives a quarter turn each second, whatever
		// the frame rate.
		transform.Rotate(DegreesX * Time.deltaTime, DegreesY * Time.deltaTime, DegreesZ * Time.deltaTime);
	}

	public virtual void Main() {}
}
