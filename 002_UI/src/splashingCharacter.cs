/*
 * Asks the gameController object, by message, to play a big water splash at this object's COG
 * child position.
 */
using UnityEngine;

public class splashingCharacter : MonoBehaviour {

    GameObject gc;
    GameObject _cog;

	// Use this for initialization
	void Start () {
        gc = GameObject.Find("gameController");
        _cog = this.gameObject.transform.Find("COG").gameObject;
	}

    public void Splash() {
        gc.SendMessage("BigWaterSplash",_cog.transform.position);
    }
}
