using System.Collections;
using UnityEngine;

/// <summary>
/// The game's bridge to its Combu account: what mainMenu, FriendsMenu and gameController call on it.
/// </summary>
public class combu : MonoBehaviour {

	public GameObject offlineButton;
	public bool checkingForChallenge;

	public void BeginCombuInit () {
	}

	public IEnumerator InitializeGamer () {
		yield break;
	}

	public void LoginNow (bool registered, string userName, string password) {
	}

	public void OnlineCheck () {
	}

	public void ShowPlayerInfoMenu () {
	}

	public void UpdateWinnerStats (int coinsWon) {
	}

	public void UpdateLoserStats () {
	}
}
