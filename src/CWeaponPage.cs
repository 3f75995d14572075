using UnityEngine;

/// <summary>
/// Gear page for WEAPON items; m_Type is set only in Start.
/// </summary>
public class CWeaponPage : CEquipPageBase {

	// Use this for initialization
	void Start () {
		m_Type = CGearInfo.eGearType.WEAPON;
	}
}
