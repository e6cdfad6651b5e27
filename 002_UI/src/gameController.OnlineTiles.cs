/*
 * Builds the two cliff boards for an online match from comma-separated tile codes, and manages the
 * red and blue tower rebuild boosts and forcefield meters. PlaceHostTiles fills the right cliff
 * and the red side items, and PlaceGuestTiles mirrors it for the left cliff and the blue side
 * items. Each reads 35 codes, instantiates one hex tile prefab per code at cliffHexPositions, and
 * adds a sheep, hay or corn group for the codes -1, -2 and -3. Each then finishes the cliff by
 * preparing a child named COMBINED_MESH_DATA and reparenting the cliff base under its group. The
 * forcefield pair works in two steps: a Start method sends the start time to the first building's
 * meter, and the matching Completed method raises the shield only when its conditions hold.
 */
using UnityEngine;
using System;

public partial class gameController : MonoBehaviour {
	
	/// <summary>
	/// A value of -1 skips both steps; any other value is used as an index into blueBuildingsGroup.
	/// BoostRebuilding reaches every blue villager component that handles it, and the plus icon
	/// flashes at the position of the building being repaired.
	/// </summary>
	public void BoostBlueRebuild () {
	
        if (blueBuildingToRepair != -1)
        {
            blueVillagers.BroadcastMessage("BoostRebuilding", SendMessageOptions.DontRequireReceiver);
        }

        if (blueBuildingToRepair != -1)
        {
            launcherControlLeftScript.FlashGreenPlusIcon(blueBuildingsGroup[blueBuildingToRepair].transform.position);
        }
	
	}

	
    /// <summary>
    /// Time.time tells the meter when it started. The first element of redBuildingsGroup must
    /// exist.
    /// </summary>
    void StartOurRedForcefieldMeter () {

        redBuildingsGroup[0].SendMessage("ShowForcefieldMeter", Time.time);
	
    } 
	
    public void RedForceFieldMeterCompleted () {
		
        // The shield comes back only while more than one red building is active and the game is
        // running; otherwise redShieldDown and the forcefield stay as they were.
        if (redBuildingsActive > 1 && gameActive == true)
        {
            redShieldDown = false;
            redTowerForceField.SetActive(true);
        }
	
    }
    void StartOurBlueForcefieldMeter () {

        // This is the blue twin of StartOurRedForcefieldMeter and targets the first blue building.
        blueBuildingsGroup[0].SendMessage("ShowForcefieldMeter", Time.time);
	
    } 
	
    public void BlueForceFieldMeterCompleted () {
		
        // This uses the same rule as the red side: more than one active building and an active
        // game.
        if (blueBuildingsActive > 1 && gameActive == true)
        {
            blueShieldDown = false;
            blueTowerForceField.SetActive(true);
        }
	
    }
	
	/// <summary>
	/// sideInfo must hold at least 35 codes, each followed by a comma. For example, "7,-1,12,"
	/// produces hexTile_07, then hexTile_00 with a sheep group, then hexTile_12. The host's tiles
	/// go on the right cliff and its items on the red side.
	/// </summary>
	public void PlaceHostTiles (string sideInfo){
	
		int index = 0;
		
		string remainingCodes = sideInfo;
		
		GameObject ourHexTile = null;
		
		string tileCode = string.Empty;
		
		GameObject ourSideItem;
		
		// These per-kind counters start at 1 and choose the slot ranges 0–2, 3–5 and 6–8 in
		// redSideItems. A fourth item of one kind is still created and named, but matches no case
		// and is stored in no slot.
		int redItemOnePosition = 1;
		int redItemTwoPosition = 1;
		int redItemThreePosition = 1;
		
		for (int i = 0;  i< 35;  i++)  
		{  
		
			// If no comma remains, IndexOf returns -1 and Substring throws, so the last code also
			// needs a trailing comma.
			index = remainingCodes.IndexOf(",");
		
			tileCode = remainingCodes.Substring(0, index);
			
			// Single-digit codes are padded, so "7" becomes "07" and matches the prefab name
			// hexTile_07. Codes such as "12" and "-1" are left as they are.
			if (tileCode.Length == 1) {
				tileCode = "0" + tileCode;
			}
							
	
			switch (tileCode) {
			
			
				case "-1":
				    ourHexTile = Instantiate(Resources.Load("prefabs/cliff/hexTile_00", typeof(GameObject))) as GameObject;
					
					// The item uses the same index i as the tile, so redPositions must be
					// index-aligned with cliffHexPositions.
					ourSideItem = Instantiate(Resources.Load("prefabs/" + redChosenIsland + "/redTeam/R_sheepGroup", typeof(GameObject))) as GameObject;
					ourSideItem.transform.parent = redSideItemGroup.transform;
					ourSideItem.transform.localPosition = redPositions[i];
					ourSideItem.name = "redSideItemOne" + redItemOnePosition;
					
					switch (redItemOnePosition)
					{
						
						case 1: 
							redSideItems[0] = ourSideItem;
							
							// This records which of the 35 tiles holds the item, so later code can
							// map a slot back to its tile.
							redSideItemPosition[0] = i;
                            redSideItems[0].BroadcastMessage("UpdateSortingOrder", SendMessageOptions.DontRequireReceiver);
						break;
						
						case 2:
							redSideItems[1] = ourSideItem;
							
							redSideItemPosition[1] = i;
                            redSideItems[1].BroadcastMessage("UpdateSortingOrder", SendMessageOptions.DontRequireReceiver);
						break;
						
						case 3:
							redSideItems[2] = ourSideItem;
							
							redSideItemPosition[2] = i;
                            redSideItems[2].BroadcastMessage("UpdateSortingOrder", SendMessageOptions.DontRequireReceiver);
						break;
						
					}
					
					redItemOnePosition++;
					
				
				break;
				
				
				// Hay (-2) and corn (-3) both sit on hexTile_31, while sheep (-1) sit on
				// hexTile_00.
				case "-2":
				    ourHexTile = Instantiate(Resources.Load("prefabs/cliff/hexTile_31", typeof(GameObject))) as GameObject;

					ourSideItem = Instantiate(Resources.Load("prefabs/" + redChosenIsland + "/redTeam/R_hayGroup", typeof(GameObject))) as GameObject;
					ourSideItem.transform.parent = redSideItemGroup.transform;
					ourSideItem.transform.localPosition = redPositions[i];
					ourSideItem.name = "redSideItemTwo" + redItemTwoPosition;

					switch (redItemTwoPosition)
					{
						
						case 1: 
							redSideItems[3] = ourSideItem;
							
							redSideItemPosition[3] = i;
                            redSideItems[3].BroadcastMessage("UpdateSortingOrder", SendMessageOptions.DontRequireReceiver);
						break;
						
						case 2:
							redSideItems[4] = ourSideItem;
							
							redSideItemPosition[4] = i;
                            redSideItems[4].BroadcastMessage("UpdateSortingOrder", SendMessageOptions.DontRequireReceiver);
						break;
						
						case 3:
							redSideItems[5] = ourSideItem;
							
							redSideItemPosition[5] = i;
                            redSideItems[5].BroadcastMessage("UpdateSortingOrder", SendMessageOptions.DontRequireReceiver);
						break;
						
					}
					
					redItemTwoPosition++;					
				
				break;
				
				
				case "-3":
				    ourHexTile = Instantiate(Resources.Load("prefabs/cliff/hexTile_31", typeof(GameObject))) as GameObject;
					ourSideItem = Instantiate(Resources.Load("prefabs/" + redChosenIsland + "/redTeam/R_cornGroup", typeof(GameObject))) as GameObject;
					
					ourSideItem.transform.parent = redSideItemGroup.transform;
					ourSideItem.transform.localPosition = redPositions[i];
					ourSideItem.name = "redSideItemThree" + redItemThreePosition;
					
					switch (redItemThreePosition)
					{
						
						case 1: 
							redSideItems[6] = ourSideItem;
							
							redSideItemPosition[6] = i;
                            redSideItems[6].BroadcastMessage("UpdateSortingOrder", SendMessageOptions.DontRequireReceiver);
						break;
						
						case 2:
							redSideItems[7] = ourSideItem;
							
							redSideItemPosition[7] = i;
                            redSideItems[7].BroadcastMessage("UpdateSortingOrder", SendMessageOptions.DontRequireReceiver);
						break;
						
						case 3:
							redSideItems[8] = ourSideItem;
							
							redSideItemPosition[8] = i;
                            redSideItems[8].BroadcastMessage("UpdateSortingOrder", SendMessageOptions.DontRequireReceiver);
						break;
						
					}
					
					redItemThreePosition++;
					
				
				break;
				
				
				default:
    // Any other code is used directly as the prefab suffix under prefabs/cliff.
    ourHexTile = Instantiate(Resources.Load("prefabs/cliff/hexTile_" + tileCode, typeof(GameObject))) as GameObject;
				break;
			
			}
			
            
        // The parent is set before localPosition, so the position is relative to cliffRightBase.
        // The 2D hex position maps to x and z, and every tile sits at height 3.5.
        ourHexTile.transform.parent = cliffRightBase.transform;



        ourHexTile.transform.localPosition = new Vector3(
        cliffHexPositions[i].x,
         3.5f,
        cliffHexPositions[i].y);
        ourHexTile.transform.localScale = new Vector3(1, 1, 1);
		
		// This drops the consumed code and its comma. With "07,-1,", index is 2, which leaves
		// "-1,".
		remainingCodes = remainingCodes.Substring(index + 1, remainingCodes.Length - index - 1);
		
		} 
				

		// The search stops at the first child with this name. That child must have a MeshCollider,
		// or GetComponent returns null and setting convex throws.
		for (int i = 0; i < cliffRightBase.transform.childCount; 
			i++) 
		{
			Transform child = cliffRightBase.transform.GetChild(i);
			
			if (child.gameObject.name == "COMBINED_MESH_DATA"){
				child.gameObject.name = "cliffRight";
				child.gameObject.layer = 8;

                child.gameObject.GetComponent<MeshCollider>().convex = true;
				
				break;
			}; 
		}
		
		// Once reparented, the base's local transform is reset so the cliff lines up exactly with
		// cliffRightGroup.
		cliffRightBase.transform.parent = cliffRightGroup.transform;
		cliffRightBase.transform.localPosition = Vector3.zero;
		cliffRightBase.transform.localEulerAngles = Vector3.zero;
		cliffRightBase.transform.localScale = new Vector3(1, 1, 1);
		
	}
	
/// <summary>
/// This mirrors PlaceHostTiles for the guest: tiles go on cliffLeftBase, items go into
/// blueSideItems and bluePositions, and the same 35-code, trailing-comma format applies.
/// </summary>
public void PlaceGuestTiles (string sideInfo){
	
		int index = 0;
		
		string remainingCodes = sideInfo;
		
		GameObject ourHexTile = null;
		
		string tileCode = string.Empty;
		
		GameObject ourSideItem;
		
		int blueItemOnePosition = 1;
		int blueItemTwoPosition = 1;
		int blueItemThreePosition = 1;
		
		for (int i = 0;  i< 35;  i++)  
		{  
		
			index = remainingCodes.IndexOf(",");
		
			tileCode = remainingCodes.Substring(0, index);
			
			
			if (tileCode.Length == 1) {
				tileCode = "0" + tileCode;
			}
			
			// The island name is read again from CryptoPlayerPrefs on every iteration. When no
			// value is saved it falls back to 0, which gives "island0".
			blueChosenIsland = "island" + CryptoPlayerPrefs.GetInt("selectedIsland", 0);
			
			switch (tileCode) {
			
			
				case "-1":
				    ourHexTile = Instantiate(Resources.Load("prefabs/cliff/hexTile_00", typeof(GameObject))) as GameObject;
					ourSideItem = Instantiate(Resources.Load("prefabs/" + blueChosenIsland + "/blueTeam/B_sheepGroup", typeof(GameObject))) as GameObject;
					
					ourSideItem.transform.parent = blueSideItemGroup.transform;
					ourSideItem.transform.localPosition = bluePositions[i];
					ourSideItem.name = "blueSideItemOne" + blueItemOnePosition;
					
					switch (blueItemOnePosition)
					{
						
						case 1: 
							blueSideItems[0] = ourSideItem;
							
							blueSideItemPosition[0] = i;
                            blueSideItems[0].BroadcastMessage("UpdateSortingOrder", SendMessageOptions.DontRequireReceiver);
						break;
						
						case 2:
							blueSideItems[1] = ourSideItem;
							
							blueSideItemPosition[1] = i;
                            blueSideItems[1].BroadcastMessage("UpdateSortingOrder", SendMessageOptions.DontRequireReceiver);
						break;
						
						case 3:
							blueSideItems[2] = ourSideItem;
							
							blueSideItemPosition[2] = i;
                            blueSideItems[2].BroadcastMessage("UpdateSortingOrder", SendMessageOptions.DontRequireReceiver);
						break;
						
					}
					
					blueItemOnePosition++;
					
				
				break;
				
				
				case "-2":
				    ourHexTile = Instantiate(Resources.Load("prefabs/cliff/hexTile_31", typeof(GameObject))) as GameObject;

					ourSideItem = Instantiate(Resources.Load("prefabs/" + blueChosenIsland + "/blueTeam/B_hayGroup", typeof(GameObject))) as GameObject;
					
					ourSideItem.transform.parent = blueSideItemGroup.transform;
					ourSideItem.transform.localPosition = bluePositions[i];
					ourSideItem.name = "blueSideItemTwo" + blueItemTwoPosition;
					
					switch (blueItemTwoPosition)
					{
						
						case 1: 
							blueSideItems[3] = ourSideItem;
							
							blueSideItemPosition[3] = i;
                            blueSideItems[3].BroadcastMessage("UpdateSortingOrder", SendMessageOptions.DontRequireReceiver);
						break;
						
						case 2:
							blueSideItems[4] = ourSideItem;
							
							blueSideItemPosition[4] = i;
                            blueSideItems[4].BroadcastMessage("UpdateSortingOrder", SendMessageOptions.DontRequireReceiver);
						break;
						
						case 3:
							blueSideItems[5] = ourSideItem;
							
							blueSideItemPosition[5] = i;
                            blueSideItems[5].BroadcastMessage("UpdateSortingOrder", SendMessageOptions.DontRequireReceiver);
						break;
						
					}
					
					blueItemTwoPosition++;					
				
				break;
				
				
				case "-3":
				    ourHexTile = Instantiate(Resources.Load("prefabs/cliff/hexTile_31", typeof(GameObject))) as GameObject;
				    ourSideItem = Instantiate(Resources.Load("prefabs/" + blueChosenIsland + "/blueTeam/B_cornGroup", typeof(GameObject))) as GameObject;
					
					ourSideItem.transform.parent = blueSideItemGroup.transform;
					ourSideItem.transform.localPosition = bluePositions[i];
					ourSideItem.name = "blueSideItemThree" + blueItemThreePosition;
					
					switch (blueItemThreePosition)
					{
						
						case 1: 
							blueSideItems[6] = ourSideItem;
							
							blueSideItemPosition[6] = i;
                            blueSideItems[6].BroadcastMessage("UpdateSortingOrder", SendMessageOptions.DontRequireReceiver);
						break;
						
						case 2:
							blueSideItems[7] = ourSideItem;
							
							blueSideItemPosition[7] = i;
                            blueSideItems[7].BroadcastMessage("UpdateSortingOrder", SendMessageOptions.DontRequireReceiver);
						break;
						
						case 3:
							blueSideItems[8] = ourSideItem;
							
							blueSideItemPosition[8] = i;
                            blueSideItems[8].BroadcastMessage("UpdateSortingOrder", SendMessageOptions.DontRequireReceiver);
						break;
						
					}
					
					blueItemThreePosition++;
					
				
				break;
				
				
				default:
    ourHexTile = Instantiate(Resources.Load("prefabs/cliff/hexTile_" + tileCode, typeof(GameObject))) as GameObject;
				break;
			
			}
			
            // Scale is set both before and after parenting. The later assignment fixes the local
            // scale at 1 under cliffLeftBase.
            ourHexTile.transform.localScale = new Vector3(1, 1, 1);
			
            ourHexTile.transform.parent = cliffLeftBase.transform;



            ourHexTile.transform.localPosition = new Vector3(
            cliffHexPositions[i].x,
             3.5f,
            cliffHexPositions[i].y);
			
			ourHexTile.transform.localScale = new Vector3(1, 1, 1);
			
		// This advances past the current code the same way as in PlaceHostTiles.
		remainingCodes = remainingCodes.Substring(index + 1, remainingCodes.Length - index - 1);
		
		} 
				

		for (int i = 0; i < cliffLeftBase.transform.childCount; 
			i++) 
		{
			Transform child = cliffLeftBase.transform.GetChild(i);
			
			// This names the combined child "cliffLeft" instead of "cliffRight", with the same
			// layer 8 and convex collider.
			if (child.gameObject.name == "COMBINED_MESH_DATA"){
				child.gameObject.name = "cliffLeft";
				child.gameObject.layer = 8;
				
                child.gameObject.GetComponent<MeshCollider>().convex = true;
				
				break;
			}; 
		}
		
		// The left base is reset to the identity local transform under cliffLeftGroup.
		cliffLeftBase.transform.parent = cliffLeftGroup.transform;
		cliffLeftBase.transform.localPosition = Vector3.zero;
		cliffLeftBase.transform.localEulerAngles = Vector3.zero;
		cliffLeftBase.transform.localScale = new Vector3(1, 1, 1);
		
	}

	
	/// <summary>
	/// The meshes of theSender and its active children are merged into one new mesh on theSender's
	/// MeshFilter, so theSender must have a MeshFilter.
	/// </summary>
	void CombineIsland(GameObject theSender) {
			
			MeshFilter[] meshFilters = theSender.GetComponentsInChildren<MeshFilter>();
			CombineInstance[] combine = new CombineInstance[meshFilters.Length];
	
			//Combine all the children
			for (int j = 0; j < meshFilters.Length; j++) {
				combine[j].mesh = meshFilters[j].sharedMesh;
				// localToWorldMatrix places each piece's vertices in world coordinates, and the
				// merged mesh is then drawn under theSender's own transform.
				combine[j].transform = meshFilters[j].transform.localToWorldMatrix;
				// Hiding each source object leaves only the merged mesh visible. This can include
				// theSender itself when it holds a MeshFilter.
				meshFilters[j].gameObject.active = false;
			}
	
			//Apply the combined meshes to the parent
			theSender.transform.GetComponent<MeshFilter>().mesh = new Mesh();
			theSender.transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
			// theSender is reactivated because the loop may have turned it off along with its
			// children.
			theSender.transform.gameObject.active = true;
		}
	
}
