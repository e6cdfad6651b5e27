/*
 * Resets gameStarting in CryptoPlayerPrefs to 0, then loads the volleyVillage scene at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class reloadVVScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
	CryptoPlayerPrefs.SetInt("gameStarting",0);
		SceneManager.LoadScene("volleyVillage");
	}
}
