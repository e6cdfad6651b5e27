using UnityEngine;

public class hitMarker : MonoBehaviour {
	
	public Projector projectorScript;
	float tPosA;
	
	void FixedUpdate () {
		
		// Sin mapped to 0..1 plus 1, so the size pulses between 1 and 2 about 1.1 times a second.
		projectorScript.orthographicSize = ((Mathf.Sin(Time.time * 7f)+1f)*0.5f)+1f;
		
	}
}
