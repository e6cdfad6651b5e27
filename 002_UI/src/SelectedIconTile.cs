/*
 * Plain data holder: island, villager and pose numbers, plus an iconSelectionBridge reference.
 */
using UnityEngine.UI;
using UnityEngine;

public class SelectedIconTile : MonoBehaviour {

	public int theIsland;
    public int villagerNumber;
    public int poseNumber;

    public iconSelectionBridge iconBridgeScript;

}
