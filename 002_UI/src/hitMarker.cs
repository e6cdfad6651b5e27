/*
 * Holds a Projector reference and a private float.
 */
using UnityEngine;

public partial class hitMarker : MonoBehaviour {
	
	public Projector projectorScript;
	float tPosA;
}
