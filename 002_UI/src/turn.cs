/*
 * Spins this object around its local Y axis.
 */
using UnityEngine;
using UnityEngine.AI;
public class turn : MonoBehaviour
{
	[HideInInspector]
	public Vector3 startingRot;
	public Transform goal;
	Vector3 dest;
	NavMeshAgent agent;

	// Use this for initialization
	void Start () {
	}

	void FixedUpdate () {
		// Yaw comes from total elapsed time: at 3 seconds it is startingRot.y plus 180.
		transform.localEulerAngles = new Vector3(startingRot.x, startingRot.y+60*Time.time, startingRot.z);

	}
}
