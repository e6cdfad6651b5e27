/*
 * Forwards touches on a villager tile to the villagerSelectionManager on the selectVillagers
 * object. It tracks one touch ID, so only the touch that started a selection can drag or release
 * it.
 */
using UnityEngine;
using DG.Tweening;

public class selectVillager : MonoBehaviour {

	public int villagerNumber;

	villagerSelectionManager vsManager;
	/// <summary>
	/// -100 means no touch owns this tile.
	/// </summary>
	int ourID=-100;
	// Use this for initialization
	void Start () {
		vsManager = GameObject.Find("selectVillagers").GetComponent<villagerSelectionManager>();
	
	}
	
	void OnPress(bool pressed)
	{
	if (pressed)
			{
			if (ourID!=-100)
				{
				return;
				}
			ourID=	UICamera.currentTouchID;	
			vsManager.SelectedVillager(villagerNumber,UICamera.lastHit.point);
			}
	else
		{
		if (ourID!=UICamera.currentTouchID)
			{
			return;
			}
		ourID=-100;
		vsManager.ReleasedVillager(villagerNumber);
		}
	}

	void OnDrag (Vector2 delta)
	{
		if(ourID!=UICamera.currentTouchID)
		{
		return;
		}		vsManager.UpdateSelectedVillager(UICamera.lastHit.point);
	}
}
