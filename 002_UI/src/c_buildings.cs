/*
 * Makes a menu building icon draggable onto a tile grid through a single primary touch, where -100
 * in mainMenu.primaryTouch means that no touch holds the drag. On release the icon snaps back to
 * initialPosition and mainMenu adds the building to the tile under it. Building 0 also lights the
 * launcher tiles, rebuilds the island when it is dropped off the grid, and re-enables the tile
 * colliders.
 */
using UnityEngine;

public class c_buildings : MonoBehaviour
{
	public mainMenu mainMenuScript;
	public int buildingID;
	public Vector2 initialPosition;
	public bool dragged;

	Vector3 startPosition;

	Collider buildingCollider;

	private void Start()
	{
		buildingCollider = gameObject.GetComponent<Collider>();
	}

	private void OnPress(bool pressed)
	{
		if (pressed)
		{
			if (mainMenuScript.primaryTouch == -100)
			{
				mainMenuScript.primaryTouch = UICamera.currentTouchID;
				// The icon's own collider is turned off during the drag so that drag-over events
				// reach the tiles beneath it.
				buildingCollider.enabled = false;
				dragged = true;
				mainMenuScript.c_draggingBuilding = true;
				if (buildingID == 0)
				{
					mainMenuScript.c_tilesGroup.BroadcastMessage("LauncherLighting", SendMessageOptions.DontRequireReceiver);
				}
			}
			return;
		}
		if (mainMenuScript.primaryTouch == UICamera.currentTouchID)
		{
			mainMenuScript.primaryTouch = -100;
			buildingCollider.enabled = true;
			dragged = false;
			mainMenuScript.c_draggingBuilding = false;
			// The icon always snaps back, whether or not a building is placed.
			gameObject.transform.localPosition = new Vector3(initialPosition.x, initialPosition.y, 0f);
			if (mainMenuScript.chosenTile != -1)
			{
				mainMenuScript.AddBuilding(buildingID);
			}
			else if (buildingID == 0)
			{
				mainMenuScript.RebuildIsland(true);
			}
			if (buildingID == 0)
			{
				mainMenuScript.c_tilesGroup.BroadcastMessage("RestoreCollider", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
