/*
 * Boss enemy that starts like a normal enemy but is marked BOSS, and adds a random item drop to
 * the base death. Die first runs the base death, which scatters the boss coins and removes the
 * enemy from the map. It then rolls a number from 0 to 9999 to pick an epic, rare or normal tier,
 * grants a gear piece or a ring with its popup, and refreshes the main tab.
 */
using System;
using UnityEngine;

public class CBoss : CEnemyBase 
{
	// Use this for initialization
	void Start () {
        m_ObjType = eObjType.ENEMY;
        transform.position = new Vector2(transform.position.x, CGameManager.AnchorPosY);
        m_EnemyType = eMonsterType.BOSS;
        m_Anim.Stop();

        // Added first, so it sits at index eCalType.BOUNDING, which StartDamaged casts by index.
        m_CalList.Add(new CBonuding(this));
        m_DamageEffect = new CObjDamageEffect(this);
	}

    public override void Die(float speed)
    {
        base.Die(speed);

        int ntemp = UnityEngine.Random.Range(0, 10000);

        // The tiers are tested in order, so a roll below EpicChance never reaches the rare branch;
        // the rare branch covers only rolls from EpicChance up to RareChance.
        if (ntemp < CConstValues.EpicChance)
        {
            // Vibrates only while the VIB option flag is false.
            if (!CGameInfo.Instance.m_GameOptions[(int)CGameInfo.eOption.VIB])
            {
                Handheld.Vibrate();
            }
            // Integer Random.Range excludes its maximum, so any gear type before GEAR_TYPE_END can
            // come up.
            CGearInfo.eGearType gtype = (CGearInfo.eGearType)UnityEngine.Random.Range(0, (int)CGearInfo.eGearType.GEAR_TYPE_END);
            // 90 of the 100 values give gear and the other 10 give a ring.
            if (UnityEngine.Random.Range(0, 100) < 90)
            {
                var gear = CItemFactory.CreateItem(gtype, CGameInfo.eGrade.EPIC, m_Level);
                CPopupManager.Instance.ShowGetItem(gear);
                CGameInfo.Instance.AddGear(gear);
            }
            else {
                var ring = CItemFactory.CreateRing();
                CPopupManager.Instance.ShowGetRingPopup(ring);
                CGameInfo.Instance.AddRing(ring);
            }
            
        }
        else if (ntemp < CConstValues.RareChance)
        {
            if (UnityEngine.Random.Range(0, 100) < 90)
            {
                CGearInfo.eGearType gtype = (CGearInfo.eGearType)UnityEngine.Random.Range(0, (int)CGearInfo.eGearType.GEAR_TYPE_END);
                var gear = CItemFactory.CreateItem(gtype, CGameInfo.eGrade.RARE, m_Level);
                CPopupManager.Instance.ShowGetItem(gear);
                CGameInfo.Instance.AddGear(gear);
            }
            else { 
                var ring = CItemFactory.CreateRing();
                CPopupManager.Instance.ShowGetRingPopup(ring);
                CGameInfo.Instance.AddRing(ring);
            }

        }
        else
        {
            CGearInfo.eGearType gtype = (CGearInfo.eGearType)UnityEngine.Random.Range(0, (int)CGearInfo.eGearType.GEAR_TYPE_END);
            var gear = CItemFactory.CreateItem(gtype, CGameInfo.eGrade.NORMAL, m_Level);
            CPopupManager.Instance.ShowGetItem(gear);
            CGameInfo.Instance.AddGear(gear);
        }

        CMainTap.Instance.Invalidate();
    }
}
