/*
 * Drives a menu villager's animations: RotateVillager turns the colour's mascot anchor to a host
 * or guest yaw, PlayTaunt schedules a random taunt after a short random delay, and
 * PlayResponseAnim, run as a coroutine, stops new taunts being scheduled and then plays a response
 * clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class villagerMenuVersion : MonoBehaviour {

	public Animator anim;
	private bool tauntAvailable = true;
	public int ourRotationHost;
	public int ourRotationGuest;
	public bool redVillager;

	private int lastTauntType;

	public GameObject mascotPosition;


	public void RotateVillager(bool isHost){

		// GameObject.Find returns null when no active object has the name, and the rotation below
		// would then throw.
		if (redVillager) {
			mascotPosition = GameObject.Find ("redMascotPosition");
		} else {
			mascotPosition = GameObject.Find ("blueMascotPosition");
        }
	

		if (isHost == true) {
			mascotPosition.transform.localEulerAngles = new Vector3 (0, ourRotationHost, 0);
		} else {
			mascotPosition.transform.localEulerAngles = new Vector3 (0, ourRotationGuest, 0);
		}
	}

	void PlayTaunt()
	{
		if (!tauntAvailable) {
			return;
		}
		// The delay is 0 to 0.6 seconds, so several villagers taunting together start out of step.
		Invoke ("PlayTauntNow", Random.Range (0f, 0.6f));
	}

	void PlayTauntNow()
	{
		// The integer Range excludes 4, giving 1 to 3; a repeat of the last taunt is bumped by one
		// and 4 wraps to 1, so a last of 3 and a roll of 3 gives 1.
		int tauntToPlay = Random.Range (1, 4);
		if (tauntToPlay == lastTauntType) {
			tauntToPlay++;
			if (tauntToPlay == 4) {
				tauntToPlay = 1;
			}
		}

		switch (tauntToPlay) {

		case 1:
			anim.CrossFade ("taunting1", 0.1f);
			break;

		case 2:
			anim.CrossFade ("taunting2", 0.1f);
			break;

		case 3:
			anim.CrossFade ("taunting3", 0.1f);
			break;
		}
		lastTauntType = tauntToPlay;
	}

	public IEnumerator PlayResponseAnim(string responseAnim)
	{
		tauntAvailable = false;
		anim.Play ("tauntingIdle");
		// Holds the idle pose for two seconds; a name matching no case leaves it idling.
		yield return new WaitForSeconds (2f);

		switch (responseAnim) 
		{
		case "WinRespect":
			anim.CrossFade ("responseWinRespect", 0.1f);
			break;

		case "WinNeutral":
			anim.CrossFade ("responseWinNeutral", 0.1f);
			break;

		case "WinDisrespect":
			anim.CrossFade ("responseWinDisrespect", 0.1f);
			break;

		case "LoseRespect":
			anim.CrossFade ("responseLoseRespect", 0.1f);
			break;

		case "LoseNeutral":
			anim.CrossFade ("responseLoseNeutral", 0.1f);
			break;
		case "LoseDisrespect":
			anim.CrossFade ("responseLoseDisrespect", 0.1f);
			break;
		}

	}
}
