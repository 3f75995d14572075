/*
 * Announces an obtained gear or ring. The name is shown with its grade, the title comes from the
 * "getitem" key plus the item type, and only the icon matching the type is shown. The popup is
 * then shown and a particle effect plays. Its end callback closes the popup through CPopupManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class CGetitemPopup : CPopupBase
{
	public Text m_TitleText;
	public Text m_NameText;
	public Image[] m_Icons;

	public CHeroParticle m_Particle;

	void Start()
	{

	}

	/// <summary>
	/// Always returns false, overriding the base check.
	/// </summary>
	public override bool bIsResponseBackEvent()
	{
		return false;
	}

	public override void ShowGetPopup(CGearInfo gear)
	{
		m_NameText.text = CDataManager.GetNameWithGrade(CDataManager.GetGearName(gear), gear.m_Grade);
		// For example, gear type 0 reads the "getitem0" string.
		m_TitleText.text = CResourceManager.Instance["uistring"]["getitem" + (int)gear.m_Type];
		
		for (int i = 0; i < m_Icons.Length; i++)
		{
			if (i == (int)gear.m_Type)
			{
				m_Icons[i].overrideSprite = Resources.Load<Sprite>(CDataManager.GetGearCostumeName(gear));
				m_Icons[i].gameObject.SetActive(true);
            }
			else
			{
				m_Icons[i].gameObject.SetActive(false);
			}
		}

		base.Show();
		// The popup stays open until the particle calls OnEndCallback.
		m_Particle.PlayAtXZero(OnEndCallback);
	}

	public override void ShowGetRingPopup(CRingInfo gear)
	{
		m_NameText.text = CDataManager.GetNameWithGrade(CDataManager.GetRingName(gear.m_Idx), gear.m_Grade);
		m_TitleText.text = CResourceManager.Instance["uistring"]["getitem" + (int)gear.m_Type];

		for (int i = 0; i < m_Icons.Length; i++)
		{
			if (i == (int)gear.m_Type)
			{
				m_Icons[i].overrideSprite = Resources.Load<Sprite>(CDataManager.GetGearCostumeName(gear));
				m_Icons[i].gameObject.SetActive(true);
			}
			else
			{
				m_Icons[i].gameObject.SetActive(false);
			}
		}

		base.Show();
		m_Particle.PlayAtXZero(OnEndCallback);
	}

	public void OnEndCallback()
	{
		CPopupManager.Instance.Hide(this);
	}
}
