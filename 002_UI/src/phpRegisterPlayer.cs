using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement; // NEW!

public class phpRegisterPlayer : MonoBehaviour {

	// Use this for initialization
	int successCode;
	string phpLogInWebsite = string.Empty;
	string phpLogInResult = string.Empty;
	public UIInput txtField; // the main textbox
    public GameObject invalidText;
    public GameObject checkingText;
    public GameObject loading;

	void Start () {
        txtField.selected = true;
	
	}



	public void CheckPasswordRequest()
	{
			StartCoroutine(CheckPassword());
	}

	/// <summary>
	/// Posts the typed password as field "passw" and reads the reply body as an integer code. A
	/// code of 1 loads volleyVillage; any other code shows the invalid-password text for 2 seconds.
	/// </summary>
	IEnumerator CheckPassword () {


      
      checkingText.SetActive(true);

		// HERE IT IS - The correct way to construct a www form.
		WWWForm form = new WWWForm();
		form.AddField("passw", txtField.text);
                                  
		// NOTICE HOW WE ARE USING THE TYPE "WWW" AND NOT WWWFORM
		WWW w = new WWW("https://www.game-studio.example/bbb/php/editorlogin.php", form);
		
		// Wait until the download is done (returns to this point once it has been downloaded)
		yield return w;
		checkingText.SetActive(false);
		// On a network error the code is not parsed, and successCode keeps its value from the
		// previous attempt, 0 if there was none.
		if (w.error != null) {
			// The external page sent us an error message.
			yield return true;
		}
		else
		{
		// send the php open page code to the string
		phpLogInWebsite = w.text;
		w.Dispose();
		Debug.Log("Error code from login verification: " + phpLogInWebsite);

		// int.Parse throws on any non-numeric reply, which ends this coroutine with no message
		// shown.
		successCode = int.Parse(phpLogInWebsite);
		}
    if(successCode==1)
    {
    	loading.SetActive(true);
        StartCoroutine(LoadLevel("volleyVillage"));

    }
    else
    {
    invalidText.active = true;
    yield return new WaitForSeconds(2);
    invalidText.active=false;
    }
}

/// <summary>
/// Waits for the asynchronous load to finish while the loading object is visible.
/// </summary>
IEnumerator LoadLevel(string scene)
    {
        AsyncOperation asyncLoad = Application.LoadLevelAsync(scene);

        //Before asyncLoad completes, loading screen is shown.
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }
}
