/*
 * Highlights a villager slot while a drag passes over it and reports the slot to
 * villagerSelectionManager. OnDragOver starts a pulse only when the stored currentSelectedVillager
 * is above -1. OnDragOut waits 0.1 s, then clears the manager's tile if it is still this one and
 * ends the pulse.
 */
using UnityEngine;
using System.Collections;

public class selectedVillagerTile : MonoBehaviour {

	villagerSelectionManager vsManager;

	public int ourID;

	public bool flashing;

	public UISprite myColor;
	// Use this for initialization
	void Start () {
		vsManager = GameObject.Find("selectVillagers").GetComponent<villagerSelectionManager>();
	
	}
	
    void OnDragOver()
    {
    	if(CryptoPlayerPrefs.GetInt("currentSelectedVillager")>-1)
    	{
    	vsManager.UpdateCurrentSelectedTile(ourID);
    	StopAllCoroutines(); // one flash at a time
    	StartCoroutine(StartFlashing());
    	}
    }

    void OnDragOut()
    {
    Invoke("CheckOurExit",0.1f);
    }

    void CheckOurExit ()
    {
    if(vsManager.currentSelectedTile==(ourID) && vsManager.villagerSelected==true)
    {
    vsManager.currentSelectedTile =-1;    
    }
    flashing = false;
    }

    IEnumerator StartFlashing()
    {
    flashing=true;
    float colorOffset = 0;
    int dir=1;
    // Moves colorOffset between 0 and 1 in steps of 0.1 per fixed update, blending from dark green
    // to the bright resting colour. The resting colour is set when the loop ends.
    while(flashing)
    	{
    	colorOffset+=0.1f*dir;
    	colorOffset = Mathf.Clamp(colorOffset,0,1);
    	myColor.color = new Vector4(0.13f+0.3f*colorOffset,0.32f+0.68f*colorOffset,0.16f+0.36f*colorOffset,1);
    	if(colorOffset>=1 || colorOffset==0)
    		{
    		dir*=-1;
    		}
    	yield return new WaitForFixedUpdate();
    	}
    myColor.color = new Vector4(0.43f,1,0.52f,1);
    }

    public void StopFlashing ()
    {
    flashing = false;
    myColor.color = new Vector4(0.43f,1,0.52f,1);
    }
}
