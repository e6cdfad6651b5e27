using UnityEngine;
using System;
using DG.Tweening;

public class fog : MonoBehaviour {

	public gameController gc;	
	bool mn = false;
	
	public int id;
	public int playerSide;

	public GameObject ourParent;
	public SpriteRenderer myRenderer;

	public bool isTransparent;

	void Awake(){
		myRenderer = GetComponent<SpriteRenderer>();
	}

	void TurnUsOff(){

		ourParent.SetActive(false);

	}

	void GrowCloud (){

		transform.localScale = new Vector3(0f,0f,1f);


		transform.DOScale(new Vector3(9f,9f,1f),1.5f).SetEase(Ease.OutBack).OnComplete(CloudBounce);
		myRenderer.color = new Vector4(1f,1f,1f,0f);

		if (isTransparent){
			myRenderer.DOColor(new Vector4(1f,1f,1f,0.33f),1.5f);
		}  else {
			myRenderer.DOColor(new Vector4(1f,1f,1f,1f),1.5f);
		}

	}

	void HideCloud (){

		// Stops this cloud's wobble loop before fading; otherwise the next CloudBounce would restart
		// it on a cloud being hidden.
		DOTween.Kill(transform);


		myRenderer.DOColor(new Vector4(1f,1f,1f,0f),1f).OnComplete(TurnUsOff);
	}

	void DelayStart(float a){


	}

	void CloudBounce (){

		// Random 0.75 to 1.25 second halves keep clouds from wobbling in sync.
		float timeA = UnityEngine.Random.Range(0.75f, 1.25f);
		float timeB = UnityEngine.Random.Range(0.75f, 1.25f);


		transform.DOScale(new Vector3(9.2f,8.9f,1f),timeA).SetEase(Ease.InOutSine).SetId("cloudBounce1");

		// Re-schedules itself on completion, so the wobble loops until HideCloud kills this cloud's tweens;
		// the delay of timeA makes the second half start after the first ends.
		transform.DOScale(new Vector3(8.9f,9.2f,1f),timeB).SetDelay(timeA).SetEase(Ease.InOutSine).OnComplete(CloudBounce).SetId("cloudBounce2");


	}

}
