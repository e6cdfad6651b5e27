/*
 * Lays out two hex-tile cliffs, red on the right base and blue on the left base, from each side's
 * 35-entry brick flags, and scatters three sheep, three hay and three corn items onto random free
 * tiles of each side. Each tile gets a numeric code: brick, item, or leftover empty. Brick and
 * empty tiles pick a prefab from which of four grid neighbours are also non-item tiles; item tiles
 * get a fixed prefab plus an item group object. The chosen tile numbers are stored per side and,
 * in online games, sent as comma-separated strings with the player's selections. Finally the
 * combined cliff mesh child is renamed, layered and given a convex collider, and each cliff base
 * is moved under its group.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using Combu;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using DG.Tweening;

public partial class gameController : MonoBehaviour {
	/// <summary>
	/// Fills redCompleted/blueCompleted, redTileNumber/blueTileNumber and the side item arrays for
	/// the sides flagged true. With placeObject false only red tile numbers are computed and no red
	/// objects are created; the early return that does this sits inside the red block.
	/// </summary>
	public void PlaceTiles(bool redSide, bool blueSide, bool placeObject=true)
	{
		// Every case of the tile-code switches below assigns this, because codes are only ever 0
		// to 4 and each neighbour table covers all 16 masks.
		GameObject masterTile=null;
		// Lookup grid indexed [x, y] with x in 0..4 and y in 0..16; a cell holds the tile index
		// placed there, or -1 where no tile exists.
		int[,] tileArray=new int[5,17];
		int j=0;
		for(j=0;j<17;j++)
		{
			for(int k=0;k<5;k++)
				tileArray[k,j]=-1;
		}
		j=0;
		// Fills the grid from tileGridLocation, so a neighbour's tile index can be found from its
		// coordinates during the mask checks below.
		for(j=0;j<35;j++)
			tileArray[(int)tileGridLocation[j].x,(int)tileGridLocation[j].y]=j;
		// Fresh arrays on every call. Codes used: 3 for a brick tile, -1 for a free tile while
		// items are being placed, 0/1/2 for sheep/hay/corn, and 4 for a free tile left over. A
		// side that is not enabled keeps all zeros and is never read.
		redCompleted = new int[35];
		blueCompleted = new int[35];
		int redAvailable=0;
		int blueAvailable=0;
		int chance;
		for(j=0;j<35;j++)
		{
			if(redSide==true)
			{
				if(redBricks[j]==true)
				{
					redCompleted[j]=3;
				}else
				{
					redAvailable++;
					redCompleted[j]=-1;
				}
			}
			if(blueSide==true)
			{
				if(blueBricks[j]==true)
				{
					blueCompleted[j]=3;
				}else
				{
					blueAvailable++;
					blueCompleted[j]=-1;
				}
			}
		}
		chance=0;
		// Nine placement rounds per side: rounds 0 to 2 place code 0, rounds 3 to 5 code 1, rounds
		// 6 to 8 code 2, so each side ends with exactly three of each item when enough free tiles
		// exist.
		for(j=0;j<9;j++)
		{
			if(redSide==true)
			{
				if(j<3)
				{
					// The integer overload of Random.Range excludes the upper bound, so chance is
					// a tile index from 0 to 34.
					chance=UnityEngine.Random.Range(0, 35);
					if(redCompleted[chance]==-1)
					{
						redCompleted[chance]=0;
					}else
					{
						// When the drawn tile is taken, probe forward for the next free one,
						// wrapping past the last index. Example: chance 33 with tiles 33 and 34
						// taken reaches r = 35, which is reset to 0, so tile 0 is checked next.
						int r;
						for(r=chance;r<36;r++)
						{
							if(r==35)
								r=0;
							if(redCompleted[r]==-1)
							{
								redCompleted[r]=0;
								break;
							}			
						}
					}
				}else if(j<6)
				{
					// Same draw and forward probe as the first three rounds, writing code 1.
					chance=UnityEngine.Random.Range(0, 35);
					if(redCompleted[chance]==-1)
					{
						redCompleted[chance]=1;
					}else
					{
						int r;
						for(r=chance;r<36;r++)
						{
							if(r==35)
								r=0;
							if(redCompleted[r]==-1)
							{
								redCompleted[r]=1;
								break;
							}			
						}
					}
				}else
				{
					// Same draw and forward probe, writing code 2.
					chance=UnityEngine.Random.Range(0, 35);
					if(redCompleted[chance]==-1)
					{
						redCompleted[chance]=2;
					}else
					{
						int r;
						for(r=chance;r<36;r++)
						{
							if(r==35)
								r=0;
							if(redCompleted[r]==-1)
							{
								redCompleted[r]=2;
								break;
							}			
						}
					}
				}
			}
			if(blueSide==true)
			{
				// Blue draws its index once before choosing the item code; the red branches above
				// draw inside each branch, which gives the same result.
				chance=UnityEngine.Random.Range(0, 35);
				// Blue uses the same round thresholds and wrapping probe as red.
				if(j<3)
				{
					if(blueCompleted[chance]==-1)
					{
						blueCompleted[chance]=0;
					}else
					{
						int r;
						for(r=chance;r<36;r++)
						{
							if(r==35)
								r=0;
							if(blueCompleted[r]==-1)
							{
								blueCompleted[r]=0;
								break;
							}			
						}
					}
				}else if(j<6)
				{
					if(blueCompleted[chance]==-1)
					{
						blueCompleted[chance]=1;
					}else
					{
						int r;
						for(r=chance;r<36;r++)
						{
							if(r==35)
								r=0;
							if(blueCompleted[r]==-1)
							{
								blueCompleted[r]=1;
								break;
							}			
						}
					}
				}else
				{
					if(blueCompleted[chance]==-1)
					{
						blueCompleted[chance]=2;
					}else
					{
						int r;
						for(r=chance;r<36;r++)
						{
							if(r==35)
								r=0;
							if(blueCompleted[r]==-1)
							{
								blueCompleted[r]=2;
								break;
							}			
						}
					}
				}
			}
		}
		j=0;
		// Any tile still free after the nine items are placed becomes code 4, so every tile of an
		// enabled side now holds a code from 0 to 4.
		for(j=0;j<35;j++)
		{
			if(redCompleted[j]==-1)
			{
				if(redSide==true)
					redCompleted[j]=4;
			}
			if(blueCompleted[j]==-1)
			{
				if(blueSide==true)
					blueCompleted[j]=4;
			}
		}
		// Decimal digit mask: the leading 1 is a fixed base and each lower digit is set to 1 when
		// one neighbour direction holds a non-item tile, giving 16 possible values.
		int neighbourMask=10000;
		GameObject detailedItem;
		// Per-kind counters from 1 to 3 that choose the slot in the side item arrays and suffix
		// the object name.
		int sheepNumber=1;
		int hayNumber=1;
		int cornNumber=1;
		if(redSide==true)
		{
			for(j=0;j<35;j++)
			{
				neighbourMask=10000;
				detailedItem=null;

				// Codes 0 to 2 place an item tile, 3 a brick tile and 4 a leftover tile; each case
				// also writes redTileNumber[j].
				switch (redCompleted[j])
				{
				// Sheep tile: flat hexTile_00 plus a sheep group object from the chosen island's
				// red team prefabs.
				case 0: if(placeObject==true)
					{
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_00", typeof(GameObject)))as GameObject	;
						detailedItem =Instantiate (Resources.Load("prefabs/" +redChosenIsland+"/redTeam/R_sheepGroup", typeof(GameObject)))as GameObject	;
						// Item objects go under redSideItemGroup, at the local position stored for
						// this tile index.
						detailedItem.transform.parent=redSideItemGroup.transform;
						detailedItem.transform.localPosition=redPositions[j];
						// In a local two-player game the red items get zero local rotation;
						// otherwise they keep the prefab's rotation.
						if(local2PlayerGame==true)
							detailedItem.transform.localEulerAngles=new Vector3(0,0,0);
						detailedItem.name="redSideItemOne"+sheepNumber;
						// Sheep use slots 0 to 2 of redSideItems, and redSideItemPosition keeps
						// the tile index of each. A fourth sheep would match no case and would not
						// be stored.
						switch(sheepNumber)
						{
						case 1:
							redSideItems[0]=detailedItem;
							redSideItemPosition[0]=j;
							break;
						case 2:
							redSideItems[1]=detailedItem;
							redSideItemPosition[1]=j;
							break;
						case 3:
							redSideItems[2]=detailedItem;
							redSideItemPosition[2]=j;
							break;
						}
					}
					// The counter advances even when placeObject is false, so it always matches
					// the number of sheep tiles seen.
					sheepNumber+=1;
					// Negative tile numbers mark item tiles: -1 sheep, -2 hay, -3 corn; brick and
					// leftover tiles get 0 or above.
					redTileNumber[j]=-1;
					break;
				// Hay and corn tiles share the hexTile_31 base; hay fills item slots 3 to 5.
				case 1: if(placeObject==true)
					{
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_31", typeof(GameObject)))as GameObject	;
						detailedItem =Instantiate (Resources.Load("prefabs/" +redChosenIsland+"/redTeam/R_hayGroup", typeof(GameObject)))as GameObject	;
						detailedItem.transform.parent=redSideItemGroup.transform;
						detailedItem.transform.localPosition=redPositions[j];
						if(local2PlayerGame==true)
							detailedItem.transform.localEulerAngles=new Vector3(0,0,0);
						detailedItem.name="redSideItemTwo"+hayNumber;
						switch(hayNumber)
						{
						case 1:
							redSideItems[3]=detailedItem;
							redSideItemPosition[3]=j;
							break;
						case 2:
							redSideItems[4]=detailedItem;
							redSideItemPosition[4]=j;
							break;
						case 3:
							redSideItems[5]=detailedItem;
							redSideItemPosition[5]=j;
							break;
						}
					}
					hayNumber+=1;
					redTileNumber[j]=-2;
					break;
				// Corn fills item slots 6 to 8 and is stored as -3.
				case 2: if(placeObject==true)
					{
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_31", typeof(GameObject)))as GameObject	;
						detailedItem =Instantiate (Resources.Load("prefabs/" +redChosenIsland+"/redTeam/R_cornGroup", typeof(GameObject)))as GameObject	;
						detailedItem.transform.parent=redSideItemGroup.transform;
						detailedItem.transform.localPosition=redPositions[j];
						if(local2PlayerGame==true)
							detailedItem.transform.localEulerAngles=new Vector3(0,0,0);
						detailedItem.name="redSideItemThree"+cornNumber;
						switch(cornNumber)
						{
						case 1:
							redSideItems[6]=detailedItem;
							redSideItemPosition[6]=j;
							break;
						case 2:
							redSideItems[7]=detailedItem;
							redSideItemPosition[7]=j;
							break;
						case 3:
							redSideItems[8]=detailedItem;
							redSideItemPosition[8]=j;
							break;
						}
					}
					cornNumber+=1;
					redTileNumber[j]=-3;
					break;

				// Brick tile: set one mask digit per neighbour whose code is above 2, meaning a
				// brick or leftover tile rather than an item. The offsets checked are (x-1, y-1)
				// for 1000, (x, y-2) for 100, (x+1, y+1) for 10 and (x, y+2) for 1.
				case 3: 
					// The bounds tests keep every lookup inside the 5 by 17 grid before the cell
					// is read, and the -1 test skips grid cells that hold no tile.
					if(tileGridLocation[j].x>0 && tileGridLocation[j].y>0 && tileArray[(int)tileGridLocation[j].x-1,(int)tileGridLocation[j].y-1]!=-1 && redCompleted[tileArray[(int)tileGridLocation[j].x-1,(int)tileGridLocation[j].y-1]]>2)
					{
						neighbourMask+=1000;
					}
					if(tileGridLocation[j].y>1 && tileArray[(int)tileGridLocation[j].x,(int)tileGridLocation[j].y-2]!=-1 && redCompleted[tileArray[(int)tileGridLocation[j].x,(int)tileGridLocation[j].y-2]]>2)
					{
						neighbourMask+=100;
					}
					if(tileGridLocation[j].x<4 && tileGridLocation[j].y<16 && tileArray[(int)tileGridLocation[j].x+1,(int)tileGridLocation[j].y+1]!=-1 && redCompleted[tileArray[(int)tileGridLocation[j].x+1,(int)tileGridLocation[j].y+1]]>2)
					{
						neighbourMask+=10;
					}
					if(tileGridLocation[j].y<15 && tileArray[(int)tileGridLocation[j].x,(int)tileGridLocation[j].y+2]!=-1 && redCompleted[tileArray[(int)tileGridLocation[j].x,(int)tileGridLocation[j].y+2]]>2)
					{
						neighbourMask+=1;
					}

					// The mask selects the brick prefab and its number. Example: a tile at (2, 5)
					// with a leftover tile at (1, 4) and a brick at (2, 7) gives 10000 + 1000 + 1
					// = 11001, which loads hexTile_05 and stores 5.
					switch(neighbourMask)
					{
					case 10000:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_01", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=1;
						break;
					case 11000:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_02", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=2;
						break;
					case 10100:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_03", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=3;
						break;
					case 10010:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_04", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=4;
						break;
					case 10001:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_05", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=5;
						break;
					// Several masks share a prefab: 11100 uses the same piece as 11000, and 11001,
					// 10110 and 10011 reuse 05, 03 and 04.
					case 11100:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_02", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=2;
						break;
					case 11010:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_06", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=6;
						break;
					case 11001:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_05", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=5;
						break;
					case 10110:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_03", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=3;
						break;
					case 10101:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_07", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=7;
						break;
					case 10011:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_04", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=4;
						break;
					case 10111:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_08", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=8;
						break;
					case 11011:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_11", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=11;
						break;
					case 11101:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_10", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=10;
						break;
					case 11110:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_09", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=9;
						break;
					case 11111:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_12", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=12;
						break;
					}
					break;

				// Leftover tile: the same four neighbour tests as the brick case, but the mask
				// selects from a separate prefab set, numbers 0 and 13 to 27.
				case 4: 
					if(tileGridLocation[j].x>0 && tileGridLocation[j].y>0 && tileArray[(int)tileGridLocation[j].x-1,(int)tileGridLocation[j].y-1]!=-1 && redCompleted[tileArray[(int)tileGridLocation[j].x-1,(int)tileGridLocation[j].y-1]]>2)
					{
						neighbourMask+=1000;
					}
					if(tileGridLocation[j].y>1 && tileArray[(int)tileGridLocation[j].x,(int)tileGridLocation[j].y-2]!=-1 && redCompleted[tileArray[(int)tileGridLocation[j].x,(int)tileGridLocation[j].y-2]]>2)
					{
						neighbourMask+=100;
					}
					if(tileGridLocation[j].x<4 && tileGridLocation[j].y<16 && tileArray[(int)tileGridLocation[j].x+1,(int)tileGridLocation[j].y+1]!=-1 && redCompleted[tileArray[(int)tileGridLocation[j].x+1,(int)tileGridLocation[j].y+1]]>2)
					{
						neighbourMask+=10;
					}
					if(tileGridLocation[j].y<15 && tileArray[(int)tileGridLocation[j].x,(int)tileGridLocation[j].y+2]!=-1 && redCompleted[tileArray[(int)tileGridLocation[j].x,(int)tileGridLocation[j].y+2]]>2)
					{
						neighbourMask+=1;
					}

					switch(neighbourMask)
					{
					// No qualifying neighbour gives the plain hexTile_00 and tile number 0, the
					// same base used under sheep.
					case 10000:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_00", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=0;
						break;
					case 11000:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_24", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=24;
						break;
					case 10100:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_25", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=25;
						break;
					case 10010:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_26", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=26;
						break;
					case 10001:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_27", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=27;
						break;
					case 11100:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_18", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=18;
						break;
					case 11010:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_14", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=14;
						break;
					case 11001:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_17", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=17;
						break;
					case 10110:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_15", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=15;
						break;
					case 10101:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_13", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=13;
						break;
					case 10011:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_16", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=16;
						break;
					case 10111:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_20", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=20;
						break;
					case 11011:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_22", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=22;
						break;
					case 11101:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_19", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=19;
						break;
					case 11110:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_21", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=21;
						break;
					case 11111:
						if(placeObject==true)
							masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_23", typeof(GameObject)))as GameObject	;
						redTileNumber[j]=23;
						break;
					}
					break;
				}
			
				// Each new tile goes under the right cliff base at its stored hex position, at a
				// fixed height of 3.5 and unit scale.
				if(placeObject==true)
				{
					masterTile.transform.parent=cliffRightBase.transform;
					masterTile.transform.localPosition=new Vector3(cliffHexPositions[j].x,3.5f,cliffHexPositions[j].y);
					masterTile.transform.localScale = new Vector3 (1, 1, 1);
				}
			}
			// Without placed objects there is nothing to send or finish, so the method stops here.
			// This also skips the whole blue pass even when blueSide is true.
			if(placeObject==false)
				return;
			// Online, red's tile numbers are sent as the host tiles, after the local player's
			// island, launcher and villager selections from Combu custom data.
			if(onlineGame==true)
			{
				string tilesString=string.Empty;
				for(j=0;j<35;j++)
				{
					// Builds one entry per tile followed by a comma, for example "1,-1,24," for
					// the first three tiles, so the string ends with a comma.
					tilesString = tilesString + string.Empty + redTileNumber[j]+",";
				}
				// int.Parse throws if the stored island or launcher value is not an integer
				// string.
				tnetRFCscript.SendSelectedIsland (int.Parse (CombuManager.localUser.customData ["selectedIsland"].ToString ()));
				tnetRFCscript.SendSelectedLauncher (int.Parse (CombuManager.localUser.customData ["selectedLauncher"].ToString ()));
				tnetRFCscript.SendSelectedVillagers (CombuManager.localUser.customData ["selectedVillagers"].ToString ());

				tnetRFCscript.SendHostTiles (tilesString);
			}
			// Lets every item under the red group handle UpdateSortingOrder; objects without that
			// method are skipped.
			redSideItemGroup.BroadcastMessage("UpdateSortingOrder",SendMessageOptions.DontRequireReceiver);
		}
		// Counters restart so the blue item slots are numbered from 1 again.
		sheepNumber=1;
		hayNumber=1;
		cornNumber=1;
		if(blueSide==true)
		{
			for(j=0;j<35;j++)
			{
				neighbourMask=10000;
				// The blue pass creates its objects without checking placeObject.
				switch (blueCompleted[j])
				{
				case 0:
					masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_00", typeof(GameObject)))as GameObject	;
					detailedItem =Instantiate (Resources.Load("prefabs/" +blueChosenIsland+"/blueTeam/B_sheepGroup", typeof(GameObject)))as GameObject	;
					detailedItem.transform.parent=blueSideItemGroup.transform;
					detailedItem.transform.localPosition=bluePositions[j];
					// In a local two-player game blue items are turned 180 degrees about the
					// vertical axis, facing the opposite way to red's zero rotation.
					if(local2PlayerGame==true)
						detailedItem.transform.localEulerAngles=new Vector3(0,180,0);
					detailedItem.name="blueSideItemOne"+sheepNumber;
					switch(sheepNumber)
					{
					case 1:
						blueSideItems[0]=detailedItem;
						blueSideItemPosition[0]=j;
						break;
					case 2:
						blueSideItems[1]=detailedItem;
						blueSideItemPosition[1]=j;
						break;
					case 3:
						blueSideItems[2]=detailedItem;
						blueSideItemPosition[2]=j;
						break;
					}
					sheepNumber+=1;
					blueTileNumber[j]=-1;
					break;
				case 1:
					masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_31", typeof(GameObject)))as GameObject	;
					detailedItem =Instantiate (Resources.Load("prefabs/" +blueChosenIsland+"/blueTeam/B_hayGroup", typeof(GameObject)))as GameObject	;
					detailedItem.transform.parent=blueSideItemGroup.transform;
					detailedItem.transform.localPosition=bluePositions[j];
					if(local2PlayerGame==true)
						detailedItem.transform.localEulerAngles=new Vector3(0,180,0);
					detailedItem.name="blueSideItemTwo"+hayNumber;
					switch(hayNumber)
					{
					case 1:
						blueSideItems[3]=detailedItem;
						blueSideItemPosition[3]=j;
						break;
					case 2:
						blueSideItems[4]=detailedItem;
						blueSideItemPosition[4]=j;
						break;
					case 3:
						blueSideItems[5]=detailedItem;
						blueSideItemPosition[5]=j;
						break;
					}
					hayNumber+=1;
					blueTileNumber[j]=-2;
					break;
				case 2:
					masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_31", typeof(GameObject)))as GameObject	;
					detailedItem =Instantiate (Resources.Load("prefabs/" +blueChosenIsland+"/blueTeam/B_cornGroup", typeof(GameObject)))as GameObject	;
					detailedItem.transform.parent=blueSideItemGroup.transform;
					detailedItem.transform.localPosition=bluePositions[j];
					if(local2PlayerGame==true)
						detailedItem.transform.localEulerAngles=new Vector3(0,180,0);
					detailedItem.name="blueSideItemThree"+cornNumber;
					switch(cornNumber)
					{
					case 1:
						blueSideItems[6]=detailedItem;
						blueSideItemPosition[6]=j;
						break;
					case 2:
						blueSideItems[7]=detailedItem;
						blueSideItemPosition[7]=j;
						break;
					case 3:
						blueSideItems[8]=detailedItem;
						blueSideItemPosition[8]=j;
						break;
					}
					cornNumber+=1;
					blueTileNumber[j]=-3;
					break;

				// Each neighbour offset adds the digit that red gives to the opposite offset:
				// (x-1, y-1) adds 10 here but 1000 for red, (x+1, y+1) adds 1000 instead of 10,
				// and likewise for 1 and 100. The same prefab table then serves the left cliff
				// with the neighbourhood mirrored through the tile.
				case 3:
					if(tileGridLocation[j].x>0 && tileGridLocation[j].y>0 && tileArray[(int)tileGridLocation[j].x-1,(int)tileGridLocation[j].y-1]!=-1 && blueCompleted[tileArray[(int)tileGridLocation[j].x-1,(int)tileGridLocation[j].y-1]]>2)
					{
						neighbourMask+=10;
					}
					if(tileGridLocation[j].y>1 && tileArray[(int)tileGridLocation[j].x,(int)tileGridLocation[j].y-2]!=-1 && blueCompleted[tileArray[(int)tileGridLocation[j].x,(int)tileGridLocation[j].y-2]]>2)
					{
						neighbourMask+=1;
					}
					if(tileGridLocation[j].x<4 && tileGridLocation[j].y<16 && tileArray[(int)tileGridLocation[j].x+1,(int)tileGridLocation[j].y+1]!=-1 && blueCompleted[tileArray[(int)tileGridLocation[j].x+1,(int)tileGridLocation[j].y+1]]>2)
					{
						neighbourMask+=1000;
					}
					if(tileGridLocation[j].y<15 && tileArray[(int)tileGridLocation[j].x,(int)tileGridLocation[j].y+2]!=-1 && blueCompleted[tileArray[(int)tileGridLocation[j].x,(int)tileGridLocation[j].y+2]]>2)
					{
						neighbourMask+=100;
					}
					// The same brick mask-to-prefab table as red; only the digit weights above
					// differ.
					switch(neighbourMask)
					{
					case 10000:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_01", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=1;
						break;
					case 11000:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_02", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=2;
						break;
					case 10100:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_03", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=3;
						break;
					case 10010:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_04", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=4;
						break;
					case 10001:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_05", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=5;
						break;
					case 11100:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_02", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=2;
						break;
					case 11010:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_06", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=6;
						break;
					case 11001:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_05", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=5;
						break;
					case 10110:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_03", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=3;
						break;
					case 10101:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_07", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=7;
						break;
					case 10011:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_04", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=4;
						break;
					case 10111:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_08", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=8;
						break;
					case 11011:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_11", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=11;
						break;
					case 11101:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_10", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=10;
						break;
					case 11110:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_09", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=9;
						break;
					case 11111:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_12", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=12;
						break;
					}
					break;

				// Leftover blue tiles use the mirrored weights with red's leftover prefab table.
				case 4:
					if(tileGridLocation[j].x>0 && tileGridLocation[j].y>0 && tileArray[(int)tileGridLocation[j].x-1,(int)tileGridLocation[j].y-1]!=-1 && blueCompleted[tileArray[(int)tileGridLocation[j].x-1,(int)tileGridLocation[j].y-1]]>2)
					{
						neighbourMask+=10;
					}
					if(tileGridLocation[j].y>1 && tileArray[(int)tileGridLocation[j].x,(int)tileGridLocation[j].y-2]!=-1 && blueCompleted[tileArray[(int)tileGridLocation[j].x,(int)tileGridLocation[j].y-2]]>2)
					{
						neighbourMask+=1;
					}
					if(tileGridLocation[j].x<4 && tileGridLocation[j].y<16 && tileArray[(int)tileGridLocation[j].x+1,(int)tileGridLocation[j].y+1]!=-1 && blueCompleted[tileArray[(int)tileGridLocation[j].x+1,(int)tileGridLocation[j].y+1]]>2)
					{
						neighbourMask+=1000;
					}
					if(tileGridLocation[j].y<15 && tileArray[(int)tileGridLocation[j].x,(int)tileGridLocation[j].y+2]!=-1 && blueCompleted[tileArray[(int)tileGridLocation[j].x,(int)tileGridLocation[j].y+2]]>2)
					{
						neighbourMask+=100;
					}
					switch(neighbourMask)
					{
					case 10000:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_00", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=0;
						break;
					case 11000:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_24", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=24;
						break;
					case 10100:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_25", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=25;
						break;
					case 10010:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_26", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=26;
						break;
					case 10001:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_27", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=27;
						break;
					case 11100:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_18", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=18;
						break;
					case 11010:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_14", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=14;
						break;
					case 11001:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_17", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=17;
						break;
					case 10110:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_15", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=15;
						break;
					case 10101:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_13", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=13;
						break;
					case 10011:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_16", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=16;
						break;
					case 10111:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_20", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=20;
						break;
					case 11011:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_22", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=22;
						break;
					case 11101:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_19", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=19;
						break;
					case 11110:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_21", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=21;
						break;
					case 11111:
						masterTile = Instantiate (Resources.Load("prefabs/cliff/hexTile_23", typeof(GameObject)))as GameObject	;
						blueTileNumber[j]=23;
						break;
					}
					break;
				}
			
				// Blue tiles go under the left cliff base at the same hex positions and height
				// used for red.
				masterTile.transform.parent=cliffLeftBase.transform;
				masterTile.transform.localPosition=new Vector3(cliffHexPositions[j].x,3.5f,cliffHexPositions[j].y);
				// The sorting-order broadcast runs once per tile here, so blue items already
				// placed are updated again on each later iteration.
				blueSideItemGroup.BroadcastMessage("UpdateSortingOrder",SendMessageOptions.DontRequireReceiver);
				masterTile.transform.localScale = new Vector3 (1, 1, 1);
			}
			// Online, blue's tile numbers are sent as the guest tiles, in the same comma format as
			// the host string.
			if(onlineGame==true)
			{
				string tilesString=string.Empty;
				for(j=0;j<35;j++)
				{
					tilesString = tilesString + string.Empty + blueTileNumber[j]+",";
				}
				tnetRFCscript.SendSelectedIsland (int.Parse (CombuManager.localUser.customData ["selectedIsland"].ToString ()));
				tnetRFCscript.SendSelectedLauncher (int.Parse (CombuManager.localUser.customData ["selectedLauncher"].ToString ()));
				tnetRFCscript.SendSelectedVillagers (CombuManager.localUser.customData ["selectedVillagers"].ToString ());
				tnetRFCscript.SendGuestTiles (tilesString);
			}
		}
		// Finishing step for each placed cliff: find the child named COMBINED_MESH_DATA, rename
		// it, put it on layer 8, make its MeshCollider convex, then move the base under its group
		// with an identity local transform.
		Transform tempTransform;
		if(redSide==true)
		{
			for(j=0;j<cliffRightBase.transform.childCount;j++)
			{
				tempTransform=cliffRightBase.transform.GetChild(j);
				// Only the first child with that exact name is changed; if no child has it,
				// nothing is renamed and only the reparenting below happens.
				if(tempTransform.gameObject.name=="COMBINED_MESH_DATA")
				{
					tempTransform.gameObject.name="cliffRight";
					tempTransform.gameObject.layer=8;
					// GetComponent returns null when the child has no MeshCollider, and setting
					// convex would then throw.
					tempTransform.gameObject.GetComponent<MeshCollider> ().convex = true;
					break;
				}
			}
			// Reparenting after setting up the collider leaves the base at zero position, zero
			// rotation and unit scale relative to cliffRightGroup.
			cliffRightBase.transform.parent=cliffRightGroup.transform;
			cliffRightBase.transform.localPosition=new Vector3(0,0,0);
			cliffRightBase.transform.localEulerAngles=new Vector3(0,0,0);
			cliffRightBase.transform.localScale=new Vector3(1,1,1);
		}
		if(blueSide==true)
		{
			// Same search, rename, layer and collider setup for the left cliff, which becomes
			// cliffLeft under cliffLeftGroup.
			for(j=0;j<cliffLeftBase.transform.childCount;j++)
			{
				tempTransform=cliffLeftBase.transform.GetChild(j);
				if(cliffLeftBase.transform.GetChild(j).gameObject.name=="COMBINED_MESH_DATA")
				{
					tempTransform.gameObject.name="cliffLeft";
					tempTransform.gameObject.layer=8;
					tempTransform.gameObject.GetComponent<MeshCollider> ().convex = true;
					break;
				}
			}
			cliffLeftBase.transform.parent=cliffLeftGroup.transform;
			cliffLeftBase.transform.localPosition=new Vector3(0,0,0);
			cliffLeftBase.transform.localEulerAngles=new Vector3(0,0,0);
			cliffLeftBase.transform.localScale=new Vector3(1,1,1);
		}
	}
}
