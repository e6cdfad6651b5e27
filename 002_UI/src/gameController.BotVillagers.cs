/*
 * Chooses which villager button the computer opponent presses after a building is destroyed.
 * UpdateVillagerSelectionForAI reads both sides' building counts, using the host flag to decide
 * which colour is the AI, and picks a Vector4 of four percentage thresholds from a table keyed by
 * botSkillTier, the opponent's count and sometimes the AI's own count. It passes that vector to
 * the ProcessVillagerSelectionForAI coroutine. The coroutine rolls against each threshold in turn
 * to get a villager index from 0 to 3 and sends ButtonClicked to the matching button. For index 3
 * it may also set the guest, sprite and button colours itself and, on the host, send the
 * UpdateGuestTextures RFC.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using TNet;

public partial class gameController : MonoBehaviour
{
    //Determines which villager to switch control to when a building is destroyed for the AI
    private void UpdateVillagerSelectionForAI()
    {
        int theirBuildingsLeft = 0;
        int aiBuildingsLeft = 0;

        // On the host the AI's count is redBuildingsActive and the opponent's is
        // blueBuildingsActive; otherwise the two are swapped. The table below is read mainly by
        // the opponent's remaining buildings.
        if (host)
        {
            theirBuildingsLeft = blueBuildingsActive;
            aiBuildingsLeft = redBuildingsActive;
        }
        else
        {
            theirBuildingsLeft = redBuildingsActive;
            aiBuildingsLeft = blueBuildingsActive;
        }

        // botSkillTier is the difficulty from 0 (super easy) to 3 (hard). Any other value starts no
        // coroutine, so no villager is chosen.
        if (botSkillTier == 3) //hard
        {
            // Only opponent counts 1 to 10 are handled; any other value, such as 0, starts no
            // coroutine. Each vector holds independent chances tried in order, not a cumulative
            // distribution.
            if (theirBuildingsLeft == 10)
            {
                StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(100f, 0f, 0f, 0f)));
            }
            else if (theirBuildingsLeft == 9)
            {
                // Example: (96, 99, 0, 0) gives index 0 at 96%, index 1 at 4% × 99% = 3.96%, and
                // index 0 again for the last 0.04%, because missing every slot falls back to 0.
                StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(96f, 99f, 0f, 0f)));
            }
            else if (theirBuildingsLeft == 8)
            {
                StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(94f, 99f, 0f, 0f)));
            }
            else if (theirBuildingsLeft == 7)
            {
                StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(92f, 99f, 0f, 0f)));
            }
            else if (theirBuildingsLeft == 6)
            {
                // For opponent counts 6 to 4, a smaller AI count reuses the vector of the
                // next-higher opponent count, so the move toward higher indices is delayed.
                if (aiBuildingsLeft < 5)
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(92f, 99f, 0f, 0f)));
                }
                else
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(80f, 90f, 99f, 0f)));
                }
            }
            else if (theirBuildingsLeft == 5)
            {
                if (aiBuildingsLeft < 4)
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(80f, 90f, 99f, 0f)));
                }
                else
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(70f, 85f, 99f, 0f)));
                }
            }
            else if (theirBuildingsLeft == 4)
            {
                if (aiBuildingsLeft < 3)
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(70f, 85f, 99f, 0f)));
                }
                else
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(50f, 75f, 95f, 99f)));
                }
            }
            else if (theirBuildingsLeft == 3)
            {
                if (aiBuildingsLeft < 2)
                {
                    // A 100 in the first slot gives index 0 on every roll: even if
                    // Random.Range(0f, 100f) returns exactly 100, the loop leaves ai_guestID at
                    // its default of 0.
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(100f, 0f, 0f, 0f)));
                }
                else
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(40f, 70f, 90f, 99f)));
                }
            }
            else if (theirBuildingsLeft == 2)
            {
                if (aiBuildingsLeft < 2)
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(100f, 0f, 0f, 0f)));
                }
                else
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(25f, 50f, 90f, 99f)));
                }
            }
            else if (theirBuildingsLeft == 1)
            {
                if (aiBuildingsLeft < 2)
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(100f, 0f, 0f, 0f)));
                }
                else if (aiBuildingsLeft < 3)
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(60f, 70f, 80f, 95f)));
                }
                else
                {
                    // Example: (0, 5, 25, 50) skips the first slot. It gives index 1 at 5%, index
                    // 2 at 95% × 25% = 23.75%, index 3 at 95% × 75% × 50% = 35.625%, and the
                    // fallback index 0 at the same 35.625%.
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(0f, 5f, 25f, 50f)));
                }
            }
        }
        else if (botSkillTier == 2) //normal
        {
            // Normal has the same layout as hard, but for opponent counts 6 down to 3, a smaller
            // AI count reuses the row of the next-higher opponent count.
            if (theirBuildingsLeft == 10)
            {
                StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(90f, 99f, 0f, 0f)));
            }
            else if (theirBuildingsLeft == 9)
            {
                StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(85f, 95f, 99f, 0f)));
            }
            else if (theirBuildingsLeft == 8)
            {
                StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(80f, 90f, 99f, 0f)));
            }
            else if (theirBuildingsLeft == 7)
            {
                StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(75f, 80f, 99f, 0f)));
            }
            else if (theirBuildingsLeft == 6)
            {
                if (aiBuildingsLeft < 5)
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(75f, 80f, 99f, 0f)));
                }
                else
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(70f, 80f, 99f, 0f)));
                }
            }
            else if (theirBuildingsLeft == 5)
            {
                if (aiBuildingsLeft < 4)
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(70f, 80f, 99f, 0f)));
                }
                else
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(55f, 80f, 99f, 0f)));
                }
            }
            else if (theirBuildingsLeft == 4)
            {
                if (aiBuildingsLeft < 3)
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(55f, 80f, 99f, 0f)));
                }
                else
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(35f, 60f, 85f, 99f)));
                }
            }
            else if (theirBuildingsLeft == 3)
            {
                if (aiBuildingsLeft < 2)
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(35f, 60f, 85f, 99f)));
                }
                else
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(30f, 50f, 85f, 99f)));
                }
            }
            else if (theirBuildingsLeft == 2)
            {
                if (aiBuildingsLeft < 2)
                {
                    // With the AI at one building or none, this reuses the vector used when the
                    // opponent has all ten, (90, 99, 0, 0).
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(90f, 99f, 0f, 0f)));
                }
                else
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(15f, 40f, 70f, 99f)));
                }
            }
            else if (theirBuildingsLeft == 1)
            {
                // Unlike hard, a single opponent building splits only once here, at fewer than
                // three AI buildings.
                if (aiBuildingsLeft < 3)
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(40f, 60f, 90f, 99f)));
                }
                else
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(5f, 10f, 20f, 40f)));
                }
            }
        }
        else if (botSkillTier == 1) //easy
        {
            // Easy has no AI-count split at six opponent buildings. From 5 down to 3, a smaller AI
            // count reuses the next-higher row.
            if (theirBuildingsLeft == 10)
            {
                StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(75f, 90f, 99f, 0f)));
            }
            else if (theirBuildingsLeft == 9)
            {
                StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(70f, 85f, 99f, 0f)));
            }
            else if (theirBuildingsLeft == 8)
            {
                StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(60f, 80f, 99f, 0f)));
            }
            else if (theirBuildingsLeft == 7)
            {
                StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(55f, 70f, 95f, 99f)));
            }
            else if (theirBuildingsLeft == 6)
            {
                StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(50f, 70f, 90f, 99f)));
            }
            else if (theirBuildingsLeft == 5)
            {
                if (aiBuildingsLeft < 4)
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(50f, 70f, 90f, 99f)));
                }
                else
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(35f, 70f, 90f, 99f)));
                }
            }
            else if (theirBuildingsLeft == 4)
            {
                if (aiBuildingsLeft < 3)
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(35f, 70f, 90f, 99f)));
                }
                else
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(20f, 45f, 80f, 99f)));
                }
            }
            else if (theirBuildingsLeft == 3)
            {
                if (aiBuildingsLeft < 2)
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(20f, 45f, 80f, 99f)));
                }
                else
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(20f, 30f, 70f, 99f)));
                }
            }
            else if (theirBuildingsLeft == 2)
            {
                if (aiBuildingsLeft < 3)
                {
                    // The last two entries are both 99, so after slots 0 to 2 miss, index 3 is
                    // still chosen 99% of the time.
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(75f, 90f, 99f, 99f)));
                }
                else
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(10f, 25f, 50f, 90f)));
                }
            }
            else if (theirBuildingsLeft == 1)
            {
                if (aiBuildingsLeft < 2)
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(30f, 55f, 90f, 99f)));
                }
                else
                {
                    // Example: (10, 20, 30, 35) leaves 0.9 × 0.8 × 0.7 × 0.65 ≈ 32.8% for the
                    // fallback, so index 0 comes up about 42.8% of the time in total.
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(10f, 20f, 30f, 35f)));
                }
            }
        }
        else if (botSkillTier == 0) //super easy
        {
            // Super easy checks the AI count only at 3, 2 and 1 opponent buildings; at higher
            // counts the vector depends on the opponent alone.
            if (theirBuildingsLeft == 10)
            {
                StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(60f, 85f, 99f, 0f)));
            }
            else if (theirBuildingsLeft == 9)
            {
                StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(55f, 80f, 99f, 0f)));
            }
            else if (theirBuildingsLeft == 8)
            {
                StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(50f, 70f, 99f, 0f)));
            }
            else if (theirBuildingsLeft == 7)
            {
                StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(40f, 60f, 90f, 99f)));
            }
            else if (theirBuildingsLeft == 6)
            {
                StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(30f, 50f, 85f, 99f)));
            }
            else if (theirBuildingsLeft == 5)
            {
                StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(20f, 40f, 80f, 99f)));
            }
            else if (theirBuildingsLeft == 4)
            {
                StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(10f, 30f, 70f, 99f)));
            }
            else if (theirBuildingsLeft == 3)
            {
                if (aiBuildingsLeft < 2)
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(50f, 70f, 85f, 99f)));
                } else {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(10f, 20f, 60f, 99f)));
                }
            }
            else if (theirBuildingsLeft == 2)
            {
                if (aiBuildingsLeft < 3)
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(65f, 80f, 90f, 99f)));
                }
                else
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(5f, 15f, 30f, 90f)));
                }
            }
            else if (theirBuildingsLeft == 1)
            {
                if (aiBuildingsLeft < 2)
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(25f, 50f, 90f, 99f)));
                }
                else
                {
                    StartCoroutine(ProcessVillagerSelectionForAI(new Vector4(20f, 40f, 60f, 85f)));
                }
            }
        }
    }

    /// <summary>
    /// Turns four percentages into a villager index and acts on it. Slot i gets its own roll and
    /// wins if the roll is below its value; zero slots are skipped; the first win ends the search,
    /// and with no win the index stays 0. The only yield is in the index-2 branch, so every other
    /// path finishes in the frame it starts.
    /// </summary>
    IEnumerator ProcessVillagerSelectionForAI(Vector4 villagerData)
    {
        int hammerLottery;
        int ai_guestID = 0;
        for (int i = 0; i < 4; i++)
        {
            // A slot value of 99 fails only on rolls of 99 or above, so a 99 in the last non-zero
            // slot makes the fallback to index 0 rare.
            if (Random.Range(0f, 100f) < villagerData[i] && villagerData[i] != 0)
            {
                ai_guestID = i;
                break;
            }
        }
        if (ai_guestID == 0)
        {
            // The index is the message argument. DontRequireReceiver means no error is raised if
            // the button has no ButtonClicked handler.
            fireButton.SendMessage("ButtonClicked", ai_guestID, SendMessageOptions.DontRequireReceiver);
        }
        else if (ai_guestID == 1)
        {
            calvinButton.SendMessage("ButtonClicked", ai_guestID, SendMessageOptions.DontRequireReceiver);
        }
        else if (ai_guestID == 2)
        {
            // After the press, the coroutine waits a random 2 to 3 seconds and then ends.
            nessieButton.SendMessage("ButtonClicked", ai_guestID, SendMessageOptions.DontRequireReceiver);
            if (botSkillTier < 2)
                yield return new WaitForSeconds(Random.Range(2f, 3f));
            else
                yield return new WaitForSeconds(Random.Range(2f, 3f));
        }
        else if (ai_guestID == 3)
        {
            // Random.Range with ints excludes the upper bound, so hammerLottery is 1 to 6. The
            // button is pressed with chance 5/6, and on a 1 nothing at all is selected this time.
            hammerLottery = Random.Range(1, 7);
            if (hammerLottery > 1)
            {
                sonnyButton.SendMessage("ButtonClicked", ai_guestID, SendMessageOptions.DontRequireReceiver);
                // Half the time the selection is also applied directly: guest is set, the Sonny
                // sprite shown, all four buttons recoloured and the generic button sound played.
                if (Random.Range(0f, 100f) < 50f) // this number adjusts quickness of selection on Sonny build dismantle
                {
                    guest = ai_guestID;
                    guestSprite.spriteName = "VillagerSonny";
                    fireButton.UpdateColor(true, false);
                    sonnyButton.UpdateColor(true, false);
                    nessieButton.UpdateColor(true, false);
                    calvinButton.UpdateColor(true, false);
                    // The clip is loaded from Resources by path on each pass through this branch
                    // and played once on the hexagon audio source.
                    hexagon.PlayOneShot((AudioClip)Resources.Load("Sounds/ButtonGeneric"));
                    if (host)
                    {
                        // Only the host sends the UpdateGuestTextures RFC, passing the chosen
                        // index through TNManager on the object tnet.tnetRFCsObjectID.
                        TNet.TNManager.RFC(tnet.tnetRFCsObjectID, "UpdateGuestTextures", new object[]
                        {
                            ai_guestID
                        });
                    }
                }
            }
        }
    }

    private static void ConditionalLog(bool condition, string message)
    {
        
    }

    private static void ConditionalLogWarning(bool condition, string message)
    {
        
    }

    private static void ConditionalLogError(bool condition, string message)
    {
        
    }
}
