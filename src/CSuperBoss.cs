/*
 * Super boss whose HP is mirrored into a shared CBossJourneyInfo and the global boss HP bar.
 * SetData must run before any hit, since SetDamage writes through m_Info. On death the base class
 * drops 20 coins and removes the enemy. Then, only while CWebCallManager is connected, the kill is
 * stamped with server time, a return notification is scheduled and rewards are read from the
 * "boss" table row for m_Info.m_Idx. Offline, the boss stays alive at 1 HP in the info and nothing
 * is saved.
 */
using System;
using UnityEngine;

public class CSuperBoss : CEnemyBase 
{
    CBossJourneyInfo m_Info;

    // Use this for initialization
    void Start()
    {
        m_ObjType = eObjType.ENEMY;
        transform.position = new Vector2(transform.position.x, CGameManager.AnchorPosY);
        m_EnemyType = eMonsterType.SUPERBOSS;
        m_Anim.Stop();

        m_CalList.Add(new CBonuding(this));
        m_DamageEffect = new CObjDamageEffect(this);
    }

    /// <summary>
    /// HP may start below MaxHP, so a partly beaten boss resumes where it was left.
    /// </summary>
    public void SetData(long curhp, long maxhp, CBossJourneyInfo info) {
        m_Info = info;

        MaxHP = maxhp;
        HP = curhp;
        CBossHpbar.Instance.SetHp(HP, MaxHP);
    }

    /// <summary>
    /// Replaces the base HP update: the hit also comes off the shared info, which has 0 as its
    /// floor, while the bar shows the unclamped HP.
    /// </summary>
    public override void SetDamage(long damage) {
        HP -= damage;
        m_Info.m_CurHp -= damage;
        CBossHpbar.Instance.SetHp(HP, MaxHP);
        if (m_Info.m_CurHp < 0)
        {
            m_Info.m_CurHp = 0;
        }
    }

    public override void Die(float speed) {
        base.Die(speed);

        m_Info.m_CurHp = 0;
        // Dropped gear uses one past the highest opened map index as its level; pets take only a
        // grade.
        int place = CGameInfo.Instance.MaxOpendMapIdx + 1;
        // Indexed by grade number: index 1 is 10000, so any roll from 0 to 9999 passes, and
        // indexes 2 to 4 hold the rare, epic and unique chances. Index 0 is never read.
        int[] percentGrade = {0, 10000, CConstValues.RareChance, CConstValues.EpicChance, CConstValues.UniqueChance};
        
        if (CWebCallManager.Instance.bIsConnected)
        {
            // GetTickCount is non-zero here, because this branch runs only while connected.
            m_Info.m_Time = CWebCallManager.Instance.GetTickCount();
            
            var data = CResourceManager.Instance["boss"];
            // The table value is in hours, turned into the seconds AddNoti takes and then cut by 3%
            // per boss level, e.g. 4 gives 14,400 and level 5 leaves 12,240.
            var time = data.ToInt(m_Info.m_Idx.ToString(), "cooltime") * 60 * 60;
            time -= (time * (m_Info.m_Level * 3) / 100);

            // The notification id is the boss index plus 10000.
            CNotiManager.AddNoti(m_Info.m_Idx + 10000, CResourceManager.Instance["uistring"]["titlenamelabel"], CResourceManager.Instance["uistring"]["playboss"], CResourceManager.Instance["uistring"]["calllabel"], time);

            var specailcheck = data.ToInt(m_Info.m_Idx.ToString(), "special");
            var specialcount = data.ToInt(m_Info.m_Idx.ToString(), "specialcount");
            var rewardtype = data.ToInt(m_Info.m_Idx.ToString(), "rewardtype");
            var rewardgrade = data.ToInt(m_Info.m_Idx.ToString(), "rewardgrade");

            // The table grade is capped at 2, so after the shift below the lowest floor is at most
            // 3.
            if (rewardgrade > 2)
            {
                rewardgrade = 2;
            }
            
            // specialcount is granted as gems, runes or enhance stones for special 0, 1 or 2; any
            // other value grants none of these.
            if (specailcheck == 0)
            {
                CGameInfo.Instance[CGameInfo.eGoodsType.GEM] += specialcount;
                var noti = string.Format( CResourceManager.Instance["uistring"]["gemreward"], specialcount);
                CNotiManager.Instance.AddNoti(noti);
            }
            else if (specailcheck == 1)
            {
                CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] += specialcount;
                var noti = string.Format(CResourceManager.Instance["uistring"]["runereward"], specialcount);
                CNotiManager.Instance.AddNoti(noti);
            }
            else if (specailcheck == 2)
            {
                CGameInfo.Instance[CGameInfo.eGoodsType.ENHANCESTONE] += specialcount;
                var noti = string.Format(CResourceManager.Instance["uistring"]["stonereward"], specialcount);
                CNotiManager.Instance.AddNoti(noti);
            }

            // rewardtype 3 gives a pet, 5 to 8 give weapon, head, armor and shield, and 9 gives a
            // ring; other values give no extra item.
            if (rewardtype == 3)
            {
                // -1 is treated as 0, then the grade is raised by one to give a floor. The loop
                // walks from 4 down to the floor and keeps the highest grade whose chance covers
                // the roll; if none does, the floor stays. Table grade 0 gives floor 1, whose
                // chance of 10000 always matches, so the worst result is 1.
                // Random.Range(rewardgrade, 5) then picks uniformly from that grade to 4.
                if (rewardgrade == -1)
                {
                    rewardgrade = 0;
                }
                rewardgrade += 1;
                int per = UnityEngine.Random.Range(0, 10000);
                for (int i = 4; i >= rewardgrade; --i)
                {
                    if (per <= percentGrade[i])
                    {
                        rewardgrade = i;
                        break;
                    }
                }
                var reward = CItemFactory.CreatePet((CGameInfo.eGrade)UnityEngine.Random.Range(rewardgrade, 5));
                CPopupManager.Instance.ShowDebug( string.Format( CResourceManager.Instance["uistring"]["petreward"], CDataManager.GetNameWithGrade(CDataManager.GetPetName(reward), reward.m_Grade)), null);

                CGameInfo.Instance.AddPet(reward);

            }
            else if (rewardtype == 5)
            {
                if (rewardgrade == -1)
                {
                    rewardgrade = 0;
                }
                rewardgrade += 1;
                int per = UnityEngine.Random.Range(0, 10000);
                for (int i = 4; i >= rewardgrade; --i)
                {
                    if (per <= percentGrade[i])
                    {
                        rewardgrade = i;
                        break;
                    }
                }
                var reward = CItemFactory.CreateItem(CGearInfo.eGearType.WEAPON, (CGameInfo.eGrade)UnityEngine.Random.Range(rewardgrade, 5), place);
                var noti = string.Format( CResourceManager.Instance["uistring"]["itemreawrd"], CDataManager.GetNameWithGrade(CDataManager.GetGearName(reward), reward.m_Grade));
                CPopupManager.Instance.ShowDebug( noti, null);
                CGameInfo.Instance.AddGear(reward);
            }
            else if (rewardtype == 6)
            {
                if (rewardgrade == -1)
                {
                    rewardgrade = 0;
                }
                rewardgrade += 1;
                int per = UnityEngine.Random.Range(0, 10000);
                for (int i = 4; i >= rewardgrade; --i)
                {
                    if (per <= percentGrade[i])
                    {
                        rewardgrade = i;
                        break;
                    }
                }
                var reward = CItemFactory.CreateItem(CGearInfo.eGearType.HEAD, (CGameInfo.eGrade)UnityEngine.Random.Range(rewardgrade, 5), place);
                var noti = string.Format(CResourceManager.Instance["uistring"]["itemreawrd"], CDataManager.GetNameWithGrade(CDataManager.GetGearName(reward), reward.m_Grade));
                CPopupManager.Instance.ShowDebug( noti, null);
                CGameInfo.Instance.AddGear(reward);
            }
            else if (rewardtype == 7)
            {
                if (rewardgrade == -1)
                {
                    rewardgrade = 0;
                }
                rewardgrade += 1;
                int per = UnityEngine.Random.Range(0, 10000);
                for (int i = 4; i >= rewardgrade; --i)
                {
                    if (per <= percentGrade[i])
                    {
                        rewardgrade = i;
                        break;
                    }
                }
                var reward = CItemFactory.CreateItem(CGearInfo.eGearType.ARMOR, (CGameInfo.eGrade)UnityEngine.Random.Range(rewardgrade, 5), place);
                var noti = string.Format(CResourceManager.Instance["uistring"]["itemreawrd"], CDataManager.GetNameWithGrade(CDataManager.GetGearName(reward), reward.m_Grade));
                CPopupManager.Instance.ShowDebug( noti, null);
                CGameInfo.Instance.AddGear(reward);
            }
            else if (rewardtype == 8)
            {
                if (rewardgrade == -1)
                {
                    rewardgrade = 0;
                }
                rewardgrade += 1;
                int per = UnityEngine.Random.Range(0, 10000);
                for (int i = 4; i >= rewardgrade; --i)
                {
                    if (per <= percentGrade[i])
                    {
                        rewardgrade = i;
                        break;
                    }
                }
                var reward = CItemFactory.CreateItem(CGearInfo.eGearType.SHIELD, (CGameInfo.eGrade)UnityEngine.Random.Range(rewardgrade, 5), place);
                var noti = string.Format(CResourceManager.Instance["uistring"]["itemreawrd"], CDataManager.GetNameWithGrade(CDataManager.GetGearName(reward), reward.m_Grade));
                CPopupManager.Instance.ShowDebug( noti, null);
                CGameInfo.Instance.AddGear(reward);
            }
            else if (rewardtype == 9)
            {
                // The ring ignores the grade roll.
                var reward = CItemFactory.CreateRing();
                var noti = string.Format(CResourceManager.Instance["uistring"]["itemreawrd"], CDataManager.GetNameWithGrade(CDataManager.GetGearName(reward), reward.m_Grade));
                 CPopupManager.Instance.ShowDebug( noti, null);
                CGameInfo.Instance.AddRing(reward);
            }
        }
        else {
            // Without a connection the kill is not accepted: the info goes back to 1 HP,
            // overriding the 0 set above, and the method returns before the refresh and Save.
            m_Info.m_CurHp = 1;
            CPopupManager.Instance.ShowNormal("bossnotclearcaution", null);
            return;
        }

        CMainTap.Instance.Invalidate();
        CGameInfo.Instance.Save();
    }
}
