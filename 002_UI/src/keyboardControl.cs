/*
 * Keyboard control of the launcher. Holding Space shows the aim arrow and releasing it fires,
 * unless the launcher is reloading or the game is inactive. Right and Left change power between 0
 * and 1. Up and Down turn the launcher through 180 degrees. V and R trigger blue builder actions
 * on the gameController.
 */
using UnityEngine;

public class keyboardControl : MonoBehaviour {
	
	private float selectedPower;
	
	public gameController gc;
	
	public launcherControl launcherScript;
	
	/// <summary>
	/// Starts at 90, the middle of the 0 to 180 range.
	/// </summary>
	float launcherAngle = 90f;
	
	void Awake () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Nothing runs until the launcher and arrow references exist.
		if(launcherScript.launcher == null || launcherScript.arrow == null)
		{
			return;
		}
		
		if(Input.GetKeyDown(KeyCode.Space))
		{
			launcherScript.launcher.transform.localEulerAngles = new Vector3(0, launcherAngle + 180f, 0);
			UpdateArrow();
        }
		
		if(Input.GetKeyUp(KeyCode.Space))
        {
			launcherScript.arrowGroup.SetActive(false);
            // A release that cannot fire resets power to zero instead of launching.
            if (launcherScript.reloading || !gc.gameActive)
            {
                selectedPower = 0f;
                launcherScript.UpdatePowerSetting(selectedPower);
                return;
            }
            // Power is scaled to 0 to 100 and the launcher's current yaw is passed as the
            // direction.
            launcherScript.LaunchCannonBall(-1L, this.selectedPower * 100f, launcherScript.launcher.transform.localEulerAngles.y, Vector3.zero, 0L);
        }
		
		// Holding both arrows of a pair skips that pair entirely, so they do not cancel each other
		// within a frame.
		if(!Input.GetKey(KeyCode.RightArrow) || !Input.GetKey(KeyCode.LeftArrow)) 
		{
			if (Input.GetKey(KeyCode.RightArrow))
			{
				// At 1.25 per second, power goes from 0 to full in 0.8 s.
				selectedPower = Mathf.Clamp(selectedPower + (1.25f * Time.deltaTime), 0f, 1f);
				launcherScript.UpdatePowerSetting(selectedPower);
				UpdateArrow();
			}
			if (Input.GetKey(KeyCode.LeftArrow))
			{
				selectedPower = Mathf.Clamp(selectedPower - (1.25f * Time.deltaTime), 0f, 1f);
				launcherScript.UpdatePowerSetting(selectedPower);
				UpdateArrow();
			}
		}
		if(!Input.GetKey(KeyCode.UpArrow) || !Input.GetKey(KeyCode.DownArrow))
		{
			if (Input.GetKey(KeyCode.UpArrow))
			{
				// Turns at 90 degrees per second; the 180 offset keeps the yaw between 180 and
				// 360.
				launcherAngle = Mathf.Clamp(launcherAngle - (90f * Time.deltaTime), 0f, 180f);
				
				launcherScript.launcher.transform.localEulerAngles = new Vector3(0, 180f + launcherAngle, 0);
			}
			if (Input.GetKey(KeyCode.DownArrow))
			{
				launcherAngle = Mathf.Clamp(launcherAngle + (90f * Time.deltaTime), 0f, 180f);
				
				launcherScript.launcher.transform.localEulerAngles = new Vector3(0, 180f + launcherAngle, 0);
			}
		}
		
		if(Input.GetKeyDown(KeyCode.V))
		{
			gc.UpdateBlueBuilders();
		}

		if(Input.GetKeyDown(KeyCode.R))
		{
			// A boost is only requested while blueRepairCollider is disabled.
			if(!gc.blueRepairCollider.enabled)
			{
				gc.BoostBlueRebuild();
			}
		}
	}
	
	void UpdateArrow()
	{
		launcherScript.arrowGroup.SetActive(true);
		// The arrow extends from z 4 at zero power to 16.6 at full power.
		launcherScript.arrow.transform.localPosition = new Vector3(0f, 0f, 4f + (12.6f * selectedPower));
		// Red shows that releasing now will not fire, and green shows that it will.
		if(launcherScript.reloading || !gc.gameActive)
		{
			launcherScript.arrowTextureRight.material.color = new Vector4(1f, 0f, 0f, 1f);
		}
		else
		{
			launcherScript.arrowTextureRight.material.color = new Vector4(0f, 1f, 0f, 1f);
		}
	}
}
