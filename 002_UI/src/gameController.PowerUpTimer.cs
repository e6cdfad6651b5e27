/*
 * Schedules and reveals the next power-up, and separately rolls a target count of red builders.
 * NextPowerUpTimer picks a delay, a type (0 to 2) and a side (0 left, 1 right). In online games
 * the host picks these and sends them through tnetRFCscript, while other peers get them as
 * arguments. Once the wait ends it shows the chosen pickup only if gameActive is still true.
 * RandomCheckUpdateTimerRed maps a 0 to 99 roll onto thresholds for the current island, and only
 * the host then steps the red builder count toward that target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public partial class gameController : MonoBehaviour
{
	public IEnumerator NextPowerUpTimer(long newPowerUpTime = 0, int newPowerUpType = -1, int newPowerUpSide = -1)
	{
		// Milliseconds on the TNet server clock, so every peer waits for the same shared moment
		// instead of its own local time.
		long spawnPowerUpTimer;
		float spawnPowerUpTimeLocal;
		
		if(onlineGame)
		{
			if(host)
			{
				// Integer Random.Range excludes its maximum, so the delay is 5000 to 15999 ms, the
				// type is 0 to 2 and the side is 0 or 1.
				spawnPowerUpTimer = TNet.TNManager.serverTime + UnityEngine.Random.Range(5000, 16000);
				nextPowerUpType = Random.Range(0, 3);
				nextPowerUpSide = Random.Range(0, 2);
				
				tnetRFCscript.SendNextPowerUpInfo(spawnPowerUpTimer, nextPowerUpType, nextPowerUpSide);
			}
			else
			{
				// Non-host peers take the host's values as passed in; with the -1 defaults they
				// would match no side branch or type case below.
				spawnPowerUpTimer = newPowerUpTime;
				nextPowerUpType = newPowerUpType;
				nextPowerUpSide = newPowerUpSide;
			}
			
			while(spawnPowerUpTimer > TNet.TNManager.serverTime)
			{
				yield return null;
			}
		}
		else
		{
			nextPowerUpType = Random.Range(0, 3);
			nextPowerUpSide = Random.Range(0, 2);
			// Offline uses Unity's local clock with a whole-second delay of 5 to 15.
			spawnPowerUpTimeLocal = Time.time + UnityEngine.Random.Range(5, 16);
			
			while(spawnPowerUpTimeLocal > Time.time)
			{
				yield return null;
			}
		}
		
		// If the game ended during the wait, nothing is shown and powerupActive stays as it was.
		if(gameActive)
		{
			if(nextPowerUpSide == 0)
			{
				powerUpGroupLeft.SetActive(true);
				// Squash and stretch pop: the group starts flat, stretches tall over 0.3 s, then
				// settles to a uniform 0.75 with an overshoot after a 0.3 s delay.
				powerUpGroupLeft.transform.localScale = new Vector3(1.25F, 0.1F, 0.75F);
				powerUpGroupLeft.transform.DOScale(new Vector3(0.6F, 1.5F, 0.75F), 0.3F);
				powerUpGroupLeft.transform.DOScale(new Vector3(0.75F, 0.75F, 0.75F), 0.3F).SetDelay(0.3F).SetEase(Ease.OutBack);
				// Every icon variant on this side is hidden first, so only the one chosen below
				// stays visible.
				powerUpFogLeft.SetActive(false);
				powerUpSleepLeft.SetActive(false);
				powerUpSpeedLeft.SetActive(false);
				powerUpFogAltLeft.SetActive(false);
				powerUpSleepAltLeft.SetActive(false);
				powerUpSpeedAltLeft.SetActive(false);
				// Resetting the particle system to time zero lets the poof replay from the start
				// even if it was already playing.
				powerUpPoofLeft.Simulate(0f, true, true);
				powerUpPoofLeft.Play();
			}
			else
			{
				powerUpGroupRight.SetActive(true);
				powerUpGroupRight.transform.localScale = new Vector3(1.25F, 0.1F, 0.75F);
				powerUpGroupRight.transform.DOScale(new Vector3(0.6F, 1.5F, 0.75F), 0.3F);
				powerUpGroupRight.transform.DOScale(new Vector3(0.75F, 0.75F, 0.75F), 0.3F).SetDelay(0.3F).SetEase(Ease.OutBack);
				powerUpFogRight.SetActive(false);
				powerUpSleepRight.SetActive(false);
				powerUpSpeedRight.SetActive(false);
				powerUpFogAltRight.SetActive(false);
				powerUpSleepAltRight.SetActive(false);
				powerUpSpeedAltRight.SetActive(false);
				powerUpPoofRight.Simulate(0f, true, true);
				powerUpPoofRight.Play();
			}
			
			switch(nextPowerUpType)
			{
				case 0:
				// The host sees the plain icon and other peers see the Alt icon; the same pattern
				// repeats for each type.
				if(nextPowerUpSide == 0)
				{
					if(host)
					{
						powerUpFogLeft.SetActive(true);
					}
					else
					{
						powerUpFogAltLeft.SetActive(true);
					}
				}
				else
				{
					if(host)
					{
						powerUpFogRight.SetActive(true);
					}
					else
					{
						powerUpFogAltRight.SetActive(true);
					}
				}
				break;
				
				case 1:
				if(nextPowerUpSide == 0)
				{
					if(host)
					{
						powerUpSleepLeft.SetActive(true);
					}
					else
					{
						powerUpSleepAltLeft.SetActive(true);
					}
				}
				else
				{
					if(host)
					{
						powerUpSleepRight.SetActive(true);
					}
					else
					{
						powerUpSleepAltRight.SetActive(true);
					}
				}
				break;
				
				case 2:
				if(nextPowerUpSide == 0)
				{
					if(host)
					{
						powerUpSpeedLeft.SetActive(true);
					}
					else
					{
						powerUpSpeedAltLeft.SetActive(true);
					}
				}
				else
				{
					if(host)
					{
						powerUpSpeedRight.SetActive(true);
					}
					else
					{
						powerUpSpeedAltRight.SetActive(true);
					}
				}
				break;
			}
			
			// Set only after the icon is visible.
			powerupActive = true;
		}
		
		yield return null;
	}
	
	private IEnumerator RandomCheckUpdateTimerRed()
	{
		int buildersRed;
		// Integer roll from 0 to 99, checked against cumulative thresholds; islands other than 1,
		// 3, 5, 7 and 9 keep villagerData1C.
		int randomCheck = Random.Range(0, 100);
		Vector4 villagerData = villagerData1C;
		if(currentIsland == 1)
		{
			villagerData = villagerData1C;
		}
		else if(currentIsland == 3)
		{
			villagerData = villagerData2C;
		}
		else if(currentIsland == 5)
		{
			villagerData = villagerData3C;
		}
		else if(currentIsland == 7)
		{
			villagerData = villagerData4C;
		}
		else if(currentIsland == 9)
		{
			villagerData = villagerData5C;
		}
		
		// With thresholds (20, 50, 80, 95), a roll of 63 fails x and y but passes z, giving 2
		// builders, and any roll above 95 gives 4.
		if(randomCheck <= villagerData.x)
		{
			buildersRed = 0;
		}
		else if(randomCheck <= villagerData.y)
		{
			buildersRed = 1;
		}
		else if(randomCheck <= villagerData.z)
		{
			buildersRed = 2;
		}
		else if(randomCheck <= villagerData.w)
		{
			buildersRed = 3;
		}
		else
		{
			buildersRed = 4;
		}
		
		if(host)
		{
			// Calls UpdateRedBuilders at random 0.3 to 1.0 s intervals until totalRedBuilders
			// equals the rolled target.
			while(totalRedBuilders != buildersRed)
			{
				UpdateRedBuilders();
				yield return new WaitForSeconds(UnityEngine.Random.Range(0.3F, 1.0F));
			}
		}
	}
}
