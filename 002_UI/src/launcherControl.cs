/*
 * Drives one side's launcher: pressing on this object starts aiming, dragging turns the launcher
 * and sets the shot power, and releasing fires the current cannonball. Start runs coroutines that
 * check the scene every frame until the launcher, the character and the arrow objects exist, and
 * the input handlers expect them to be found already. A shot goes through LaunchCannonBall, which
 * calls Reloading to set this side's reload flags on gc. FixedUpdate then follows gc's reload
 * value and calls ReloadingComplete, which moves on to the next of ten pooled cannonballs. In
 * online games, shots and launcher rotations are also sent through gc.tnetRFCscript.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class launcherControl : MonoBehaviour {
	//player 1 is right, player -1 is left
	public int playerSide;	
	public gameController gc;
	public GameObject targetObjectGroup;
	public GameObject targetObject; //the actual tap marker
	public GameObject targetMarkerObject; //the points that form the dotted lines and remark that indicates your target and power
	public GameObject launcher;
	public GameObject launcherCharacter;
	public Animator launcherAnim;
	
	public bool reloading;
	
	public GameObject arrowGroup;
	public GameObject arrow;	
	public Renderer arrowTextureRight;
	
	float power;
	float angle;
	
	public UILabel	deletemeText;
	
	//shot timing
	public GameObject	loadingBarGroup;
	public UISprite		loadingBar;				
	public int			currentCannonBall;
	public cannonball[]	cannonBalls;
	public cannonball[] cannonBallColliders;
	
	//audio
	public AudioSource	audioRight;
	public AudioSource	audioLeft;
	public AudioClip	snd_reload;
	public AudioClip	snd_launch;	
	
	int					thisGreenIcon;
	public	GameObject[]	greenPlusGroup;
	public Renderer[]	greenPlusTexture;
		
	/// <summary>
	/// -100 means no touch owns the launcher. Only the touch that pressed first can drag and fire,
	/// so other fingers are ignored until it lifts.
	/// </summary>
	int activeTouchID = -100;
	
	public float	targetDistance;
	
	/// <summary>
	/// The Time.time after which the next online rotation update may be sent, so updates go out
	/// about ten times a second.
	/// </summary>
	float		sendRotationUpdate;
	Vector2		res = new Vector2();
	
	Vector3		lastTouch;
	float	newRotationValueZ;
	
	//test barrel
	public	float	testVelocity;
	public	float	testAngle;
	
	void Start(){
		if(playerSide == 1){
			StartCoroutine(FindLauncher("R_launcherRotator"));	
			StartCoroutine(FindRedArrow());
		}else{
			StartCoroutine(FindLauncher("B_launcherRotator"));
			StartCoroutine(FindBlueArrow());
		}
		
		if(loadingBarGroup){	
			loadingBarGroup.SetActive(false);
		}
		res.x = Screen.width;
		res.y = Screen.height;
	}
	void Update(){		
	}	
	
	void FixedUpdate(){
		switch(playerSide){
			// The reload value is divided by 100 and clamped to fill the bar. At 100 or more the
			// reload ends, and ReloadingComplete clears the flag so this check stops.
			case 1: if(gc.redIsReloading){	
						loadingBar.fillAmount	=	Mathf.Clamp((gc.redReloadValue/100), 0f,1f);
						if(gc.redReloadValue >= 100){
							ReloadingComplete();
						}
					}
					break;	
			
			case -1: if(gc.blueIsReloading){	
						loadingBar.fillAmount	=	Mathf.Clamp((gc.blueReloadValue/100), 0f,1f);
						if(gc.blueReloadValue >= 100){
							ReloadingComplete();
						}
					}
					break;	
		}
	}
		
	IEnumerator FindLauncher(string launcherName){
		launcher = GameObject.Find(launcherName);
		
		// Checks again each frame until an object with this name exists in the scene.
		while(launcher == null){
			launcher = GameObject.Find(launcherName);
			yield return null;
		}
				
		newRotationValueZ = launcher.transform.position.z;
		if(playerSide == 1){
			launcherCharacter = GameObject.Find("launcherCharacterRight");
			launcherAnim = launcherCharacter.GetComponent<Animator>();
		}else{
			launcherCharacter = GameObject.Find("launcherCharacterLeft");
			launcherAnim = launcherCharacter.GetComponent<Animator>();
		}
				
		// The group takes the launcher's position, then its local y is set to zero so the markers
		// sit at the group's parent height.
		targetObjectGroup.transform.position = launcher.transform.position;
		targetObjectGroup.transform.localPosition = new Vector3(targetObjectGroup.transform.localPosition.x, 0, targetObjectGroup.transform.localPosition.z);	
	}	
	
#region ARROW STUFF		
	IEnumerator FindRedArrow(){		
		GameObject tempObject=null;		
		while(tempObject == null){			
			tempObject = GameObject.Find("arrowRight");
			yield return null;
		}
		arrow = tempObject;
		
		tempObject=null;		
		while(tempObject == null){			
			tempObject = GameObject.Find("redMarkerRight");
			yield return null;
		}
		arrowTextureRight = tempObject.GetComponent<Renderer>();
		
		tempObject=null;		
		while(tempObject == null){			
			tempObject = GameObject.Find("arrowRightGroup");
			yield return null;
		}
		arrowGroup = tempObject;
		// Hidden until a drag shows it.
		arrowGroup.SetActive(false);
	}
	
	IEnumerator FindBlueArrow(){		
		GameObject tempObject=null;		
		while(tempObject == null){			
			tempObject = GameObject.Find("arrowLeft");
			yield return null;
		}
		arrow = tempObject;
		
		tempObject=null;		
		while(tempObject == null){			
			tempObject = GameObject.Find("blueMarkerRight");
			yield return null;
		}
		arrowTextureRight = tempObject.GetComponent<Renderer>();
		
		tempObject=null;		
		while(tempObject == null){			
			tempObject = GameObject.Find("arrowLeftGroup");
			yield return null;
		}
		arrowGroup = tempObject;
		arrowGroup.SetActive(false);
	}
#endregion	
	
	void OnPress(bool pressed){
		// A press moves the tap marker to the hit point, resets power and runs OnDrag with a zero
		// delta, so the launcher aims at once. A release fires.
		if (pressed){
			if (activeTouchID != -100) return;
			activeTouchID = UICamera.currentTouchID;
			targetObject.transform.position	=	UICamera.lastHit.point;
			power			=	0;
			lastTouch					=	UICamera.lastHit.point;
			OnDrag(new Vector2(0, 0));
				
		}else{
			if (activeTouchID != UICamera.currentTouchID) return;
			activeTouchID = -100;
			
			if(arrow){
				arrowGroup.SetActive(false);
			}
			
			// A release while reloading or while the game is inactive throws the shot away.
			if( reloading || !gc.gameActive ){
				power = 0;
				return;
			}
			
			// Turns power from the 0..1 range into 0..100; for example, 0.5 gives 50.
			float thePower = power*100;
			
			
			// Online, the shot fires here with the server time, and the host or the client sends
			// it as the right or left opponent's shot. The shot's details are then kept on the
			// ball and its collider.
			if(gc.onlineGame){
				long serverTime	=	TNet.TNManager.serverTime;
				
				LaunchCannonBall( serverTime, thePower, launcher.transform.localEulerAngles.y, cannonBalls[currentCannonBall].positioner.transform.position );
				if(gc.host){
					gc.tnetRFCscript.RightOpponentFiring(TNet.TNManager.serverTime, thePower, launcher.transform.localEulerAngles.y, cannonBalls[currentCannonBall].positioner.transform.position, currentCannonBall);
				}else{
					gc.tnetRFCscript.LeftOpponentFiring(TNet.TNManager.serverTime, thePower, launcher.transform.localEulerAngles.y, cannonBalls[currentCannonBall].positioner.transform.position, currentCannonBall);
				}
				
				cannonBalls[currentCannonBall].ourTime			=	serverTime;
				// A power of 50 is stored as a velocity of 0.4.
				cannonBalls[currentCannonBall].ourVelocity 		= 	thePower/125f;
				cannonBalls[currentCannonBall].ourDirection		=	launcher.transform.localEulerAngles.y;
				cannonBalls[currentCannonBall].ourPosition 		=	cannonBalls[currentCannonBall].positioner.transform.position;
				cannonBalls[currentCannonBall].ourID			=	currentCannonBall;
				cannonBallColliders[currentCannonBall].ourID	= 	currentCannonBall;
				
			}else{
				// Offline, a time of -1 skips the unpause check in LaunchCannonBall.
				LaunchCannonBall( -1, thePower, launcher.transform.localEulerAngles.y, Vector3.zero ); 
			}
		}
		
		
		
		
	}
	
	void OnDrag(Vector2 delta){ 	
		if (activeTouchID != UICamera.currentTouchID) return;
		// Measured before this drag moves the marker, so it uses the marker's previous position.
		targetDistance = Vector3.Distance(launcher.transform.position, targetMarkerObject.transform.position);		
				
		//ROTATION
		targetObject.transform.position					=	new Vector3(UICamera.lastHit.point.x, targetObject.transform.position.y, UICamera.lastHit.point.z);			
		launcher.transform.LookAt(targetObject.transform.position);
		// LookAt points the launcher at the touch. Adding 180 turns it to face away, and x and z
		// rotation are zeroed.
		launcher.transform.localEulerAngles				=	new Vector3(0, launcher.transform.localEulerAngles.y+180, 0);		
								
		// The power marker goes to the tap marker's negated local x (times 1.3) and negated local
		// z.
		targetMarkerObject.transform.localPosition	=	new Vector3(-targetObject.transform.localPosition.x*1.3f, targetObject.transform.localPosition.y, -targetObject.transform.localPosition.z );
		targetObject.transform.localEulerAngles			=	launcher.transform.localEulerAngles;
		
		
		//POWER AND ARROW 

		if(arrow){			
			arrow.transform.position		=	targetMarkerObject.transform.position;

			// The arrow's local z is clamped to 4..17, so power = (z-4)/13. For example, z=4 gives
			// 0, z=17 gives 1 and z=10.5 gives 0.5.
			arrow.transform.localPosition	=	new Vector3(0, 0, Mathf.Clamp(arrow.transform.localPosition.z, 4, 17));
			power 							=	(arrow.transform.localPosition.z-4)/13;
				
			if(!arrowGroup.activeSelf){
				arrowGroup.SetActive(true);
			}
			// The arrow is red when a release would not fire, and green when it would.
			if( reloading || !gc.gameActive ){
				arrowTextureRight.material.color = new Vector4(1,0,0, 1);
			}else{
				arrowTextureRight.material.color = new Vector4(0,1,0, 1);
			}
			
		}
				
		// Online, rotation is sent only once the 0.1-second gap has passed.
		if(gc.onlineGame && Time.time > sendRotationUpdate ){
			sendRotationUpdate = Time.time + 0.1f;
			if(playerSide == 1){
				gc.tnetRFCscript.SendRedLauncherUpdate(launcher.transform.localEulerAngles.y);
			}else{
				gc.tnetRFCscript.SendBlueLauncherUpdate(launcher.transform.localEulerAngles.y);
			}
		}
	}
	
	public void RefreshArrow(){
		if(arrow){
			arrowTextureRight.material.color = new Vector4(0,1,0, 1);
		}
	}
	
	public void LaunchCannonBall( long time, float velocity, float angle, Vector3 pos, long frame = 0 ){
		// A shot stamped before gc.unPauseTime is dropped, but only when neither value is -1.
		if(gc.unPauseTime != -1.0f && time != -1 && time < gc.unPauseTime){ 
			return; 
		}
		
		
		if(playerSide == 1){
			audioRight.PlayOneShot( snd_launch );
		}else{
			audioLeft.PlayOneShot( snd_launch );
		}

		launcherAnim.CrossFade("launcherFiring", 0.1f);
		// Sets the yaw so a remote shot also turns this launcher.
		launcher.transform.localEulerAngles = new Vector3(launcher.transform.localEulerAngles.x, angle, launcher.transform.localEulerAngles.z);		
		
		
		// Adding 180 undoes the flip from OnDrag, so the ball gets the LookAt heading.
		cannonBalls[currentCannonBall].Launch(  time, velocity, angle+180,pos, frame );
		
		if(gc.onlineGame){
			cannonBallColliders[currentCannonBall].Launch(  time, velocity, angle+180, pos, frame );
		}
		// Every shot that gets this far starts a reload.
		Reloading();
	}
	
	
		
	public void Reloading(){
		// Demo games skip reloading, so reloading stays false there.
		if(gc.demoGame){
			return;
		}
		reloading = true;
		switch(playerSide){
			// The red bar shows when this device is host or the game is not single-player. The
			// blue bar shows when it is not host or the game is not single-player.
			case 1:		if( gc.host || !gc.singlePlayerGame ){
							loadingBarGroup.SetActive(true);
						}
						break;
			case -1:	if( !gc.host || !gc.singlePlayerGame ){
							loadingBarGroup.SetActive(true);
						}
						break;
		}
		if(playerSide == 1){
			// Setting the value to 0 makes the reload start from empty, and the flag lets
			// FixedUpdate follow it.
			gc.redReloadValue=0;
			gc.redIsReloading = true;
		}else{
			gc.blueReloadValue=0;
			gc.blueIsReloading = true;
		}
	}
	
	public void ReloadingComplete(){
		if(gc.onlineGame){
			// Online, only the side this device controls sends the message: red on the host, blue
			// on a client.
			if(playerSide == 1 && gc.host || playerSide != 1 && !(gc.host)){
				gc.SendReloadingCompleteMessage();
			}
		}
		currentCannonBall++;
		// Wraps from 9 back to 0, so cannonBalls must hold at least ten entries.
		if(currentCannonBall == 10){ currentCannonBall = 0; }
						
		cannonBalls[currentCannonBall].PrepForLaunch();
		
		reloading = false;
		
		if(loadingBarGroup){	
			loadingBarGroup.SetActive(false);
		}	
		if(arrow){			
			arrowTextureRight.material.color = new Vector4(0,1,0, 1);
		}	
		
		if(playerSide == 1){
			gc.redIsReloading = false;
			gc.redReloadValue = 0;
			audioRight.PlayOneShot( snd_reload );
		}else{
			gc.blueIsReloading = false;
			gc.blueReloadValue = 0;
			audioLeft.PlayOneShot( snd_reload );
		}		
	}
	
	
	
	
	public void RotateGreenPlusses(bool vertical = true){
		// Vertical sets a fixed rotation on all ten icons. Otherwise each icon's yaw turns by 180,
		// so two calls return them to where they were.
		if(vertical == true){		
			for(int i=0; i<10; i++){
				greenPlusGroup[i].transform.localEulerAngles = new Vector3(32, 90, 0);
			}
		}else{
			for(int i=0; i<10; i++){
				greenPlusGroup[i].transform.localEulerAngles += new Vector3(0,180,0);
			}
		}
	}		
	
	public void FlashGreenPlusIcon(Vector3 pos){
		// Cycles through ten icons in turn, increasing the index first, so the first call uses
		// icon 1.
		thisGreenIcon++;		
		if(thisGreenIcon == 10){
			thisGreenIcon = 0;
		}				
		
		// The index is copied so the tween callback hides the icon it started with, even after
		// later calls change thisGreenIcon.
		int		iconIndex	=	thisGreenIcon;	
		
		greenPlusGroup[thisGreenIcon].SetActive(true);
		greenPlusTexture[thisGreenIcon].material.color = new Vector4(1, 1, 1, 1);
		greenPlusGroup[thisGreenIcon].transform.position = pos+new Vector3(0, 1, 0);        
		// The icon rises 8 units over one second and drifts up to 3 units at random: along x in
		// local two-player games, along z otherwise.
		if(gc.local2PlayerGame){
			
			greenPlusGroup[thisGreenIcon].transform.DOMove( new Vector3(greenPlusGroup[thisGreenIcon].transform.position.x + Random.Range(-3f, 3f), 
																		greenPlusGroup[thisGreenIcon].transform.position.y + 8, 
																		greenPlusGroup[thisGreenIcon].transform.position.z), 1 ).OnComplete(() => HideGreenPlusIcon( iconIndex ));
		}else{
			
			greenPlusGroup[thisGreenIcon].transform.DOMove( new Vector3(greenPlusGroup[thisGreenIcon].transform.position.x, 
																		greenPlusGroup[thisGreenIcon].transform.position.y + 8, 
																		greenPlusGroup[thisGreenIcon].transform.position.z + Random.Range(-3f, 3f)), 1 ).OnComplete(() => HideGreenPlusIcon( iconIndex ));
		}
		// Fades to transparent over the second half of the rise.
		greenPlusTexture[thisGreenIcon].material.DOColor( new Color(1,1,1,0), 0.5f ).SetDelay(0.5f);
	}	
	
	void HideGreenPlusIcon(int thisIcon){
		greenPlusGroup[thisIcon].SetActive(false);
	}
	
	public void UpdatePowerSetting(float newPower){
		// OnDrag recalculates power whenever the arrow exists, so this value lasts only until the
		// next drag.
		power	=	newPower;
	}
	
	public void PlayIdleArmedHit(){
		launcherAnim.CrossFade("idleArmedHit", 0.1f);
	}
	
	public void PlayIdleArmedMiss(){
		launcherAnim.CrossFade("idleArmedMiss", 0.1f);
	}
	
	public void PlayWinningAnim(){
		Debug.Log("playing win intro");
		launcherAnim.CrossFade("winIntro", 0.1f);
	}
	public void PlayLosingAnim(){
		launcherAnim.CrossFade("lose", 0.1f);
	}

}
