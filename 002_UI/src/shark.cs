/*
 * Moves a shark along an eight-point loop and, unless it is a background shark, switches to
 * chasing a villager on request. id rotates the starting waypoint by two, so up to four sharks
 * begin spread around the same loop. Red and blue non-background patrols are tagged redPatrol and
 * bluePatrol, and StartChasing kills the tag before running ChaseVillager. FixedUpdate keeps the
 * wake's start rotation aligned with the heading, with random jitter.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class shark : MonoBehaviour {

	public UILabel deletemeText;
	public Vector3[] waypoints;
	Vector3 []fullVectorPath;

	public bool bgShark;
	public bool redVillager;

	public int id;



	public Animator anim;
	public ParticleSystem sharkWake;
	public ParticleSystem.MainModule main;
	GameObject villagerTarget;
	void Start () {
	main = sharkWake.main;
	// waypoints needs at least eight entries. An id outside 1..4 leaves every entry at the zero
	// vector.
	fullVectorPath = new Vector3[8];
	switch(id)
	{
	case(1):
	fullVectorPath[0] = waypoints[0];
	fullVectorPath[1] = waypoints[1];
	fullVectorPath[2] = waypoints[2];
	fullVectorPath[3] = waypoints[3];
	fullVectorPath[4] = waypoints[4];
	fullVectorPath[5] = waypoints[5];
	fullVectorPath[6] = waypoints[6];
	fullVectorPath[7] = waypoints[7];
	break;
	case(2):
	fullVectorPath[0] = waypoints[2];
	fullVectorPath[1] = waypoints[3];
	fullVectorPath[2] = waypoints[4];
	fullVectorPath[3] = waypoints[5];
	fullVectorPath[4] = waypoints[6];
	fullVectorPath[5] = waypoints[7];
	fullVectorPath[6] = waypoints[0];
	fullVectorPath[7] = waypoints[1];
	break;
	case(3):
	fullVectorPath[0] = waypoints[4];
	fullVectorPath[1] = waypoints[5];
	fullVectorPath[2] = waypoints[6];
	fullVectorPath[3] = waypoints[7];
	fullVectorPath[4] = waypoints[0];
	fullVectorPath[5] = waypoints[1];
	fullVectorPath[6] = waypoints[2];
	fullVectorPath[7] = waypoints[3];
	break;
	case(4):
	fullVectorPath[0] = waypoints[6];
	fullVectorPath[1] = waypoints[7];
	fullVectorPath[2] = waypoints[0];
	fullVectorPath[3] = waypoints[1];
	fullVectorPath[4] = waypoints[2];
	fullVectorPath[5] = waypoints[3];
	fullVectorPath[6] = waypoints[4];
	fullVectorPath[7] = waypoints[5];
	break;
	}
	


	transform.localPosition = fullVectorPath[0];
	if(redVillager)
		{
		if(bgShark)
			{
		// A 30-second closed Catmull-Rom loop, repeated forever at constant speed and looking
		// slightly ahead along the path. Background tweens carry no id, so StartChasing never
		// stops them.
		transform.DOLocalPath(fullVectorPath,30, PathType.CatmullRom, PathMode.Full3D,5,null).SetOptions(true).SetLoops(-1).SetEase(Ease.Linear).SetLookAt(0.03f,Vector3.back);	
			}
		else
			{
		transform.DOLocalPath(fullVectorPath,30, PathType.CatmullRom, PathMode.Full3D,5,null).SetOptions(true).SetLoops(-1).SetEase(Ease.Linear).SetId("redPatrol").SetLookAt(0.03f,Vector3.back);
			}
		}
	else
		{
			if(bgShark)
			{
		transform.DOLocalPath(fullVectorPath,30, PathType.CatmullRom, PathMode.Full3D,5,null).SetOptions(true).SetLoops(-1).SetEase(Ease.Linear).SetLookAt(0.03f,Vector3.back);	
			}
		else
			{
		transform.DOLocalPath(fullVectorPath,30, PathType.CatmullRom, PathMode.Full3D,5,null).SetOptions(true).SetLoops(-1).SetEase(Ease.Linear).SetId("bluePatrol").SetLookAt(0.03f,Vector3.back);
			}
		}
	}
	

	void FixedUpdate ()
	{
	if(sharkWake)
		{
		// Random.Range with int arguments gives whole degrees from -30 to 29, which are converted
		// to radians.
		main.startRotation = (transform.localEulerAngles.y+Random.Range(-30,30))*Mathf.Deg2Rad;
		}
	}

public void StartChasing(GameObject villager)
	{
	if(bgShark)
		{
		return;
		}
	if(redVillager)
		{
		DOTween.Kill("redPatrol");
		villagerTarget = villager;
		StartCoroutine("ChaseVillager");
		}
	else 
		{
		DOTween.Kill("bluePatrol");
		villagerTarget = villager;
		StartCoroutine("ChaseVillager");
		}
	}	
	IEnumerator ChaseVillager ()
	{
	// Speed drops by 0.1 per frame toward 6 within 10 units, climbs back toward 7.5 at 15 units or
	// more, and holds between those distances.
	float speed=7.5f;
	Vector3 lastPosition = transform.position;
	// A child helper used only to work out the facing rotation each frame.
	GameObject myTarget = new GameObject();
	myTarget.transform.parent = transform; // the helper goes with the shark
	myTarget.transform.position=transform.position;
	while(gameObject)
		{
		float distance = Vector3.Distance(villagerTarget.transform.position, transform.position);
		if(distance<10)
			{			
			if(speed>6)
				{
				speed-=0.1f;	
				}	//let's decelerate!
			
			}
		else if (distance>=15)
			{
			if(speed<7.5f)
				{
				speed+=0.1f;	
				}//let's accelerate back up!
		
			}
		// Aims at the villager on the horizontal plane while keeping the shark's own height.
		Vector3 wayPointPos = new Vector3(villagerTarget.transform.position.x,transform.position.y,villagerTarget.transform.position.z);
		transform.position= Vector3.MoveTowards(transform.position, wayPointPos, speed*Time.deltaTime);
		myTarget.transform.position = transform.position;
		// 2p − v is the villager mirrored through the shark, so the helper's forward axis points
		// away from the villager. The shark then turns toward that rotation at a rate scaled by
		// speed.
		myTarget.transform.LookAt(2*transform.position-villagerTarget.transform.position);
		transform.rotation = Quaternion.Lerp (transform.rotation, myTarget.transform.rotation, Time.deltaTime*speed);
		yield return null;		
		}
	}

/// <summary>
/// Only the shark whose id matches plays the jump, so the same number can be passed to every shark.
/// </summary>
public void JumpTheShark(int whichShark)
	{
	if(whichShark==id)
		{
		anim.Play("sharkJump");	
		}
	}


}
