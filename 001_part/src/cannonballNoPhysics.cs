/*
 * Empty behaviour that holds no state and has an empty Main.
 */
using System;
using UnityEngine;

[Serializable]
public class cannonballNoPhysics : MonoBehaviour
{
	public cannonballNoPhysics() {}
	public virtual void Main() {}
}
