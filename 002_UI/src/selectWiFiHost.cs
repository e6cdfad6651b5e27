/*
 * Joins the Wi-Fi host named by this GameObject's name through the mainMenu component. If that
 * component isn't found yet, a coroutine checks each frame until it is.
 */
using UnityEngine;
using System.Collections;

public class selectWiFiHost : MonoBehaviour {

	public mainMenu mainMenuScript;
	// Use this for initialization
	void Awake () {

		GameObject mm = GameObject.Find("mainMenu");
		mainMenuScript = mm.GetComponent<mainMenu>();
	}
	


	public void SelectHost () 
	{
		if(mainMenuScript)
		{
			mainMenuScript.JoinWiFiGame(gameObject.name);
		}
		else
		{
			StartCoroutine(WaitForMainMenu());
		}
		
	}

	IEnumerator WaitForMainMenu()
	{
		while(mainMenuScript==null)
		{
			yield return null;
		}
		mainMenuScript.JoinWiFiGame(gameObject.name);
	}

}
