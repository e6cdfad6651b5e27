/*
 * Relays FinishedDucking to the assigned villager script; controllerScript must be set.
 */
using UnityEngine;

public class villagerAnim : MonoBehaviour {

	public villager controllerScript;

	public void FinishedDucking()
    {
		controllerScript.FinishedDucking ();
    }
}
