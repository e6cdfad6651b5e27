using UnityEngine;

/// <summary>
/// Holds the TNet object id of the RFC script, for RFCs sent by id.
/// </summary>
public class tnetHolder : MonoBehaviour {

	public int tnetRFCsObjectID;
}
