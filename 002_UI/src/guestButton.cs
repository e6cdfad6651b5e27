using UnityEngine;

/// <summary>
/// A villager button of the guest's selection; gameController.BotVillagers.cs recolours all four together.
/// </summary>
public class guestButton : MonoBehaviour {

	public bool available;
	public bool chosen;

	public void UpdateColor (bool isAvailable, bool isChosen) {
		available = isAvailable;
		chosen = isChosen;
	}
}
