/*
 * Animates a cannonball along a precomputed per-frame trajectory and reports where it lands. Each
 * ball plays one of two roles. A collider ball (weAreCollider) starts at frame 40, advances two
 * frames per physics tick and detects the real collision. It then passes the target name, frame
 * and point to its matching visual ball through WeWillHit. The visual ball flies until finalFrame
 * and reports to gameController. Set up in this order: ParentInfo, then InitializeCannonball, then
 * PrepForLaunch, then Launch. myCollisionCheck makes sure only one hit or miss is reported each
 * time the ball is enabled.
 */
using UnityEngine;
using System.Collections;

public partial class cannonball : MonoBehaviour
{
	public bool weAreCollider;
	public GameObject positioner;
	public Animator animator;
	public gameController gc;
	public Rigidbody rb;
	public float thrust;
	public float launchTime;
	public long onlineLaunchTime;
	public Vector3 startingPosition;
	public int currentFrame;
	public bool resetNow;
	public Collider myCollider;
	public int playerSide;
	public GameObject cannonBallPlacer;
	public Collider towerCollider;
	public GameObject smokeHit;
	public GameObject explosion;
	public GameObject redCannonBalls;
	public GameObject blueCannonBalls;
	public Renderer[] fireLayer;
	public float longshotOffset;
	public Collider[] CannonBallColliders;
	public cannonball matchingCannonBallScript;
	public GameObject matchingCannonBallGroup;
	public bool resendCollision;
	string hitName;
	public int finalFrame;
	Vector3 hitV3;

	public double ourTime;
	public float ourVelocity;
	public float ourDirection;
	public Vector3 ourPosition;

	public int ourID;

	public AudioSource audioRight;
	public AudioSource audioLeft;

	public AudioClip snd_ground;
	public AudioClip snd_hit;
	public AudioClip snd_explode;

	public bool flying;

	public float overrideTest;

	/// <summary>
	/// Cleared by the first hit, scheduled impact or miss so the ball reports only once. Reset in
	/// Start and OnEnable.
	/// </summary>
	bool myCollisionCheck;

	public GameObject shadow;
	public UILabel deletemeText;

	public int posCheck = 1;

	int myX = 1;

	private void Awake()
	{

	}


	void Start()
	{
		myCollisionCheck = true;

		rb.useGravity = false;
		// Only animator layer 0 is weighted, so layers 1 and 2 have no effect until changed
		// elsewhere.
		animator.SetLayerWeight (0, 1f);
		animator.SetLayerWeight (1, 0);
		animator.SetLayerWeight (2, 0);

		// Every branch sets longshotOffset to 0.9.
		if (gc.singlePlayerGame) {
			if (playerSide == -1) {
				longshotOffset = .9f;
			}
			else {
				longshotOffset = .9f;
			}	
		}
		else {
			longshotOffset = .9f;
		}
	}

	void FixedUpdate()
	{		
		if (flying) {
			currentFrame++;

			// A collider ball advances two frames per tick, so it reaches an impact before its
			// visual twin does.
			if (weAreCollider) {
				currentFrame++;
			}
				
			// Only the visual ball stops at finalFrame. That frame is 179 unless WeWillHit has
			// supplied the collider's hit frame.
			if (currentFrame >= finalFrame && !weAreCollider) {
				flying = false;
				TimeToHitObject ();
			}


			// Frame 158 or later counts as a miss. It is checked before the trajectory tables are
			// indexed with currentFrame.
			if (currentFrame >= 158) {
				ErrantBall ();
			}
			else {
				// Position is the short-shot curve plus the long-shot curve scaled by ourVelocity,
				// with x mirrored. For example, power 100 gives ourVelocity 0.8.
				this.transform.localPosition = new Vector3 (-(gc.cannonBallShort[currentFrame].x + (gc.cannonBallLong[currentFrame].x * ourVelocity)), gc.cannonBallShort[currentFrame].y + (gc.cannonBallLong[currentFrame].y * ourVelocity), 0);

				if (shadow) {
					shadow.transform.position = new Vector3 (shadow.transform.position.x, 8.62f, shadow.transform.position.z);
				}

				if (!weAreCollider) {
					if (gc.local2PlayerGame) {
						// Draw order falls as z grows: z = 0 gives 2040 - 1000 = 1040.
						fireLayer [0].sortingOrder = (int)Mathf.Floor (2040 - (int)((this.transform.position.z + 100) * 10));
						fireLayer [1].sortingOrder = (int)Mathf.Floor (2040 - (int)((this.transform.position.z + 100) * 10));
					}
					else {
						fireLayer [0].sortingOrder = (int)((this.transform.position.x * 10) * gc.sortingFixer) + 335;
						fireLayer [1].sortingOrder = (int)((this.transform.position.x * 10) * gc.sortingFixer) + 335;
					}
				}
			}
		}
	}

	void OnEnable()
	{
		myCollisionCheck = true;
	}

	public void ParentInfo(GameObject p, GameObject g, AudioSource r, AudioSource l)
	{
		positioner = p;
		gc = g.GetComponent<gameController> ();

		// Also requires gc to be found before InitializeCannonball or Launch use it.
		if (gc.host) {
			myX = -1;
		}
			
		audioRight = r;
		audioLeft = l;
	}

	public void InitializeCannonball()
	{
		switch (playerSide) {
		case 1:
			// Side 1 uses the red tower and the right placer; every other side uses the blue ones.
			StartCoroutine (FindRedGunTower ());
			break;
		default:
			StartCoroutine (FindBlueGunTower ());
			break;
		}
	}

	IEnumerator FindRedGunTower()
	{
		GameObject tower = null;
		cannonBallPlacer = null;

		// Polls once per frame until the scene objects exist, so setup can run before the level
		// has spawned them.
		while (tower == null) {
			tower = GameObject.Find ("R_gunTower");
			yield return null;
		}
		while (cannonBallPlacer == null) {
			cannonBallPlacer = GameObject.Find ("artilleryPlacerRight");
			yield return null;
		}
		towerCollider = tower.GetComponentInChildren<Collider> ();

		if (weAreCollider) {
			if (gc.onlineGame) {
				StartCoroutine (FindmatchingScript ());
			}
		}
	}

	IEnumerator FindBlueGunTower()
	{
		GameObject tower = null;
		cannonBallPlacer = null;

		while (tower == null) {
			tower = GameObject.Find ("B_gunTower");
			yield return null;
		}
		while (cannonBallPlacer == null) {
			cannonBallPlacer = GameObject.Find ("artilleryPlacerLeft");
			yield return null;
		}
		towerCollider = tower.GetComponentInChildren<Collider> ();

		if (weAreCollider) {
			if (gc.onlineGame) {
				StartCoroutine (FindmatchingScript ());
			}
		}
	}

	/// <summary>
	/// Waits until the group has a child, then takes the first cannonball beneath it as the
	/// receiver for WeWillHit.
	/// </summary>
	IEnumerator FindmatchingScript()
	{
		while (matchingCannonBallGroup.transform.childCount == 0) {
			yield return null;
		}
		matchingCannonBallScript = matchingCannonBallGroup.GetComponentInChildren<cannonball> ();
		yield break;
	}


	public void ShutDownCannonball()
	{
		// A ball still in flight is left active so it can finish and report.
		if (!flying) {
			gameObject.SetActive(false);
		}
	}

	public void PrepForLaunch()
	{
		// If the tower search has not finished yet, the coroutine retries this method once the
		// placer is found.
		if (cannonBallPlacer == null) {
			StartCoroutine (WaitForCannonBallPlacer ());
		}
		else {
			flying = false;
			positioner.SetActive (true);
			myCollider.enabled = false;
			rb.Sleep ();
			rb.useGravity = false;
			positioner.transform.localPosition = new Vector3 (playerSide * 12, 14, 0);
			positioner.transform.parent = cannonBallPlacer.transform;

			positioner.transform.localPosition = new Vector3 (0, 0, 0);

			this.transform.localPosition = new Vector3 (0, 0, 0);


			// Drawn on top when playerSide is 1 on the host or -1 on a client.
			if ((playerSide == 1 && gc.host) || (playerSide == -1 && !gc.host)) {
				fireLayer [0].sortingOrder = 5000;
				fireLayer [1].sortingOrder = 5000;
			}
		}		
	}

	IEnumerator WaitForCannonBallPlacer()
	{
		while (cannonBallPlacer == null) {
			yield return null;
		}
		PrepForLaunch ();
	}

	public void Launch(long launchTimeThis, float powerThis, float angleThis, Vector3 pos3, long unusedTime = 0)
	{
		finalFrame = 179;
		currentFrame = 0;
		if (gc.onlineGame) {
			if (gc.host && playerSide == -1) {
				// Catches up by elapsed server time, one frame per 30 units. A difference of 90
				// starts the ball at frame 3. The long division truncates before Mathf.Floor.
				currentFrame = (int)Mathf.Floor ((TNet.TNManager.serverTime - launchTimeThis) / 30);
			}
			else if (!gc.host && playerSide == 1) {
				currentFrame = (int)Mathf.Floor ((TNet.TNManager.serverTime - launchTimeThis) / 30);
			}
		}
		if (weAreCollider) {		
			// The collider ball always starts 40 frames ahead and is snapped back to the placer.
			currentFrame = 40;
			positioner.SetActive (true);
			myCollider.enabled = true;
			rb.Sleep ();
			rb.useGravity = false;
			positioner.transform.localPosition = new Vector3 (playerSide * 12, 14, 0);
			positioner.transform.parent = cannonBallPlacer.transform;

			positioner.transform.localPosition = new Vector3 (0, 0, 0);
			this.transform.localPosition = new Vector3 (0, 0, 0);
		} else if (gc.onlineGame) {
			// Online, only the collider ball detects hits. Offline, the visual ball collides on
			// its own.
			myCollider.enabled = false;
		}
		else {
			myCollider.enabled = true;
		}			
		// The positioner is detached so the flight stays put even if the placer moves. Its Y
		// rotation sets the shot's direction.
		positioner.transform.parent = null;
		positioner.transform.localEulerAngles = new Vector3 (0, 90 + angleThis, 0);
		// A zero vector means the shot keeps the placer's position.
		if (pos3 != Vector3.zero) {
			positioner.transform.position = pos3;
		}

		startingPosition = gameObject.transform.localPosition;

		thrust = powerThis / 100;
		if (!gc.onlineGame) {
			launchTime = Time.time;
		} else {
			onlineLaunchTime = launchTimeThis;
		}

		flying = true;

		ourTime = launchTimeThis;
		ourVelocity = powerThis / 125;
		ourDirection = angleThis;
		ourPosition = pos3;
	}

	public void OnCollisionEnter(Collision objectStruck)
	{		
		if (weAreCollider) {
			if (myCollisionCheck) {
				myCollisionCheck = false;
				myCollider.enabled = false;
				flying = false;
				positioner.SetActive (false);
				// matchingCannonBallScript must already be set. Only online setup fills it in,
				// through FindmatchingScript.
				matchingCannonBallScript.WeWillHit (objectStruck.gameObject.name, currentFrame, objectStruck.contacts [0].point);
				if (gc.onlineGame) {
					if (gc.host && playerSide == 1) {
						gc.tnetRFCscript.RightShotPreHit (objectStruck.gameObject.name, currentFrame, ourID, objectStruck.contacts [0].point);
					} else if (!gc.host && playerSide != 1) {
						gc.tnetRFCscript.LeftShotPreHit (objectStruck.gameObject.name, currentFrame, ourID, objectStruck.contacts [0].point);
					}
				}
			}
		}
		else {		
			if (myCollisionCheck) {
				myCollisionCheck = false;
				myCollider.enabled = false;
				flying = false;

				// hitV3 is whatever WeWillHit last supplied, not this collision's contact point.
				gc.CannonBallHit (playerSide, transform.position, objectStruck.gameObject.name, hitV3);
				positioner.SetActive (false);
			}
		}
	}

	public void WeWillHit(string targetName, int hitFrame, Vector3 hitPoint)
	{
		// If the hit arrives before Launch, Launch would reset finalFrame to 179. DelayHitInfo
		// therefore reapplies the values once flying turns true.
		if (!flying) {
			if (gc.onlineGame) {StartCoroutine(DelayHitInfo(targetName, hitFrame, hitPoint));}
		}
		finalFrame = hitFrame;
		hitName = targetName;
		hitV3 = hitPoint;
	}

	IEnumerator DelayHitInfo (string thisBuilding, int theFrame, Vector3 theHitPoint)
	{
		while (!flying) {
			yield return null;
		}
		finalFrame = theFrame;
		hitName = thisBuilding;
		hitV3 = theHitPoint;
	}

	private void TimeToHitObject()
	{
		if (myCollisionCheck) {
			myCollisionCheck = false;
			flying = false;
			gc.CannonBallHit (playerSide, transform.position, hitName, hitV3);
			// The resend flag is one-shot and is cleared after each reported impact.
			if (resendCollision) {gc.ResendCannonBallHit (playerSide, transform.position, hitName, hitV3);}
			resendCollision = false;
			positioner.SetActive (false);
		}
	}

	public void ErrantBall()
	{
		if (myCollisionCheck) {
			myCollisionCheck = false;
			myCollider.enabled = false;
			flying = false;
			positioner.SetActive (false);
			// Side 1 flags the red ball as done, any other side the blue one, without naming a
			// target.
			if (playerSide == 1) {
				gc.redCannonBallHit = true;
			} else {
				gc.blueCannonBallHit = true;
			}
		}
	}
}
