/*
 * Declares an empty Unity component with no per-frame behaviour.
 */
using UnityEngine;

public class clouds : MonoBehaviour {

	void Start () {
		
	}
	
	void FixedUpdate () 
	{
	
	}
}
