/*
 * Promotes achievement slots from START to REWARD when the player's progress crosses fixed
 * thresholds, and queues an on-screen message for each promotion. Each Check method reads one kind
 * of progress from CGameInfo.Instance and tests it against ascending thresholds, each tied to one
 * eAchievement slot. The progress is the highest opened map index, a skill level, the artifact or
 * pet list size, or an artifact level. Every promotion follows the same steps: cast the enum value
 * to an index into m_Achievement, change the slot only while it still holds START, and send a
 * formatted message to CNotiManager. CAchievementItem later moves the slot to CLEAR when the
 * reward is claimed.
 */
using UnityEngine;

/// <summary>
/// Holds no state of its own. Every read and write goes to the shared CGameInfo.Instance and
/// CNotiManager.Instance.
/// </summary>
public class CAchievementManager {

    static CAchievementManager m_Instance;

    /// <summary>
    /// Creates the single instance on first access and returns that same object on every later
    /// call.
    /// </summary>
    public static CAchievementManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new CAchievementManager();
            }

            return m_Instance;
        }
    }

	/// <summary>
	/// Tests the highest opened map index against twelve ascending thresholds: 1, 10, 100, then
	/// every hundred up to 1000. The tests are separate ifs, not else-if, so one call can promote
	/// several slots. With MaxOpendMapIdx at 250, the thresholds 1, 10, 100 and 200 pass, and
	/// STAGE1_REACH to STAGE4_REACH are promoted if still at START. The thresholds from 300 up
	/// fail.
	/// </summary>
	public void CheckChapter () {

        // With MaxOpendMapIdx at 0 no test passes and the method changes nothing.
        if (CGameInfo.Instance.MaxOpendMapIdx >= 1)
        {
            // The enum member doubles as the slot index into m_Achievement and as part of the
            // label key below. The enum order therefore has to line up with the array and the ui
            // string table.
            int idx = (int)CGameInfo.eAchievement.STAGE1_REACH;
            // Only a START slot is promoted. REWARD and CLEAR slots are left alone, so calling
            // again does not send the same message twice.
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                // REWARD makes the entry claimable: CAchievementItem enables its button for this
                // state and moves it to CLEAR on click.
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                // Formats the chearAchievemant ui string with a label looked up under a key built
                // from the slot index. For idx 3 the label key is achievement3label.
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" +idx+"label"]);
                // Messages are queued, so several promotions in one call are shown one after
                // another rather than overlapping.
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        // A player at exactly 10 gets STAGE2_REACH here, as well as STAGE1_REACH from the block
        // above, if both were still at START.
        if (CGameInfo.Instance.MaxOpendMapIdx >= 10)
        {
            int idx = (int)CGameInfo.eAchievement.STAGE2_REACH;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        // From here the thresholds step by 100. An index of 199 passes this test and fails the
        // next one.
        if (CGameInfo.Instance.MaxOpendMapIdx >= 100)
        {
            int idx = (int)CGameInfo.eAchievement.STAGE3_REACH;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        // Passing 200 means the three lower tests also passed in this same call, so their messages
        // are queued ahead of this one.
        if (CGameInfo.Instance.MaxOpendMapIdx >= 200)
        {
            int idx = (int)CGameInfo.eAchievement.STAGE4_REACH;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        // The pairing of threshold and enum member is written into the code here, not read from
        // any data table.
        if (CGameInfo.Instance.MaxOpendMapIdx >= 300)
        {
            int idx = (int)CGameInfo.eAchievement.STAGE5_REACH;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        if (CGameInfo.Instance.MaxOpendMapIdx >= 400)
        {
            int idx = (int)CGameInfo.eAchievement.STAGE6_REACH;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        // An index of 550 passes this test and every test above it, but fails the 600 test that
        // follows.
        if (CGameInfo.Instance.MaxOpendMapIdx >= 500)
        {
            int idx = (int)CGameInfo.eAchievement.STAGE7_REACH;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        if (CGameInfo.Instance.MaxOpendMapIdx >= 600)
        {
            int idx = (int)CGameInfo.eAchievement.STAGE8_REACH;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        // Each block repeats the same promote-and-notify steps; only the threshold and the slot
        // differ.
        if (CGameInfo.Instance.MaxOpendMapIdx >= 700)
        {
            int idx = (int)CGameInfo.eAchievement.STAGE9_REACH;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        if (CGameInfo.Instance.MaxOpendMapIdx >= 800)
        {
            int idx = (int)CGameInfo.eAchievement.STAGE10_REACH;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        if (CGameInfo.Instance.MaxOpendMapIdx >= 900)
        {
            int idx = (int)CGameInfo.eAchievement.STAGE11_REACH;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        // The last map threshold: 1000 or more promotes STAGE12_REACH, and no higher stage slot is
        // checked.
        if (CGameInfo.Instance.MaxOpendMapIdx >= 1000)
        {
            int idx = (int)CGameInfo.eAchievement.STAGE12_REACH;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }
       
	}

    /// <summary>
    /// Checks the ATTACK level, read through the CGameInfo skill indexer, against 10, 100, 1000 and
    /// 3000. For a level of 150 the first two tests pass, so ATTACK_RAISE1 and ATTACK_RAISE2 move
    /// to REWARD if still at START. ATTACK_RAISE3 and ATTACK_RAISE4 stay unchanged.
    /// </summary>
    public void CheckAttackLevel()
    {
        if (CGameInfo.Instance[CGameInfo.eSkillType.ATTACK] >= 10)
        {
            int idx = (int)CGameInfo.eAchievement.ATTACK_RAISE1;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        // A level between 10 and 99 stops here, leaving only the first attack slot promoted.
        if (CGameInfo.Instance[CGameInfo.eSkillType.ATTACK] >= 100)
        {
            int idx = (int)CGameInfo.eAchievement.ATTACK_RAISE2;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        // A level of exactly 1000 passes, since each test uses greater-or-equal.
        if (CGameInfo.Instance[CGameInfo.eSkillType.ATTACK] >= 1000)
        {
            int idx = (int)CGameInfo.eAchievement.ATTACK_RAISE3;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        // The largest step: any level from 1000 to 2999 can promote only the first three attack
        // slots.
        if (CGameInfo.Instance[CGameInfo.eSkillType.ATTACK] >= 3000)
        {
            int idx = (int)CGameInfo.eAchievement.ATTACK_RAISE4;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }
    }

    /// <summary>
    /// Same pattern for AGILITY with closer thresholds of 10, 20, 30 and 50. A level of 35 promotes
    /// AGILITY_RAISE1 to AGILITY_RAISE3 and leaves the fourth at START.
    /// </summary>
    public void CheckAgilityLevel()
    {
        if (CGameInfo.Instance[CGameInfo.eSkillType.AGILITY] >= 10)
        {
            int idx = (int)CGameInfo.eAchievement.AGILITY_RAISE1;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        // Agility 20 adds the second slot; a level of 19 promotes only the first.
        if (CGameInfo.Instance[CGameInfo.eSkillType.AGILITY] >= 20)
        {
            int idx = (int)CGameInfo.eAchievement.AGILITY_RAISE2;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        if (CGameInfo.Instance[CGameInfo.eSkillType.AGILITY] >= 30)
        {
            int idx = (int)CGameInfo.eAchievement.AGILITY_RAISE3;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        // Agility 50 or above promotes the fourth slot. Below 10 this method changes nothing.
        if (CGameInfo.Instance[CGameInfo.eSkillType.AGILITY] >= 50)
        {
            int idx = (int)CGameInfo.eAchievement.AGILITY_RAISE4;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }
    }

    /// <summary>
    /// SPEED has a single slot, promoted once the level reaches 60. A level of 59 leaves it at
    /// START.
    /// </summary>
    public void CheckSpeedLevel()
    {
        if (CGameInfo.Instance[CGameInfo.eSkillType.SPEED] >= 60)
        {
            int idx = (int)CGameInfo.eAchievement.SPEED_RAISE;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }
    }

    /// <summary>
    /// CRITICAL uses the same thresholds as agility: 10, 20, 30 and 50. A level of 20 promotes
    /// CRITICAL_RAISE1 and CRITICAL_RAISE2.
    /// </summary>
    public void CheckCriticalLevel()
    {
        if (CGameInfo.Instance[CGameInfo.eSkillType.CRITICAL] >= 10)
        {
            int idx = (int)CGameInfo.eAchievement.CRITICAL_RAISE1;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        if (CGameInfo.Instance[CGameInfo.eSkillType.CRITICAL] >= 20)
        {
            int idx = (int)CGameInfo.eAchievement.CRITICAL_RAISE2;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        // A critical level of 30 to 49 promotes the first three slots in this call if they were
        // still at START.
        if (CGameInfo.Instance[CGameInfo.eSkillType.CRITICAL] >= 30)
        {
            int idx = (int)CGameInfo.eAchievement.CRITICAL_RAISE3;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        // At 50 or more all four critical slots are eligible; ones already at REWARD or CLEAR are
        // skipped without a message.
        if (CGameInfo.Instance[CGameInfo.eSkillType.CRITICAL] >= 50)
        {
            int idx = (int)CGameInfo.eAchievement.CRITICAL_RAISE4;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }
    }

    /// <summary>
    /// DEFENCE uses the attack thresholds: 10, 100, 1000 and 3000. A level of 1000 promotes
    /// DEFENCE_RAISE1 to DEFENCE_RAISE3 and leaves the fourth at START.
    /// </summary>
    public void CheckDefenceLevel()
    {
        if (CGameInfo.Instance[CGameInfo.eSkillType.DEFENCE] >= 10)
        {
            int idx = (int)CGameInfo.eAchievement.DEFENCE_RAISE1;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        // A defence level of 100 adds the second slot to the first.
        if (CGameInfo.Instance[CGameInfo.eSkillType.DEFENCE] >= 100)
        {
            int idx = (int)CGameInfo.eAchievement.DEFENCE_RAISE2;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        if (CGameInfo.Instance[CGameInfo.eSkillType.DEFENCE] >= 1000)
        {
            int idx = (int)CGameInfo.eAchievement.DEFENCE_RAISE3;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        // Only a level of 3000 or more reaches DEFENCE_RAISE4.
        if (CGameInfo.Instance[CGameInfo.eSkillType.DEFENCE] >= 3000)
        {
            int idx = (int)CGameInfo.eAchievement.DEFENCE_RAISE4;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }
    }

    /// <summary>
    /// Uses two sources. The first two slots depend on how many entries m_ArtiList holds. The third
    /// depends on the ARTIFACT value read through the eLevels indexer.
    /// </summary>
    public void CheckArtiFact()
    {
        // One entry in the list is enough for ARTIFACT1.
        if (CGameInfo.Instance.m_ArtiList.Count > 0)
        {
            int idx = (int)CGameInfo.eAchievement.ARTIFACT1;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        // ARTIFACT2 needs twenty entries; a list of 19 promotes only ARTIFACT1.
        if (CGameInfo.Instance.m_ArtiList.Count >= 20)
        {
            int idx = (int)CGameInfo.eAchievement.ARTIFACT2;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        // This test does not depend on the list. ARTIFACT3 needs an ARTIFACT level of at least 1,
        // so it can be promoted even when both list tests fail.
        if (CGameInfo.Instance[CGameInfo.eLevels.ARTIFACT] >= 1)
        {
            int idx = (int)CGameInfo.eAchievement.ARTIFACT3;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }        
    }

    /// <summary>
    /// One slot, promoted as soon as m_PetList holds at least one entry.
    /// </summary>
    public void CheckPet()
    {
        if (CGameInfo.Instance.m_PetList.Count > 0)
        {
            int idx = (int)CGameInfo.eAchievement.PET1;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                // Same message step as every other slot; only the label key changes with idx.
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }
    }

    /// <summary>
    /// Checks the BLOCK skill level against 1, 10, 30 and 50. A level of 1 already promotes BLOCK1,
    /// and a level of 30 promotes BLOCK1 to BLOCK3.
    /// </summary>
    public void CheckBlock()
    {
        if (CGameInfo.Instance[CGameInfo.eSkillType.BLOCK] >= 1)
        {
            int idx = (int)CGameInfo.eAchievement.BLOCK1;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        if (CGameInfo.Instance[CGameInfo.eSkillType.BLOCK] >= 10)
        {
            int idx = (int)CGameInfo.eAchievement.BLOCK2;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        // A block level from 30 to 49 adds BLOCK3 but not BLOCK4.
        if (CGameInfo.Instance[CGameInfo.eSkillType.BLOCK] >= 30)
        {
            int idx = (int)CGameInfo.eAchievement.BLOCK3;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }

        // Block 50 or above makes every block slot eligible in a single call.
        if (CGameInfo.Instance[CGameInfo.eSkillType.BLOCK] >= 50)
        {
            int idx = (int)CGameInfo.eAchievement.BLOCK4;
            if (CGameInfo.Instance.m_Achievement[idx] == (int)CGameInfo.eAchievement.START)
            {
                CGameInfo.Instance.m_Achievement[idx] = (int)CGameInfo.eAchievement.REWARD;
                string messg = string.Format(CResourceManager.Instance["uistring"]["chearAchievemant"], CResourceManager.Instance["uistring"]["achievement" + idx + "label"]);
                CNotiManager.Instance.AddNoti(messg);
            }
        }
    }

    /// <summary>
    /// Runs every check once in a fixed order, so messages for newly met goals are queued with
    /// chapter first and block last. Each check touches only START slots, so calling this again
    /// promotes only goals met since the last call and queues no repeats.
    /// </summary>
    public void Init()
    {
        CheckChapter();
        CheckAttackLevel();
        CheckAgilityLevel();
        CheckSpeedLevel();
        CheckCriticalLevel();
        CheckDefenceLevel();
        CheckArtiFact();
        CheckPet();
        CheckBlock();
        
        
    }
}
