/*
 * Scrolls a material's main texture sideways each physics step, adding 0.001 to the offset and
 * wrapping it back to zero at 10.
 */
using UnityEngine;

public class Water : MonoBehaviour {

	public Renderer waterTexture;
	public float offset = 0;

	void Start () {
		
	}
	
	void FixedUpdate () {
		
			offset = (offset+0.001f) % 10f;
		waterTexture.material.SetTextureOffset ("_MainTex", new Vector2 (offset, 0));
	}
}
