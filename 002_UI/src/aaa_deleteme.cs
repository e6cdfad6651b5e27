/*
 * With addCrates ticked, calls ExampleCreate.OnClick every five seconds for as long as the
 * GameObject exists; otherwise it does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class aaa_deleteme : MonoBehaviour {

	public ExampleCreate theScript;

	public bool addCrates = false;

    private void Start()
    {
        if (addCrates)
        {
            StartCoroutine(AddCrate());
        }
    }

    IEnumerator AddCrate () {
		while (gameObject) {
			Debug.Log ("**** ADDING A CUBE NOW");
			theScript.OnClick ();
			yield return new WaitForSeconds (5f);
		}
	}
	
	private void FixedUpdate()
    {
		
	}


}
