/*
 * A hex tile of the layout grid: while hovered it reports itself as the layoutController's
 * activeTile, it flashes when a piece is dragged over it while green, and it swaps sprites on
 * request.
 */
using UnityEngine;
using System.Collections;

public class layoutControlTilePiece : MonoBehaviour {
	
	public layoutController lcScript;
	public int tileNumber;
	public Sprite greenHex;
	public Sprite yellowHex;
	public Sprite redHex;
	SpriteRenderer sr;
	
	// Flashing
	bool keepFlashing = false;
	
	
	void Awake () {
		sr = GetComponent<SpriteRenderer>();
	}
	
	void DisableFlashing(){
		keepFlashing = false;
	}
	
	void OnMouseEnter () {
		lcScript.activeTile = tileNumber;
		keepFlashing = true;
		
		if (lcScript.dragging && sr.sprite.name == "hexGreen") {
			StartCoroutine(StartFlashing ());
		}
		
	}
	
	void OnMouseExit () {
		DisableFlashing();
		// Clears activeTile only if another tile has not already claimed it.
		if (lcScript.activeTile == tileNumber){
			lcScript.activeTile = -1;
		}
		
	}
	
	IEnumerator StartFlashing(){
		while (keepFlashing) {
			// Alpha follows sin(Time.time*20) until the pointer leaves, then goes back to fully
			// opaque.
			sr.color = new Color (1,1,1,Mathf.Sin (Time.time*20));
			yield return null;
		}
		sr.color = new Color (1,1,1,1);
	}
	
	public void ChangeColorToGreen(){
		sr.sprite = greenHex;
	}
	
	public void ChangeColorToYellow(){
		sr.sprite = yellowHex;
	}
	
	public void ChangeColorToRed(){
		sr.sprite = redHex;
	}
}
