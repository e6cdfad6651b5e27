using UnityEngine;

/// <summary>
/// Component with an empty Start.
/// </summary>
public class myLeaderboard : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
}
