/*
 * Holds a villager slot's UISprite and Collider, and the mainMenu component found by object name
 * in Awake. It keeps the same four colours used by the tiles.
 */
using UnityEngine;

public class c_villagerSlot : MonoBehaviour
{
	public int tileID;

	UISprite slotSprite;

	Collider slotCollider;

	mainMenu mainMenuScript;

	Vector4 originalColor;

	bool hasVillager;

	Vector4 currentColor;

	Vector4 blueColor = new Vector4(0f, 0.84f, 1f, 0.47f);

	Vector4 orangeColor = new Vector4(1f, 0.93f, 0f, 0.47f);

	Vector4 redColor = new Vector4(1f, 0f, 0f, 0.47f);

	Vector4 greenColor = new Vector4(0f, 1f, 0f, 0.47f);

	private void Awake()
	{
		slotSprite = gameObject.GetComponent<UISprite>();
		slotCollider = gameObject.GetComponent<Collider>();
		GameObject menuObject = GameObject.Find("mainMenu");
		mainMenuScript = menuObject.GetComponent<mainMenu>();
	}

	private void OnDragOver()
	{
	}
}
