/*
 * Drives one villager of the red or blue team through a status machine: loading at its launcher
 * spot, running to a damaged building, repairing it, returning, ducking, sleeping, celebrating and
 * swimming away. SetUpVillager starts coroutines that wait for the game controller's building
 * groups and the named scene objects, then place the villager and link it to its goal, gear,
 * launcher and shark. After that, FixedUpdate moves it by NavMesh toward goal and adds to either a
 * building's repair or the team reload value. The team's builder count on the controller sets who
 * repairs. Transitions are mirrored online through the controller's RFC script.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;
using DG.Tweening;

public class villager : MonoBehaviour
{
    public float runSpeed;
    public float buildSpeed;
    /// <summary>
    /// Added once per FixedUpdate, scaled by tempSpeedMod, to the team reload value while loading;
    /// buildSpeed is used the same way for repairs.
    /// </summary>
    public float loadingSpeed;

    public gameController gc;

    GameObject ocean;
    public GameObject repairTool;
    public GameObject controller;
    public NavMeshAgent myNavAgent;
    public Collider myCollider;
    public Rigidbody myRigidBody;
    public Animator anim;
    /// <summary>
    /// Picks the team: which controller building group, reload value, repair counters and scene
    /// object names ("red…" or "blue…") this villager uses.
    /// </summary>
    public bool redVillager;
    int tempAnimFlag;

    /// <summary>
    /// Index into buildingScript and the team building group; stays -1 until BuildingToRepair or
    /// ToldToStartBuilding sets it.
    /// </summary>
    int repairBuildingIndex = -1;
    int tempStatusFlag2;

    public GameObject launcherLocation;
    public int id;
    float tempDist;
    public GameObject myShark;
    public bool showDetails;
    public UILabel deletemeText;
    public UILabel deletemeText1;
    /// <summary>
    /// Current state, one of the stat constants below; comparisons such as status &lt; statGoing
    /// rely on their numeric order (0 loading, 1 leaving).
    /// </summary>
    public int status;
    const int statLoading = 0;
    const int statLeaving = 1;
    const int statGoing = 2;
    const int statBuilding = 3;
    const int statLaunching = 4;
    const int statFiring = 5;
    const int statSwimming = 6;
    const int statCelebrating = 7;
    const int statSleeping = 8;

    /// <summary>
    /// State to resume after ducking or sleeping. Its default 0 means loading. Writers store stat
    /// values in it, yet UpdateBuildRequest reads it with the top2F constants.
    /// </summary>
    int resumeStatus;
    const int top2FLoading = 0;
    const int top2FLeaving = 1;
    const int top2FGoing = 2;
    const int top2FBuilding = 3;
    const int top2FFiring = 4;
    const int top2FSwimming = 5;
    const int top2FCelebrating = 6;
    const int top2FSleeping = 7;

    GameObject gearLocation;
    public Animator gearAnim;
    public Transform goal;
    public NavMeshAgent agent;
    /// <summary>
    /// Distance to goal from the previous FixedUpdate, used to tell whether the villager is still
    /// closing in.
    /// </summary>
    float oldDist;
    public buildings[] buildingScript;
    public bool owned;
    /// <summary>
    /// Animation state set in this class: 0 loading, 1 ducking, 2 building, 3 running, 7 sleeping;
    /// checked to avoid restarting the same crossfade.
    /// </summary>
    int animFlag;
    /// <summary>
    /// Multiplier on run speed, repair and loading rates: 1 normally, 1.5 after SpeedUpVillager.
    /// </summary>
    float tempSpeedMod = 1f;
    /// <summary>
    /// Time at which a stalled villager re-issues its destination; -1 means no stall timer is
    /// running.
    /// </summary>
    float timeTilNewGoal;
    /// <summary>
    /// True while repairing. FixedUpdate then feeds buildingScript[repairBuildingIndex] whenever
    /// the nav agent is off.
    /// </summary>
    bool animWait;

    /// <summary>
    /// Set false by StartSleeping and true by UpdateBuildRequest when a sleeping villager's resume
    /// target is changed.
    /// </summary>
    bool isWaking;

    public GameObject shadow;
    public GameObject waterRippleObject;
    public ParticleSystem waterRipples;

    public float distance;

    public Renderer myMaterial;
    public Vector2 textureScale;
    public Vector2 texturePos;

    /// <summary>
    /// In an online game a villager is flagged owned when it is red on the non-host, or blue on the
    /// host. Offline, owned stays false.
    /// </summary>
    void Awake()
    {
        gc = GameObject.Find("gameController").GetComponent<gameController>();
        
        owned = false;

        // An owned villager skips FixedUpdate, CannonHit and UpdateBuildRequest and sends no state
        // from StartLoading, StartBuilding or ReturnToLauncher. It changes mainly through NewGoal
        // and the Told…/TimeTo… methods.
        if (gc.onlineGame)
        {
            //if I'm watching a red villager and I'm not the host then it's mine
            if (redVillager && !gc.host)
            {
                owned = true;
            }
            //otherwise if I'm watching a blue villager and I am the host then it's mine
            else if (!redVillager && gc.host)
            {
                owned = true;
            }
        }

        ocean = GameObject.Find("ocean");
    }

    /// <summary>
    /// The nav speed starts at runSpeed. SpeedUpVillager and NormalSpeedVillager later rescale it
    /// with tempSpeedMod.
    /// </summary>
    void Start()
    {
        myNavAgent.speed = runSpeed;
    }

    /// <summary>
    /// number is expected to be 1 to 4. Every id switch in this class has only those cases, so
    /// other values leave goal, gear and launcher spot unset. The coroutines run side by side, and
    /// several of them wait on what another one fills in.
    /// </summary>
    public void SetUpVillager(int number)
    {
        id = number;
        StartCoroutine(FindBuildingsAndInitialPosition());
        StartCoroutine(NotifyLauncher());
        StartCoroutine(SetInitialPosition());
        StartCoroutine(SearchForGear());
        StartCoroutine(FindGoalObject());

        // The shark is found by team prefix plus id, e.g. id 2 on red gives "redShark2"; Swimming
        // later sends it StartChasing.
        if (redVillager)
        {
            myShark = GameObject.Find("redShark" + id.ToString());
        }
        else
        {
            myShark = GameObject.Find("blueShark" + id.ToString());
        }
    }

    /// <summary>
    /// Looks up this villager's goal marker by team and two-digit id (id 3 blue gives
    /// "blueGoal03"). FixedUpdate and the nav code move goal.position rather than the object
    /// itself.
    /// </summary>
    IEnumerator FindGoalObject()
    {
        GameObject tempObject = null;
        switch (id)
        {
            case 1:
                if (redVillager)
                {
                    tempObject = GameObject.Find("redGoal01");
                }
                else
                {
                    tempObject = GameObject.Find("blueGoal01");
                }
                break;
            case 2:
                if (redVillager)
                {
                    tempObject = GameObject.Find("redGoal02");
                }
                else
                {
                    tempObject = GameObject.Find("blueGoal02");
                }
                break;
            case 3:
                if (redVillager)
                {
                    tempObject = GameObject.Find("redGoal03");
                }
                else
                {
                    tempObject = GameObject.Find("blueGoal03");
                }
                break;
            case 4:
                if (redVillager)
                {
                    tempObject = GameObject.Find("redGoal04");
                }
                else
                {
                    tempObject = GameObject.Find("blueGoal04");
                }
                break;
        }

        // The lookup runs once before this wait, so the loop only passes if the object was found.
        while (tempObject == null)
        {
            yield return null;
        }

        goal = tempObject.transform;

        yield return null;
    }

    /// <summary>
    /// Finds this villager's gear object by team and id (e.g. "redGear1") and keeps its Animator.
    /// SetInitialPosition waits on that Animator before syncing.
    /// </summary>
    IEnumerator SearchForGear()
    {

        switch (id)
        {
            case 1:
                if (redVillager)
                {
                    gearLocation = GameObject.Find("redGear1");
                }
                else
                {
                    gearLocation = GameObject.Find("blueGear1");
                }
                break;
            case 2:
                if (redVillager)
                {
                    gearLocation = GameObject.Find("redGear2");
                }
                else
                {
                    gearLocation = GameObject.Find("blueGear2");
                }
                break;
            case 3:
                if (redVillager)
                {
                    gearLocation = GameObject.Find("redGear3");
                }
                else
                {
                    gearLocation = GameObject.Find("blueGear3");
                }
                break;
            case 4:
                if (redVillager)
                {
                    gearLocation = GameObject.Find("redGear4");
                }
                else
                {
                    gearLocation = GameObject.Find("blueGear4");
                }
                break;
        }

        while (gearLocation == null)
        {
            yield return null;
        }

        gearAnim = gearLocation.GetComponent<Animator>();

        yield return null;
    }

    /// <summary>
    /// buildingScript[0] is filled by FindBuildingsAndInitialPosition, so this waits for that
    /// coroutine's first step before reporting this villager and its id to building 0.
    /// </summary>
    IEnumerator NotifyLauncher()
    {
        //wait for building to load up
        while (buildingScript[0] == null)
        {
            yield return null;
        }

        //contact the building to let it know you're in place
        buildingScript[0].VillagerReportingIn(this.gameObject, id);

        yield return null;
    }

    /// <summary>
    /// Waits for the team's first building, then finds this villager's launcher spot as a child of
    /// it. The spot name depends on the id and on whether the game is local two-player (the "2P"
    /// names).
    /// </summary>
    IEnumerator SetInitialPosition()
    {
        //is it a red villager?
        if (redVillager)
        {
            //wait until the red buildings are here
            while (gc.redBuildingsGroup[0] == null)
            {
                yield return null;
            }
        }
        //otherwise, is it a blue villager?
        else
        {
            //wait until the blue buildings are here
            while (gc.blueBuildingsGroup[0] == null)
            {
                yield return null;
            }
        }

		switch (id)
		{
			case 1:
				if (redVillager)
				{
					if (gc.local2PlayerGame)
					{
						launcherLocation = gc.redBuildingsGroup[0].transform.Find("redPosition2P1").gameObject;
					}
					else
					{
						launcherLocation = gc.redBuildingsGroup[0].transform.Find("redPosition1").gameObject;
					}
				}
				else
				{
					if (gc.local2PlayerGame)
					{
						launcherLocation = gc.blueBuildingsGroup[0].transform.Find("bluePosition2P1").gameObject;
					}
					else
					{
						launcherLocation = gc.blueBuildingsGroup[0].transform.Find("bluePosition1").gameObject;
					}
				}
				break;
			case 2:
				if (redVillager)
				{
					if (gc.local2PlayerGame)
					{
						launcherLocation = gc.redBuildingsGroup[0].transform.Find("redPosition2P2").gameObject;
					}
					else
					{
						launcherLocation = gc.redBuildingsGroup[0].transform.Find("redPosition2").gameObject;
					}
				}
				else
				{
					if (gc.local2PlayerGame)
					{
						launcherLocation = gc.blueBuildingsGroup[0].transform.Find("bluePosition2P2").gameObject;
					}
					else
					{
						launcherLocation = gc.blueBuildingsGroup[0].transform.Find("bluePosition2").gameObject;
					}
				}
				break;
			case 3:
				if (redVillager)
				{
					if (gc.local2PlayerGame)
					{
						launcherLocation = gc.redBuildingsGroup[0].transform.Find("redPosition2P3").gameObject;
					}
					else
					{
						launcherLocation = gc.redBuildingsGroup[0].transform.Find("redPosition3").gameObject;
					}
				}
				else
				{
					if (gc.local2PlayerGame)
					{
						launcherLocation = gc.blueBuildingsGroup[0].transform.Find("bluePosition2P3").gameObject;
					}
					else
					{
						launcherLocation = gc.blueBuildingsGroup[0].transform.Find("bluePosition3").gameObject;
					}
				}
				break;
			case 4:
				if (redVillager)
				{
					if (gc.local2PlayerGame)
					{
						launcherLocation = gc.redBuildingsGroup[0].transform.Find("redPosition2P4").gameObject;
					}
					else
					{
						launcherLocation = gc.redBuildingsGroup[0].transform.Find("redPosition4").gameObject;
					}
				}
				else
				{
					if (gc.local2PlayerGame)
					{
						launcherLocation = gc.blueBuildingsGroup[0].transform.Find("bluePosition2P4").gameObject;
					}
					else
					{
						launcherLocation = gc.blueBuildingsGroup[0].transform.Find("bluePosition4").gameObject;
					}
				}
				break;
		}

        while (launcherLocation == null)
        {
            yield return null;
        }

        // Snaps to the launcher spot's position and rotation; StartLoading and ReturnToLauncher
        // later reuse launcherLocation as the home point.
        transform.position = launcherLocation.transform.position;
        transform.localEulerAngles = launcherLocation.transform.localEulerAngles;

        // gearAnim comes from SearchForGear; SyncWithGear would fail on null, so this waits until
        // that coroutine has finished.
        while (gearAnim == null)
        {
            yield return null;
        }

        SyncWithGear();

        yield return null;
    }

    public void RequestPosition()
    {
        if (gc.wifiGame)
        {

        }
    }

    /// <summary>
    /// Runs the non-owned, awake villager. With the nav agent on, it runs to goal and switches
    /// state on arrival. With it off, it either repairs (animWait) or loads. The two rate branches
    /// add their amount once per physics step.
    /// </summary>
    void FixedUpdate()
    {
        //if this villager is mine, don't bother updating position
        if (owned)
        {
            return;
        }

        //if this villager is in the sleeping status, don't bother updating position
        if (status == statSleeping)
        {
            return;
        }

        if (myNavAgent.isActiveAndEnabled)
        {
            // Arrival radius is 1.75 units. For example, a distance of 1.6 counts as arrived, and
            // 1.8 keeps running.
            tempDist = Vector3.Distance(transform.position, goal.position);

            //are we not there yet?
            if (tempDist > 1.75f)
            {
                // Entering the run state stops the gear animation so it does not keep turning
                // while the villager is away from the launcher.
                if (animFlag != 3)
                {
                    animFlag = tempAnimFlag = 3;
                    tempStatusFlag2 = -1;
                    anim.CrossFade("running", 0.1f);
                    StopGear();
                }

                //are we no longer getting closer to the goal?
                if (tempDist >= oldDist)
                {
                    if (timeTilNewGoal == -1f)
                    {
                        timeTilNewGoal = Time.time + 0.25f;

                    }
                    else if (Time.time >= timeTilNewGoal)
                    {
                        agent.SetDestination(goal.position);
                        timeTilNewGoal = -1f;
                    }
                }
                else
                {
                    timeTilNewGoal = -1f;
                }

                // Saved for the next step's stall comparison.
                oldDist = tempDist;
            }
            //otherwise we've arrived at the goal
            else
            {
                //if we are heading to a building...
                if (status == statGoing)
                {
                    //start building
                    StartBuilding();
                }
                //otherwise, if we are leaving the building...
                else if (status == statLeaving)
                {
                    //time to go back to loading
                    StartLoading();
                }
            }
        }
        else if (animWait)
        {
            //build up build status
            buildingScript[repairBuildingIndex].RepairingBuilding(buildSpeed * tempSpeedMod);
        }
        else if (status == statLoading)//villager is in the loading state
        {
            //build up fire status
            if (redVillager)
            {
                // Reload is clamped to 0–100. E.g. loadingSpeed 0.5 with the 1.5 boost adds 0.75 a
                // step, so 99.5 becomes 100, not 100.25.
                gc.redReloadValue = Mathf.Clamp(gc.redReloadValue + (loadingSpeed * tempSpeedMod), 0f, 100f);   
            }
            else
            {
                gc.blueReloadValue = Mathf.Clamp(gc.blueReloadValue + (loadingSpeed * tempSpeedMod), 0f, 100f);   
            }
        }
    }

    /// <summary>
    /// The 1.5 multiplier applies at once to nav speed, and through tempSpeedMod to repair, loading
    /// and BoostRebuilding.
    /// </summary>
    public void SpeedUpVillager()
    {
        tempSpeedMod = 1.5f;
        myNavAgent.speed = runSpeed * tempSpeedMod;
    }

    /// <summary>
    /// animFlag 7 is set only by StartSleeping, so resetting speed also wakes a sleeping villager
    /// through the same resume path as ducking.
    /// </summary>
    public void NormalSpeedVillager()
    {
        tempSpeedMod = 1f;
        myNavAgent.speed = runSpeed * tempSpeedMod;

        if (animFlag == 7)
        {
            FinishedDucking();
        }
    }

    /// <summary>
    /// Returns the villager to its launcher spot in the loading state. The final rotation comes
    /// from the launcher spot, and the id-based angles set first are replaced by it. With the nav
    /// agent off and animWait unchanged, FixedUpdate fills the reload value only when animWait is
    /// false.
    /// </summary>
    public void StartLoading()
    {
        if (id == 1 || id == 4)
        {
            transform.localEulerAngles = new Vector3(0, 0f, 0f);
        }
        else
        {
            transform.localEulerAngles = new Vector3(0, 180f, 0f);
        }
        transform.position = launcherLocation.transform.position;
        transform.localEulerAngles = launcherLocation.transform.localEulerAngles;

        status = statLoading;

        // Turning the agent off makes FixedUpdate take the repair or loading branch instead of
        // navigating.
        myNavAgent.enabled = false;
        animFlag = tempAnimFlag = 0;

        SyncWithGear();

        //if this is an online game tell the other player to set this villager to loading
        if (gc.onlineGame && gc.gameActive && !owned)
        {
            gc.tnetRFCscript.TellOtherStartLoading(redVillager, id);
        }
    }

    /// <summary>
    /// repairBuildingIndex must already hold the index of the building being repaired; it selects both
    /// the building tween target and the repair messages.
    /// </summary>
    public void StartBuilding()
    {
        // The crossfade, repair tool and animFlag change only happen once per entry, so repeated
        // calls from FinishedDucking do not restart the animation.
        if (animFlag != 2)
        {
            myNavAgent.enabled = false;
            anim.CrossFade("building", 0.3f);

            if (repairTool)
            {
                repairTool.SetActive(true);
            }

            animFlag = tempAnimFlag = 2;
        }

        // Each id stands at its own offset from the building and turns to face it over 4 s. E.g.
        // id 1 with a building at (10, 3, 5) tweens to (8.5, 3, 4) and yaw 45.
        Vector3 tempV3 = Vector3.zero;

        switch (id)
        {
            case 1:
                tempV3.x = -1.5f;
                tempV3.y = 0f;
                tempV3.z = -1f;

                transform.DORotate(new Vector3(0f, 45f, 0f), 4f).SetId("turnToPosition");
                break;
            case 2:
                tempV3.x = 2.5f;
                tempV3.y = 0f;
                tempV3.z = -1f;

                transform.DORotate(new Vector3(0f, -45f, 0f), 4f).SetId("turnToPosition");
                break;
            case 3:
                tempV3.x = -2f;
                tempV3.y = 0f;
                tempV3.z = 1f;

                transform.DORotate(new Vector3(0f, 135f, 0f), 4f).SetId("turnToPosition");
                break;
            case 4:
                tempV3.x = 1.5f;
                tempV3.y = 0f;
                tempV3.z = 1f;

                transform.DORotate(new Vector3(0f, -135f, 0f), 4f).SetId("turnToPosition");
                break;
        }

        // Only a non-owned villager tells the controller that a repair is starting; both copies
        // tween to the same spot.
        if (redVillager)
        {
            if (!owned)
            {
                gc.StartingRedBuildingRepair(repairBuildingIndex);
            }
            // The tween ids "moveToPosition" and "turnToPosition" let ReturnToLauncher find and
            // kill these tweens if the villager is called away mid-move.
            transform.DOMove(new Vector3(gc.redBuildingsGroup[repairBuildingIndex].transform.position.x + tempV3.x, gc.redBuildingsGroup[repairBuildingIndex].transform.position.y + tempV3.y, gc.redBuildingsGroup[repairBuildingIndex].transform.position.z + tempV3.z), 4f).SetEase(Ease.OutCubic).SetId("moveToPosition");
        }
        else
        {
            if (!owned)
            {
				gc.StartingBlueBuildingRepair(repairBuildingIndex);
            }
            transform.DOMove(new Vector3(gc.blueBuildingsGroup[repairBuildingIndex].transform.position.x + tempV3.x, gc.blueBuildingsGroup[repairBuildingIndex].transform.position.y + tempV3.y, gc.blueBuildingsGroup[repairBuildingIndex].transform.position.z + tempV3.z), 4f).SetEase(Ease.OutCubic).SetId("moveToPosition");
        }


        // Setting animWait with the nav agent already off starts the per-step repair in
        // FixedUpdate.
        animWait = true;
        status = statBuilding;

        //if this is an online game tell the other player to set this villager to building
        if (gc.onlineGame && gc.gameActive && !owned)
        {
            gc.tnetRFCscript.TellOtherStartBuilding(redVillager, id, transform.position, repairBuildingIndex);
        }
    }

    /// <summary>
    /// Applies a goal sent from the other player. It snaps to the sender's position first so both
    /// copies start the run from the same point, then drops any repair in progress before switching
    /// to going.
    /// </summary>
    public void NewGoal(Vector3 tempPos, Vector3 goalPosition)
    {
        transform.position = tempPos;

        // Status is checked before it is overwritten, so the repair tool and team repair display
        // are cleared only when the villager was actually building.
        if (status == statBuilding)
        {
            LeavingBuilding();
        }

        status = statGoing;
        animFlag = 3;
        goal.position = goalPosition;
        myNavAgent.enabled = true;
        agent.destination = goal.position;
        anim.speed = 1f;
        StopGear();
        anim.CrossFade("running", 0.1f);
    }

    //this gets called when the other player sends this player the RFC telling it to start building
    public void ToldToStartBuilding(Vector3 tempPos, int buildingIndex)
    {
        // Receiving side of the building message. The index is set before StartBuilding because
        // that method reads repairBuildingIndex for the move target and the controller call.
        anim.CrossFade("building", 0.3f);
        transform.position = tempPos;
        repairBuildingIndex = buildingIndex;
        StartBuilding();
    }


    /// <summary>
    /// Snaps to the sender's position so the return path starts from the same point on both copies.
    /// </summary>
    public void ToldToReturnToLauncher(Vector3 tempPos)
    {
        transform.position = tempPos;
        ReturnToLauncher();
    }

    /// <summary>
    /// Status is set before the coroutine starts, so other code sees swimming at once even while
    /// Swimming waits for the water.
    /// </summary>
    public void TimeToSwim()
    {
        status = statSwimming;
        StartCoroutine(Swimming());
    }

    public void TimeToCelebrate()
    {
        status = statCelebrating;
        Celebrating();
    }

    /// <summary>
    /// Position is synced before ducking, matching the position sent with TellOtherToDuck in
    /// CannonHit.
    /// </summary>
    public void TimeToDuck(Vector3 tempPos)
    {
        transform.position = tempPos;
        StartDucking();
    }

    /// <summary>
    /// One-off extra repair of 0.2 × tempSpeedMod per call, only while repairing. E.g. with the
    /// boost active it adds 0.3.
    /// </summary>
    public void BoostRebuilding()
    {
        if (animWait && tempSpeedMod > 0)
        {
            //build up build status
            buildingScript[repairBuildingIndex].RepairingBuilding(0.2f * tempSpeedMod);
        }
    }

    /// <summary>
    /// Pausing with speed 0 keeps the gear at its current frame; SyncWithGear restarts it from the
    /// beginning.
    /// </summary>
    public void StopGear()
    {
        gearAnim.speed = 0f;
    }

    /// <summary>
    /// Both animations restart at normalized time 0 so the villager's loading motion lines up with
    /// the gear turning.
    /// </summary>
    public void SyncWithGear()
    {
        gearAnim.speed = 1f;
        gearAnim.Play("gearTurning", 0, 0f);
        anim.Play("loading", 0, 0f);
    }

	IEnumerator DelayIdle()
	{
		float tempDelay = Time.time + Random.Range(0f, 1f);

		while (tempDelay > Time.time)
		{
			yield return null;
		}

		anim.speed = 1f;
	}

	/// <summary>
	/// Reacts to a shot landing near the villager; only the x, y and z of targetPosition are used.
	/// </summary>
	public void CannonHit(Vector4 targetPosition)
    {
        if (owned)
        {
            return;
        }

        if (!gc.gameActive)
        {
            return;
        }

        // Duck radius is 8 units. For example, a hit 5 units away makes the villager duck, while
        // exactly 8 does not.
        tempDist = Vector3.Distance(transform.position, new Vector3(targetPosition.x, targetPosition.y, targetPosition.z));
        if (tempDist < 8f)
        {
            // Loading and sleeping villagers do not duck, so loading continues under fire.
            if (status != statLoading && status != statSleeping)
            {
                StartDucking();

                if (gc.onlineGame)
                {
                    if (gc.gameActive && !owned)
                    {
                        gc.tnetRFCscript.TellOtherToDuck(redVillager, id, transform.position);
                    }
                }
            }
        }
    }

    /// <summary>
    /// resumeStatus keeps the state to resume after ducking; once it equals top2FFiring (4, the
    /// same value as statLaunching) it is not overwritten.
    /// </summary>
    public void StartDucking()
    {
        // Clearing animWait and turning off the agent stop both repair and movement in FixedUpdate
        // while the duck plays; status itself is left unchanged.
        animWait = false;

        myNavAgent.enabled = false;

        anim.CrossFade("ducking", 0.1f);
        if (resumeStatus != top2FFiring) 
        {
            resumeStatus = status;
        }
        animFlag = 1;
    }

    /// <summary>
    /// Stops movement and the gear and marks the villager sleeping. NormalSpeedVillager later wakes
    /// it through FinishedDucking.
    /// </summary>
    public void StartSleeping()
    {
        isWaking = false;

        myNavAgent.enabled = false;

        myNavAgent.speed = runSpeed * tempSpeedMod;
        // The state is only saved on the first call, so a repeated sleep keeps the real pre-sleep
        // state rather than storing sleeping.
        if (status != statSleeping) 
        {
            resumeStatus = status;
        }
        animFlag = 7;
        status = statSleeping;

        anim.CrossFade("sleeping", 0.25f);
        StopGear();
    }

    /// <summary>
    /// Same as TimeToDuck: snaps to the sent position, then ducks.
    /// </summary>
    public void TellOtherStartDucking(Vector3 tempPos)
    {
        transform.position = tempPos;
        StartDucking();
    }

    /// <summary>
    /// Re-evaluates this villager after the team's builder count or repair target changes. An idle
    /// builder is sent to repair. A villager that is going or building but now has an id above the
    /// builder count is sent home. A sleeping villager only has its resume target rewritten.
    /// </summary>
    public void UpdateBuildRequest()
    {
        if (owned)
        {
            return;
        }

        // Builders are the lowest ids: with totalRedBuilders 2, red ids 1 and 2 repair and ids 3
        // and 4 stay at the launcher.
        switch (status)
        {
            case statLoading://loading
            case statLeaving://leaving
                if (redVillager)//if I'm a red villager
                {
                    if (id <= gc.totalRedBuilders)//if I'm one of the builders
                    {
                        if (gc.redBuildingToRepair != -1)//and if there is a building that needs repair
                        {
                            BuildingToRepair(false);
                        }
                    }
                }
                else//if I'm a blue villager
                {
                    if (id <= gc.totalBlueBuilders)//if I'm one of the builders
                    {
                        if (gc.blueBuildingToRepair != -1)//and if there is a building that needs repair
                        {
                            if (status == statSleeping) 
                            {
                                resumeStatus = top2FGoing;
                            }
                            else
                            {
                                BuildingToRepair(false);
                            }
                        }
                    }
                }
                break;
            case statGoing://going
            case statBuilding://building
                if (redVillager)//if I'm a red villager
                {
                    if (id > gc.totalRedBuilders)//and I'm not a builder anymore
                    {
                        ReturnToLauncher();//then return to the launcher!
                    }
                }
                else//if I'm a blue villager
                {
                    if (id > gc.totalBlueBuilders)//and I'm not a builder anymore
                    {
                        ReturnToLauncher();//then return to the launcher!
                    }
                }
                break;
            // While sleeping, nothing moves. resumeStatus is set to going or leaving, so
            // FinishedDucking later runs to the building or back home.
            case statSleeping://sleeping
                
                switch (resumeStatus) 
                {
                    case top2FLoading://loading
                    case top2FLeaving://leaving
                        if (redVillager)//if I'm a red villager
                        {
                            if (id <= gc.totalRedBuilders)//if I'm one of the builders
                            {
                                if (gc.redBuildingToRepair != -1)//and if there is a building that needs repair
                                {
                                    //tell this villager to go to the building to repair when you're done ducking!
                                    if (resumeStatus != top2FGoing) 
                                    {
                                        isWaking = true;
                                    }
                                    resumeStatus = top2FGoing;
                                }
                            }
                        }
                        else//if I'm a blue villager
                        {
                            if (id <= gc.totalBlueBuilders)//if I'm one of the builders
                            {
                                if (gc.blueBuildingToRepair != -1)//and if there is a building that needs repair
                                {
                                    //tell this villager to go to the building to repair when you're done ducking!
                                    if (resumeStatus != top2FGoing) 
                                    {
                                        isWaking = true;
                                    }
                                    resumeStatus = top2FGoing;
                                }
                            }
                        }
                        break;
                    case top2FGoing://going
                    case top2FBuilding://building
                        if (redVillager)//if I'm a red villager
                        {
                            if (id > gc.totalRedBuilders)//and I'm not a builder anymore
                            {
                                //tell this villager to go back to the launcher when you're done ducking!
                                if (resumeStatus != top2FLeaving) 
                                {
                                    isWaking = true;
                                }
                                resumeStatus = top2FLeaving;
                            }
                        }
                        else//if I'm a blue villager
                        {
                            if (id > gc.totalBlueBuilders)//and I'm not a builder anymore
                            {
                                //tell this villager to go back to the launcher when you're done ducking!
                                if (resumeStatus != top2FLeaving) 
                                {
                                    isWaking = true;
                                }
                                resumeStatus = top2FLeaving;
                            }
                        }
                        break;
                }    
                break;
        }
    }

    /// <summary>
    /// Ends a repair: clears animWait so FixedUpdate stops adding repair, hides the tool, and hides
    /// the team's repair status object on the controller.
    /// </summary>
    void LeavingBuilding()
    {
        animWait = false;

        if (repairTool)
        {
            repairTool.SetActive(false);
        }

        if (redVillager)
        {
            gc.redRepairStatusObject.SetActive(false);
        }
        else
        {
            gc.blueRepairStatusObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sends a builder to the team's current repair target. Without forceUpdate, only a loading or
    /// leaving villager (status &lt; statGoing) is redirected. forceUpdate also redirects one
    /// already going or building. The goal is always broadcast with TellOtherNewGoal, without the
    /// online or owned checks used elsewhere.
    /// </summary>
    public void BuildingToRepair(bool forceUpdate)
    {
        if (redVillager)
        {
            if (id <= gc.totalRedBuilders && gc.redBuildingToRepair > -1)
            {
                if (status < statGoing || forceUpdate)
                {
                    repairBuildingIndex = gc.redBuildingToRepair;

                    if (status == statBuilding)
                    {
                        LeavingBuilding();
                    }

                    // The goal stands 2 units in front of the building on z at height 8.1. For
                    // example, a building at (12, 3, 20) gives (12, 8.1, 18). Arrival within 1.75
                    // of that point then triggers StartBuilding.
                    goal.position = new Vector3(gc.redBuildingsGroup[repairBuildingIndex].transform.position.x, 8.1f, gc.redBuildingsGroup[repairBuildingIndex].transform.position.z - 2f);
                    gc.tnetRFCscript.TellOtherNewGoal(redVillager, id, transform.position, goal.position);
                    myNavAgent.enabled = true;
                    agent.destination = goal.position;
                    anim.speed = 1f;
                    status = statGoing;
                }
            }
        }
        else
        {
            if (id <= gc.totalBlueBuilders && gc.blueBuildingToRepair > -1)
            {
                if (status < statGoing || forceUpdate)
                {
                    repairBuildingIndex = gc.blueBuildingToRepair;

                    if (status == statBuilding)
                    {
                        LeavingBuilding();
                    }

                    goal.position = new Vector3(gc.blueBuildingsGroup[repairBuildingIndex].transform.position.x, 8.1f, gc.blueBuildingsGroup[repairBuildingIndex].transform.position.z - 2f);
                    gc.tnetRFCscript.TellOtherNewGoal(redVillager, id, transform.position, goal.position);
                    myNavAgent.enabled = true;
                    agent.destination = goal.position;
                    anim.speed = 1f;
                    status = statGoing;

                }
            }
        }
    }

    /// <summary>
    /// Both of this villager's tweens are killed first so a half-finished move to a building does
    /// not keep dragging the villager after navigation resumes.
    /// </summary>
    public void ReturnToLauncher()
    {
        // Sends the villager back to its launcher spot unless it is already loading or leaving, or
        // the game is not active. The tweens are killed even in that case.
        if (DOTween.IsTweening("moveToPosition"))
        {
            DOTween.Kill(transform, "moveToPosition");
        }

        if (DOTween.IsTweening("turnToPosition"))
        {
            DOTween.Kill(transform, "turnToPosition");
        }

        //if this villager wasn't trying to leave to go back to the launcher already then do this stuff
        if (status != statLoading && status != statLeaving && gc.gameActive)
        {
            if (animFlag != 3)
            {
                animFlag = tempAnimFlag = 3;
                anim.CrossFade("running", 0.1f);
            }

            myNavAgent.enabled = true;
            animWait = false;

            if (repairTool)
            {
                repairTool.SetActive(false);
            }

            if (status == statBuilding)
            {
                LeavingBuilding();
            }

            status = statLeaving;
            // The launcher spot becomes the run goal; on arrival FixedUpdate calls StartLoading.
            goal.position = launcherLocation.transform.position;
            agent.destination = goal.position;

            if (gc.onlineGame && gc.gameActive && !owned)
            {
                gc.tnetRFCscript.TellOtherReturnToLauncher(redVillager, id, transform.position);
            }
        }
    }

    public void SetSortingOrder()
    {

    }

    /// <summary>
    /// Resumes the state saved in resumeStatus; the status constants are compared here, and they
    /// match the top2F values only for loading, leaving, going and building.
    /// </summary>
    public void FinishedDucking()
    {
        // Worked case: a sleeping builder with resumeStatus going first runs ReturnToLauncher.
        // Status 8 is not loading or leaving, so it becomes leaving. BuildingToRepair(false) then
        // sees status 1 < 2 and re-targets the building. Resume values outside 0–3 match no case
        // and change nothing.
        switch (resumeStatus)
        {
            case statLeaving://leaving
            case statGoing://going
                if (resumeStatus == statGoing)
                {
                    ReturnToLauncher();
                    BuildingToRepair(false);
                }
                else
                {
                    ReturnToLauncher();
                    LeavingBuilding();
                }

                // After either branch the agent is on, the stall timer is cleared, and the
                // destination is set to whichever goal the branch left behind.
                myNavAgent.enabled = true;
                agent.SetDestination(goal.position);
                timeTilNewGoal = -1f;
                break;
            // Restarts the repair at the saved building. UpdateBuildRequest then sends the
            // villager home at once if its id is now above the builder count.
            case statBuilding://building
                StartBuilding();
                animWait = true;
                status = statBuilding;
                anim.CrossFade("building", 0.3f, 0, 0f);
                switch (id)
                {
                    case 1:
                        transform.DORotate(new Vector3(0f, 45f, 0f), 0.1f);
                        break;
                    case 2:
                        transform.DORotate(new Vector3(0f, -45f, 0f), 0.1f);
                        break;
                    case 3:
                        transform.DORotate(new Vector3(0f, 135f, 0f), 0.1f);
                        break;
                    case 4:
                        transform.DORotate(new Vector3(0f, -135f, 0f), 0.1f);
                        break;
                }
                StartBuilding();
                UpdateBuildRequest();
                break;
            // Restores loading at the launcher spot, then UpdateBuildRequest picks up any repair
            // that was requested while ducking.
            case statLoading://loading
				status = statLoading;
                myNavAgent.enabled = false;
                animFlag = tempAnimFlag = 0;
				SyncWithGear();
				StartLoading();
				UpdateBuildRequest();
                break;
        }
    }

    /// <summary>
    /// Fills buildingScript from the team's building group, waiting on each of the 10 slots in
    /// turn. buildingScript therefore needs at least 10 entries, and building 0 is ready first for
    /// NotifyLauncher.
    /// </summary>
    IEnumerator FindBuildingsAndInitialPosition()
    {
        //is it a red villager?
        if (redVillager)
        {
            //if so make an array for the red buildings
            for (int i = 0; i < 10; i++)
            {
                while (gc.redBuildingsGroup[i] == null)
                {
                    yield return null;
                }
                buildingScript[i] = gc.redBuildingsGroup[i].GetComponent<buildings>();
            }
        }
        //otherwise, is it a blue villager?
        else
        {
            //if so make an array for the blue buildings
            for (int i = 0; i < 10; i++)
            {
                while (gc.blueBuildingsGroup[i] == null)
                {
                    yield return null;
                }
                buildingScript[i] = gc.blueBuildingsGroup[i].GetComponent<buildings>();
            }
        }
    }

    public void DisableNavigation()
    {
        myNavAgent.enabled = false;
    }

    /// <summary>
    /// Stops work and navigation, freezes the gear, and turns the villager to a slightly random
    /// heading that depends on local two-player or host. Random.Range with ints excludes the upper
    /// bound: 170–190 or 80–100.
    /// </summary>
    public void Celebrating()
    {
        anim.speed = Random.Range(0.9f, 1.1f);
        animWait = false;

        if (repairTool)
        {
            repairTool.SetActive(false);
        }

        myNavAgent.enabled = false;
        anim.CrossFade("celebrating", 0.3f, 0, 0f);
        gearAnim.speed = 0f;

        if (gc.local2PlayerGame)
        {
            transform.DORotate(new Vector3(0f, Random.Range(170, 191), 0f), 2f).SetEase(Ease.OutSine);
        }
        else if (gc.host)
        {
            transform.DORotate(new Vector3(0f, Random.Range(80, 101), 0f), 2f).SetEase(Ease.OutSine);
        }
        else
        {
            transform.DORotate(new Vector3(0f, Random.Range(-80, -101), 0f), 2f).SetEase(Ease.OutSine);
        }

        // Only a villager still at its launcher steps aside over 3 s; status is checked here
        // before being set to celebrating below.
        if (status == statLoading)
        {
            switch (id)
            {
                case 1:
                    transform.DOMoveX(transform.position.x + 2f, 3f).SetEase(Ease.OutSine);
                    transform.DOMoveZ(transform.position.z - 3f, 3f).SetEase(Ease.OutSine);
                    break;
                case 2:
                    transform.DOMoveX(transform.position.x - 1f, 3f).SetEase(Ease.OutSine);
                    transform.DOMoveZ(transform.position.z - 1f, 3f).SetEase(Ease.OutSine);
                    break;
                case 3:
                    transform.DOMoveX(transform.position.x - 1f, 3f).SetEase(Ease.OutSine);
                    transform.DOMoveZ(transform.position.z + 2f, 3f).SetEase(Ease.OutSine);
                    break;
                case 4:
                    transform.DOMoveX(transform.position.x + 1.5f, 3f).SetEase(Ease.OutSine);
                    transform.DOMoveZ(transform.position.z + 1f, 3f).SetEase(Ease.OutSine);
                    break;
            }
        }

        status = statCelebrating;
    }

    /// <summary>
    /// Plays a scared pose and hides the gear. It then waits for the ocean to rise, detaches from
    /// its parent, and starts swimming with ripples while the shark chases it.
    /// </summary>
    IEnumerator Swimming()
    {
        anim.speed = Random.Range(0.85f, 1.15f);
        animWait = false;

        if (repairTool)
        {
            repairTool.SetActive(false);
        }

        myNavAgent.enabled = false;
        anim.CrossFade("scared", 0.15f);

        if (gearLocation)
        {
            gearLocation.SetActive(false);
        }

        // Waits until the ocean's y reaches 1.5 above the villager, e.g. a villager at y 6 starts
        // swimming once the ocean is at 7.5 or higher.
        while (ocean.transform.position.y < transform.position.y + 1.5f)
        {
            yield return null;
        }

        // Unparenting lets the villager move in world space independently of whatever it was
        // attached to.
        transform.parent = null;
        anim.CrossFade("swimmingAway", 0.5f);
        waterRipples.Simulate(0);
        waterRipples.Play();
        // The shark is sent this villager's object as the target to chase, while WaitForShark
        // moves the villager away.
        myShark.SendMessage("StartChasing", this.gameObject);

        StartCoroutine(WaitForShark());

        if (gc.local2PlayerGame)
        {
            transform.DORotate(new Vector3(0f, Random.Range(170, 191), 0f), 2f).SetEase(Ease.InOutSine);
        }
        else if (gc.host)
        {
            transform.DORotate(new Vector3(0f, Random.Range(80, 101), 0f), 2f).SetEase(Ease.InOutSine);
        }
        else
        {
            transform.DORotate(new Vector3(0f, Random.Range(-80, -101), 0f), 2f).SetEase(Ease.InOutSine);
        }

        if (shadow)
        {
            shadow.SetActive(false);
        }

        // Each frame pins the villager 1.5 below the ocean surface; x and z are left to
        // WaitForShark.
        while (this.gameObject && ocean)
        {
            transform.position = new Vector3(transform.position.x, ocean.transform.position.y - 1.5f, transform.position.z);
            yield return null;
        }
    }

    /// <summary>
    /// Shows the repair tool and plays the idle animation directly, without a crossfade.
    /// </summary>
    public void PlayIdle()
    {
        if (repairTool)
        {
            repairTool.SetActive(true);
        }

        
        anim.Play("idleA");
    }

    /// <summary>
    /// Swims the villager toward an escape point chosen by id and team. Ids 1 and 2 offset from the
    /// current position, ids 3 and 4 use fixed points. Red and blue mirror each other on x.
    /// </summary>
    IEnumerator WaitForShark()
    {
        Vector3 wayPointPos = transform.position;

        switch (id)
        {
            case 1:
                if (redVillager)
                {
                    wayPointPos += new Vector3(10f, 0f, 100f);
                }
                else
                {
                    wayPointPos += new Vector3(-10f, 0f, 100f);
                }
                break;
            case 2:
                if (redVillager)
                {
                    wayPointPos += new Vector3(60f, 0f, 100f);
                }
                else
                {
                    wayPointPos += new Vector3(-60f, 0f, 100f);
                }
                break;
            case 3:
                if (redVillager)
                {
                    wayPointPos = new Vector3(80f, 5.5f, -109f);
                }
                else
                {
                    wayPointPos = new Vector3(-80f, 5.5f, -109f);
                }
                break;
            case 4:
                if (redVillager)
                {
                    wayPointPos = new Vector3(50f, 5.5f, -105f);
                }
                else
                {
                    wayPointPos = new Vector3(-50f, 5.5f, -105f);
                }
                break;
        }

        float speed = 0f;

        // The helper object mirrors the villager's position each frame; destroying it ends the
        // loop.
        GameObject myTarget = new GameObject();
        myTarget.transform.position = this.transform.position;

        while (this.gameObject && myTarget)
        {
            //slowly speed up to top speed
            if (speed < 7f)
            {
                speed += 0.25f;
            }

            //you always head to a position, not an object
            transform.position = Vector3.MoveTowards(transform.position, wayPointPos, (speed * Time.deltaTime));

            //set the myTarget position to the new position
            myTarget.transform.position = this.transform.position;

            // Faces the escape point while moving toward it.
            transform.LookAt(wayPointPos);

            yield return null;
        }
    }
}
