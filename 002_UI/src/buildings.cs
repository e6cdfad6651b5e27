/*
 * Drives one player's building on the battlefield: DOTween squash-and-stretch tweens for the idle
 * bounce and for hits, switching between the intact and destroyed groups, a repair meter, and a
 * timed force-field meter. Destruction and restoration are stamped with server time divided by 10
 * and compared through destroyedTime and restoredTime, so a message from the other peer only
 * applies when it is newer than the opposite event. The condition (host and playerSide 1) or
 * (client and playerSide not 1) picks the peer that stamps and broadcasts events for this
 * building. Nearly every path reads or calls the gameController found in Awake, so none of it
 * works before Awake has run.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class buildings : MonoBehaviour
{
	public bool doSwapBuildings;

	public UILabel deletemeText;

	public UILabel deletemeText1;

	/// <summary>
	/// Found by the object name "gameController" in Awake and used by all hit, repair and
	/// force-field paths.
	/// </summary>
	gameController controller;

	public GameObject colliders;

	public GameObject building;

	public Renderer buildingMaterial;

	public GameObject buildingGroup;

	public GameObject buildingSprite;

	public GameObject destroyedBuildingGroup;

	public Renderer catapultMaterial;

	public GameObject catapult;

	public GameObject catapultGroup;

	/// <summary>
	/// Set only in SwapBuildings, after the destruction squash tween ends, and cleared in
	/// RestoreBuilding; until then BuildingHit still animates the intact group.
	/// </summary>
	bool isDestroyed;

	int counter;

	/// <summary>
	/// 1 takes the red paths on the controller and any other value takes the blue paths, but
	/// BuildingHit only starts a blue repair refresh for exactly -1.
	/// </summary>
	public int playerSide;

	public Renderer destroyedBuildingMaterial;

	public SpriteRenderer buildingSpriteRenderer;

	public SpriteRenderer destroyedBuildingSpriteRenderer;

	public Animator gear1Anim;

	public Animator gear2Anim;

	public Animator gear3Anim;

	public Animator gear4Anim;

	public GameObject villagerController;

	public GameObject villagerGroup;

	public Transform villager1Position;

	public Transform villager2Position;

	public Transform villager3Position;

	public Transform villager4Position;

	public Renderer villager1Sprite;

	public Renderer villager2Sprite;

	public Renderer villager3Sprite;

	public Renderer villager4Sprite;

	public Animator villager1anim;

	public Animator villager2anim;

	public Animator villager3anim;

	public Animator villager4anim;

	public GameObject villager1Object;

	public GameObject villager2Object;

	public GameObject villager3Object;

	public GameObject villager4Object;

	public villager villager1Script;

	public villager villager2Script;

	public villager villager3Script;

	public villager villager4Script;

	/// <summary>
	/// Captured in Awake so the destroyed-group wobble scales relative to its authored size and
	/// ends back at exactly that size.
	/// </summary>
	Vector3 destroyedInitialScale;

	Vector4 baseColor;

	bool isHosting;

	/// <summary>
	/// Percentage kept between 0 and 100 by RepairingBuilding and reset to 0 by every BuildingHit.
	/// </summary>
	float repairProgress;

	/// <summary>
	/// With restoredTime, this decides which event wins: a destroy applies only while restoredTime
	/// &lt; destroyedTime, and a restore applies when restoredTime &gt;= destroyedTime, so a tie
	/// favours the restore.
	/// </summary>
	double destroyedTime;

	double restoredTime;

	public bool bounceBuilding;

	public int id;

	public GameObject forceFieldMeterObject;

	public GameObject forceFieldMeterBar;

	float forceFieldElapsed;

	public GameObject rotator;

	/// <summary>
	/// Time.time before which no repair-meter update is sent, limiting network updates to one per
	/// second.
	/// </summary>
	float nextMeterSendTime;

	private void Awake()
	{
		isHosting = true;
		isDestroyed = false;
		destroyedInitialScale = destroyedBuildingGroup.transform.localScale;
		baseColor = new Vector4(0.81f, 0.81f, 0.81f, 1f);
		controller = GameObject.Find("gameController").GetComponent<gameController>();
		// The launcher group is looked up by name for the side, so playerSide must already be set
		// when Awake runs.
		if (catapult)
		{
			if (playerSide == 1)
			{
				catapultGroup = GameObject.Find("redLauncherOffset");
			}
			else
			{
				catapultGroup = GameObject.Find("blueLauncherOffset");
			}
		}
		buildingSpriteRenderer = buildingSprite.GetComponent<SpriteRenderer>();
		if (bounceBuilding)
		{
			StartCoroutine(DelayBounce());
		}
	}

	private IEnumerator DelayBounce()
	{
		// A random start delay between 0 and 1.1 seconds keeps neighbouring buildings from
		// bouncing in step.
		yield return new WaitForSeconds(Random.Range(0f, 1.1f));
		BounceBuilding();
	}

	public void TutorialBuildings()
	{
		StartCoroutine(DelayBounce());
	}

	/// <summary>
	/// All four tweens start at once with delays of 0, 0.3, 0.6 and 0.9 seconds, giving a
	/// 1.2-second cycle; the last one calls this method again on completion, so the bounce repeats
	/// until its tweens are stopped.
	/// </summary>
	public void BounceBuilding()
	{
		buildingGroup.transform.DOScale(new Vector3(1.125f, 0.975f, 0.875f), 0.3f);
		buildingGroup.transform.DOScale(new Vector3(0.95f, 1.025f, 1.075f), 0.3f).SetDelay(0.3f);
		buildingGroup.transform.DOScale(new Vector3(1.05f, 0.975f, 0.95f), 0.3f).SetDelay(0.6f);
		buildingGroup.transform.DOScale(new Vector3(1f, 1f, 1f), 0.3f).SetDelay(0.9f).OnComplete(BounceBuilding);
	}

	/// <summary>
	/// Stores the villager object and its villager component in the slot given by villagerId; ids
	/// other than 1 to 4 are ignored.
	/// </summary>
	public void VillagerReportingIn(GameObject villagerObject, int villagerId)
	{
		switch (villagerId)
		{
		case 1:
			villager1Object = villagerObject;
			villager1Script = villager1Object.GetComponent<villager>();
			break;
		case 2:
			villager2Object = villagerObject;
			villager2Script = villager2Object.GetComponent<villager>();
			break;
		case 3:
			villager3Object = villagerObject;
			villager3Script = villager3Object.GetComponent<villager>();
			break;
		case 4:
			villager4Object = villagerObject;
			villager4Script = villager4Object.GetComponent<villager>();
			break;
		}
	}

	private IEnumerator FindBlueArrow()
	{
		GameObject blueArrow = null;
		while (blueArrow == null)
		{
			blueArrow = GameObject.Find("arrowLeft");
			yield return null;
		}
	}

	private IEnumerator FindRedArrow()
	{
		GameObject redArrow = null;
		while (redArrow == null)
		{
			redArrow = GameObject.Find("arrowRight");
			yield return null;
		}
	}

	public void UpdateMMSortingOrder(int a)
	{
		// A larger z gives a lower order: z = 0 gives 2000 - 1000 = 1000, and z = 5 gives 2000 -
		// 1050 = 950.
		a = 2000 - (int)((transform.position.z + 100f) * 10f);
		buildingMaterial.sortingOrder = a;
		destroyedBuildingMaterial.sortingOrder = a;
	}

	public void UpdateSortingOrder(int a)
	{
		if (controller.local2PlayerGame)
		{
			a = 2000 - (int)((transform.position.z + 100f) * 10f);
		}
		else
		{
			// Outside local two-player games the order follows x: with sortingFixer 1, x = 3 gives
			// 30 + 300 = 330.
			a = (int)(transform.position.x * 10f * controller.sortingFixer) + 300;
		}
		buildingMaterial.sortingOrder = a;
		destroyedBuildingMaterial.sortingOrder = a;
	}

	public void AreWeHosting(bool a)
	{
		isHosting = a;
	}

	public void RotateBuilding()
	{
		Debug.Log("rotating building now");
		// Clears the rotation and flips the building vertically through a negative Y scale.
		rotator.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		rotator.transform.localScale = new Vector3(1f, -1f, 1f);
	}

	/// <summary>
	/// Same four-step wobble as BuildingHit but with smaller Y and Z swings, taking 0.6 seconds,
	/// and always on the intact group.
	/// </summary>
	public void TowerHit()
	{
		buildingGroup.transform.DOScale(new Vector3(1.25f, 0.95f, 0.75f), 0.15f);
		buildingGroup.transform.DOScale(new Vector3(0.9f, 1.05f, 1.15f), 0.15f).SetDelay(0.15f);
		buildingGroup.transform.DOScale(new Vector3(1.1f, 0.95f, 0.9f), 0.15f).SetDelay(0.3f);
		buildingGroup.transform.DOScale(new Vector3(1f, 1f, 1f), 0.15f).SetDelay(0.45f);
	}

	public void BuildingHit()
	{
		if (!isDestroyed)
		{
			buildingGroup.transform.DOScale(new Vector3(1.25f, 0.75f, 0.75f), 0.15f);
			buildingGroup.transform.DOScale(new Vector3(0.9f, 1.15f, 1.15f), 0.15f).SetDelay(0.15f);
			buildingGroup.transform.DOScale(new Vector3(1.1f, 0.9f, 0.9f), 0.15f).SetDelay(0.3f);
			buildingGroup.transform.DOScale(new Vector3(1f, 1f, 1f), 0.15f).SetDelay(0.45f);
		}
		else
		{
			// The destroyed group wobbles in X and Z only; Y stays at its initial scale.
			destroyedBuildingGroup.transform.DOScale(new Vector3(destroyedInitialScale.x * 1.25f, destroyedInitialScale.y, destroyedInitialScale.z * 0.75f), 0.15f);
			destroyedBuildingGroup.transform.DOScale(new Vector3(destroyedInitialScale.x * 0.9f, destroyedInitialScale.y, destroyedInitialScale.z * 1.15f), 0.15f).SetDelay(0.15f);
			destroyedBuildingGroup.transform.DOScale(new Vector3(destroyedInitialScale.x * 1.1f, destroyedInitialScale.y, destroyedInitialScale.z * 0.9f), 0.15f).SetDelay(0.3f);
			destroyedBuildingGroup.transform.DOScale(new Vector3(destroyedInitialScale.x, destroyedInitialScale.y, destroyedInitialScale.z), 0.15f).SetDelay(0.45f);
		}
		// Any hit wipes repair progress; if this building is the one its side is repairing,
		// RepairingBuilding(0) pushes the emptied value to the meter and, online, to the network.
		repairProgress = 0f;
		if (playerSide == 1 && controller.redBuildingToRepair == id)
		{
			RepairingBuilding(0f);
		}
		if (playerSide == -1 && controller.blueBuildingToRepair == id)
		{
			RepairingBuilding(0f);
		}
	}

	/// <summary>
	/// Records the remote destruction time and destroys the building locally unless a newer restore
	/// is known or it is already destroyed.
	/// </summary>
	public void OpponentBuildingDestroyed(long a)
	{
		destroyedTime = a;
		if (restoredTime < destroyedTime && !isDestroyed)
		{
			BuildingDestroyed();
		}
	}

	/// <summary>
	/// Same newer-than-restore check as OpponentBuildingDestroyed, but it reports the hit through
	/// the controller at a point 2 units above the building instead of destroying it directly.
	/// </summary>
	public void CheckIfBuildingDestroyed(long a)
	{
		destroyedTime = a;
		if (!(restoredTime < destroyedTime) || isDestroyed)
		{
			return;
		}
		if (playerSide == 1)
		{
			controller.RedBuildingHit(id, transform.position + new Vector3(0f, 2f, 0f), true);
		}
		else
		{
			controller.BlueBuildingHit(id, transform.position + new Vector3(0f, 2f, 0f), true);
		}
	}

	/// <summary>
	/// Online, this peer stamps a new destroyedTime and reports it. It then disables the colliders
	/// at once so no further hits register, and lets the squash tween's completion call
	/// SwapBuildings.
	/// </summary>
	public void BuildingDestroyed()
	{
		if (controller.onlineGame)
		{
			if ((controller.host && playerSide == 1) || (!controller.host && playerSide != 1))
			{
				destroyedTime = TNet.TNManager.serverTime / 10;
				controller.AlertThatBuildingDestroyed(id, destroyedTime);
			}
			else
			{
				destroyedTime = TNet.TNManager.serverTime / 10;
				controller.WeDestroyedBuilding(id, destroyedTime);
			}
		}
		colliders.SetActive(false);
		// The launcher is hidden only when the visuals are swapped as well.
		if (catapultGroup && doSwapBuildings)
		{
			catapultGroup.SetActive(false);
		}
		buildingGroup.transform.DOScale(new Vector3(1.25f, 0.75f, 0.75f), 0.15f).OnComplete(SwapBuildings);
	}

	/// <summary>
	/// With doSwapBuildings false the intact visuals stay on screen, but the building still counts
	/// as destroyed.
	/// </summary>
	public void SwapBuildings()
	{
		if (doSwapBuildings)
		{
			buildingGroup.SetActive(false);
			destroyedBuildingGroup.SetActive(true);
		}
		isDestroyed = true;
		colliders.SetActive(false);
	}

	public void OpponentRestoredBuilding(double a)
	{
		restoredTime = a;
		if (restoredTime >= destroyedTime)
		{
			RestoreBuilding();
		}
	}

	public void RestoreBuilding()
	{
		// Only the peer picked by this condition stamps and broadcasts the restore; the other peer
		// only applies it.
		if ((controller.host && playerSide == 1) || (!controller.host && playerSide != 1))
		{
			restoredTime = TNet.TNManager.serverTime / 10;
			controller.tnetRFCscript.AlertThatBuildingRestored(id, restoredTime);
		}
		buildingGroup.SetActive(true);
		destroyedBuildingGroup.SetActive(false);
		isDestroyed = false;
		colliders.SetActive(true);
		// Plays the hit wobble on the now-intact group and resets repairProgress to 0 for the next
		// repair.
		BuildingHit();
	}

	public void RepairingBuilding(float amount)
	{
		// Completion needs exactly 100 after clamping: 95 + 10 clamps to 100 and completes, while
		// 95 + 4 gives 99 and returns.
		repairProgress = Mathf.Clamp(repairProgress + amount, 0f, 100f);
		if (playerSide == 1)
		{
			if (controller.onlineGame && Time.time > nextMeterSendTime)
			{
				nextMeterSendTime = Time.time + 1f;
				controller.tnetRFCscript.SendRedRebuildMeterUpdate(repairProgress);
			}
			// The bar width is progress divided by 100, so 50 gives an X scale of 0.5.
			controller.redRepairStatusSlider.transform.localScale = new Vector3(repairProgress / 100f, 1f, 1f);
		}
		else
		{
			if (controller.onlineGame && Time.time > nextMeterSendTime)
			{
				nextMeterSendTime = Time.time + 1f;
				controller.tnetRFCscript.SendBlueRebuildMeterUpdate(repairProgress);
			}
			controller.blueRepairStatusSlider.transform.localScale = new Vector3(repairProgress / 100f, 1f, 1f);
		}
		if (repairProgress != 100f)
		{
			return;
		}
		if (controller.onlineGame && ((controller.host && playerSide == 1) || (!controller.host && playerSide != 1)))
		{
			restoredTime = TNet.TNManager.serverTime / 10;
		}
		if (playerSide == 1)
		{
			controller.RedBuildingRepaired(id);
			// Re-enables the side's repair collider and shows its icon at half alpha.
			controller.redRepairCollider.enabled = true;
			controller.redRepairIconMaterial.color = new Vector4(1f, 1f, 1f, 0.5f);
		}
		else
		{
			controller.BlueBuildingRepaired(id);
			controller.blueRepairCollider.enabled = true;
			controller.blueRepairIconMaterial.color = new Vector4(1f, 1f, 1f, 0.5f);
		}
		RestoreBuilding();
	}

	public void FadeToUnderwater()
	{
		StartCoroutine(StartFadeNow());
	}

	private IEnumerator StartFadeNow()
	{
		// Waits 4 seconds, then after a further 1-second delay fades both sprites over 1.5
		// seconds, so the tint is complete 6.5 seconds after FadeToUnderwater.
		yield return new WaitForSeconds(4f);
		destroyedBuildingSpriteRenderer.DOColor(new Vector4(0.43f, 0.66f, 1f, 0.55f), 1.5f).SetDelay(1f);
		buildingSpriteRenderer.DOColor(new Vector4(0.43f, 0.66f, 1f, 0.55f), 1.5f).SetDelay(1f);
	}

	private void FadeToUnderwaterUpdate(float a)
	{
		// a runs from 0 to 1: at 0 the colour is (0.92, 0.92, 1), and at 1 it is (0.43, 0.66, 1),
		// the same tint the sprites fade to.
		buildingMaterial.material.color = new Color(0.92f - a * 0.49f, 0.92f - a * 0.26f, 1f);
		destroyedBuildingMaterial.material.color = new Color(0.92f - a * 0.49f, 0.92f - a * 0.26f, 1f);
	}

	/// <summary>
	/// a is the Time.time at which the field started, and the meter always spans 2 seconds overall:
	/// a field that started 0.5 seconds ago fills from 0 to 1 over the remaining 1.5 seconds.
	/// </summary>
	public void ShowForcefieldMeter(float a)
	{
		forceFieldElapsed = Time.time - a;
		forceFieldMeterObject.SetActive(true);
		forceFieldMeterBar.transform.localScale = new Vector3(0f, 1f, 1f);
		DOTween.To(UpdateForceFieldMeter, 0f, 1f, 2f - forceFieldElapsed).OnComplete(ForceFieldCompleted);
	}

	private void UpdateForceFieldMeter(float a)
	{
		forceFieldMeterBar.transform.localScale = new Vector3(a, 1f, 1f);
	}

	/// <summary>
	/// Tells the controller that the side's force field has finished, then hides the meter.
	/// </summary>
	private void ForceFieldCompleted()
	{
		if (playerSide == 1)
		{
			Debug.Log("RED FORCE FIELD COMPLETED");
			controller.RedForceFieldMeterCompleted();
		}
		else
		{
			Debug.Log("BLUE FORCE FIELD COMPLETED");
			controller.BlueForceFieldMeterCompleted();
		}
		forceFieldMeterObject.SetActive(false);
	}

	public void HideForcefieldMeter()
	{
		forceFieldMeterObject.SetActive(false);
	}

	private void OnPress(bool a)
	{
	}
}
