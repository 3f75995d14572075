/*
 * Equipment page listing shield gear; Start and Init both set that type.
 */
using UnityEngine;

public class CShieldPage : CEquipPageBase {

	// Use this for initialization
	void Start () {
		m_Type = CGearInfo.eGearType.SHIELD;
	}

    public override void Init()
    {
        base.Init();
        m_Type = CGearInfo.eGearType.SHIELD;
    }
}
