using UnityEngine;

/// <summary>
/// The island layout editor: the tiles and the pieces the player drags onto them.
/// </summary>
public class layoutController : MonoBehaviour {

	public GameObject[] tiles;
	public GameObject[] placedPieces = new GameObject[35]; //one slot a hex, empty until a piece is dropped there
	public int activeTile = -1;
	public bool dragging;
	public bool inputActive = true;
	public GameObject saveButton;

	//the launcher stands only on these hexes (the tower positions)
	static readonly int[] launcherTiles = { 10, 14, 19, 24 };

	//a dropped piece takes the tile under the mouse if it is free (and a launcher hex for the launcher), else goes back
	public void PlacePiece (GameObject piece, int buildingNumber) {
		bool launcher = piece.name == "redLauncher_09_extra";
		if (activeTile > -1 && placedPieces[activeTile] == null && (!launcher || System.Array.IndexOf(launcherTiles, activeTile) > -1)) {
			piece.transform.position = tiles[activeTile].transform.position;
			placedPieces[activeTile] = piece;
			piece.SendMessage("SetCurrentTile", activeTile);
			tiles[activeTile].SendMessage("ChangeColorToYellow");
		}
		else {
			piece.SendMessage("BackToStartPosition");
		}
		SaveButtonCheck();
	}

	//while the launcher is dragged, the free tiles it cannot stand on show red
	public void TurnTilesRed () {
		for (int i = 0; i < tiles.Length; i++) {
			if (placedPieces[i] == null && System.Array.IndexOf(launcherTiles, i) == -1) {
				tiles[i].SendMessage("ChangeColorToRed");
			}
		}
	}

	public void TurnOffRedTiles () {
		for (int i = 0; i < tiles.Length; i++) {
			if (placedPieces[i] == null) {
				tiles[i].SendMessage("ChangeColorToGreen");
			}
		}
	}

	//the layout can be saved once all 10 buildings stand on the island
	public void SaveButtonCheck () {
		int placed = 0;
		foreach (GameObject p in placedPieces) {
			if (p != null) placed++;
		}
		saveButton.SetActive(placed == 10);
	}
}
