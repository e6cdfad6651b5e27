using UnityEngine;

/// <summary>
/// The island layout editor: the tiles and the pieces the player drags onto them.
/// </summary>
public class layoutController : MonoBehaviour {

	public GameObject[] tiles;
	public GameObject[] placedPieces;
	public int activeTile;
	public bool dragging;
	public bool inputActive;

	public void PlacePiece (GameObject piece, int tile) {
	}

	public void TurnTilesRed () {
	}

	public void TurnOffRedTiles () {
	}

	public void SaveButtonCheck () {
	}
}
