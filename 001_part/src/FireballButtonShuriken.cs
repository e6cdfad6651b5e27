/*
 * Clicking this object's collider moves the fireball particle system to a random point and starts
 * it playing.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public partial class FireballButtonShuriken : MonoBehaviour
{
	public int speed;
	public ParticleSystem fireball;

	public FireballButtonShuriken()
	{
		speed = 200;
	}

	public virtual void OnMouseDown()
	{
		// The integer Range excludes its maximum, so x falls in -4..3 and z in 3..12.
		fireball.transform.position = new Vector3(Random.Range(-4, 4), 10, Random.Range(3, 13));
		fireball.Play();
	}

	public virtual void Main() {}
}
