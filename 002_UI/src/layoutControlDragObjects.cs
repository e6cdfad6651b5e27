/*
 * Makes a layout piece draggable with the mouse. Pressing it starts a drag on the shared
 * layoutController, dragging frees any tile it sat on and makes it follow the cursor, and
 * releasing hands it to PlacePiece, which decides where it lands.
 */
using UnityEngine;

public class layoutControlDragObjects : MonoBehaviour {
	public float deleteme;
	float mx;
	float my;
	public Collider myCollider;
	public layoutController lcScript;
	Vector3 startingPos;
	public int currentTile;
	public Vector2 startingScale;
	public Vector2 draggingScale;
	public Vector2 placedScale;
	public int buildingNumber;
	
	
	public float deletemeFloat;
	bool justPickedUp = false;
	
	void Awake () {
		startingPos = transform.position;
		currentTile = -1;
		justPickedUp = false;
	}
	
	/// <summary>
	/// The cursor is sampled here while any drag is active, and OnMouseDrag positions the piece
	/// from these values.
	/// </summary>
	void Update () {
		if (lcScript.dragging){
			mx = Input.mousePosition.x;
			my = Input.mousePosition.y;
		}

	}
	
	void BackToStartPosition(){
		transform.localScale = new Vector3(startingScale.x,startingScale.y,1);
		transform.position = startingPos;
		currentTile = -1;
	}
	
	public void SetCurrentTile (int tileNumber){
		currentTile = tileNumber;
	}
	public void DisableCollider(){
		myCollider.enabled = false;
	}
	public void EnableCollider(){
		myCollider.enabled = true;
	}
	
	void OnMouseDown(){
		if (!lcScript.inputActive) return;
		lcScript.dragging = true;
		// With its own collider off, the mouse ray passes through the piece to the tiles below.
		myCollider.enabled = false;
		justPickedUp = true;
		
		if (gameObject.name == "redLauncher_09_extra") {
			lcScript.TurnTilesRed();
		}
	}
	void OnMouseDrag(){
		if (!lcScript.inputActive) return;
		// A currentTile of -1 means the piece is on no tile; otherwise that tile's slot is freed
		// and the tile turns green as the drag begins.
		if (currentTile > -1){
			lcScript.placedPieces[currentTile] = null;
			lcScript.tiles[currentTile].SendMessage("ChangeColorToGreen");
			currentTile = -1;
		}
		
		if (justPickedUp) {
			justPickedUp = false;
			lcScript.SaveButtonCheck();
		}
		transform.localScale = new Vector3(draggingScale.x,draggingScale.y,1);
		// ScreenToWorldPoint with z set to 80 puts the piece 80 units in front of the main camera.
		transform.position = Camera.main.ScreenToWorldPoint(new Vector3(mx,my,80));
	}
	void OnMouseUp(){
		if (!lcScript.inputActive) return;
		
		if (gameObject.name == "redLauncher_09_extra") {
			lcScript.TurnOffRedTiles();
		}
		lcScript.dragging = false;
		
		myCollider.enabled = true;

		transform.localScale = new Vector3(placedScale.x,placedScale.y,1);
		
		lcScript.PlacePiece(gameObject, buildingNumber);
		
	}
	
	void SnapToPlacedScale(){
		lcScript.dragging = false;
		
		myCollider.enabled = true;

		transform.localScale = new Vector3(placedScale.x,placedScale.y,1);
	}
	
}
