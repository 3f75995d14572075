using UnityEngine;

/// <summary>
/// Gear page for HEAD items.
/// </summary>
public class CHelmetPage : CEquipPageBase {

	// Use this for initialization
	void Start () {
		
	}
	public override void Init()
	{
		base.Init();
		// m_Type is set after base.Init, which only creates rows and does not read it.
		m_Type = CGearInfo.eGearType.HEAD;
	}
}
