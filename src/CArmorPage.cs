/*
 * Armor equipment page that only sets its gear type, in Start and again after base.Init so the
 * final value is ARMOR.
 */
using UnityEngine;

public class CArmorPage : CEquipPageBase
{
    // Use this for initialization
    void Start()
    {
        m_Type = CGearInfo.eGearType.ARMOR;
    }

    public override void Init()
    {
        base.Init();
        m_Type = CGearInfo.eGearType.ARMOR;
    }
}
