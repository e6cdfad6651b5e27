/*
 * Handles one tile of the menu grid and its colour: blue when empty, orange when it holds a
 * building, green while a building is dragged over it, and red when it is blocked for the
 * launcher. Dragging over a tile makes it mainMenu.chosenTile and returns the previously chosen
 * tile to its own colour. Pressing a tile that holds a building asks mainMenu to remove the
 * building and resets the tile to blue.
 */
using UnityEngine;

public class c_tile : MonoBehaviour
{
	public int tileID;

	UISprite tileSprite;

	Collider tileCollider;

	mainMenu mainMenuScript;

	public GameObject tileGroup;

	Vector4 originalColor;

	bool hasBuilding;

	Vector4 currentColor;

	Vector4 blueColor = new Vector4(0f, 0.84f, 1f, 0.47f);

	Vector4 orangeColor = new Vector4(1f, 0.93f, 0f, 0.47f);

	Vector4 redColor = new Vector4(1f, 0f, 0f, 0.47f);

	Vector4 greenColor = new Vector4(0f, 1f, 0f, 0.47f);

	private void Awake()
	{
		tileSprite = gameObject.GetComponent<UISprite>();
		tileCollider = gameObject.GetComponent<Collider>();
		GameObject menuObject = GameObject.Find("mainMenu");
		mainMenuScript = menuObject.GetComponent<mainMenu>();
		originalColor = blueColor;
		currentColor = blueColor;
	}

	private void OnDragOver()
	{
		// Red tiles never light up; LightUp also does nothing unless a building is being dragged.
		if (tileID > -1 && currentColor != redColor)
		{
			LightUp();
		}
		if (mainMenuScript.chosenTile > -1 && mainMenuScript.chosenTile != tileID)
		{
			// SwitchLightBack is private, so it is reached by SendMessage and restores the stored
			// colour rather than blue.
			mainMenuScript.c_tiles[mainMenuScript.chosenTile].SendMessage("SwitchLightBack");
		}
		mainMenuScript.chosenTile = tileID;
	}

	public void ResetTile()
	{
		tileSprite.color = originalColor;
		currentColor = blueColor;
		hasBuilding = false;
	}

	private void LightUp()
	{
		if (mainMenuScript.c_draggingBuilding)
		{
			tileSprite.color = new Vector4(0f, 1f, 0f, 1f);
		}
	}

	public void OrangeLight()
	{
		hasBuilding = true;
		currentColor = orangeColor;
		tileSprite.color = orangeColor;
	}

	private void SwitchLightBack()
	{
		tileSprite.color = currentColor;
	}

	public void LauncherLighting()
	{
		// During a launcher drag only tiles 10, 14, 19 and 24 turn green; every other tile turns
		// red and loses its collider until RestoreCollider runs.
		if (tileID == 10 || tileID == 14 || tileID == 19 || tileID == 24)
		{
			tileSprite.color = greenColor;
			return;
		}
		tileSprite.color = redColor;
		tileCollider.enabled = false;
	}

	public void RestoreCollider()
	{
		tileCollider.enabled = true;
	}

	private void OnPress(bool pressed)
	{
		if (pressed)
		{
			if (mainMenuScript.primaryTouch == -100)
			{
				mainMenuScript.primaryTouch = UICamera.currentTouchID;
				if (hasBuilding)
				{
					mainMenuScript.RemoveBuilding(tileID);
					ResetTile();
				}
			}
		}
		else if (mainMenuScript.primaryTouch == UICamera.currentTouchID)
		{
			mainMenuScript.primaryTouch = -100;
		}
	}
}
