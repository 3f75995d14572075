/*
 * Chapter picker. Show starts m_CurIdx at the current map. The arrow buttons move it by 1 or 10,
 * kept between 0 and OpenedMapIdx. Invalidate redraws the 1-based chapter name, the theme name and
 * the map icon. OK starts a new game only when the chosen index differs from the current map, then
 * closes every popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class CChapterSelectPopup : CPopupBase
{
	public Text m_NameText;
	public Image m_Icon;

	private string[] themename =
    {
		"FOREST",
		"DUNGEON",
		"DESERT",
		"FROZEN",
		"VOLCANO"
	};

	private int m_CurIdx;

	private void Start()
	{

	}

	public void OnLeft10()
	{
		m_CurIdx -= 10;

		if (m_CurIdx < 0)
			m_CurIdx = 0;

		Invalidate();
	}

	public void OnLeft()
	{
		m_CurIdx -= 1;

		if (m_CurIdx < 0)
			m_CurIdx = 0;

		Invalidate();
	}

	public void OnRight10()
	{
		m_CurIdx += 10;

		if (m_CurIdx >= CGameInfo.Instance.OpenedMapIdx)
			m_CurIdx = CGameInfo.Instance.OpenedMapIdx;

		Invalidate();
	}

	public void OnRight()
	{
		m_CurIdx += 1;

		if (m_CurIdx >= CGameInfo.Instance.OpenedMapIdx)
			m_CurIdx = CGameInfo.Instance.OpenedMapIdx;

		Invalidate();
	}

	public void Invalidate()
	{
		// The theme advances every CountForChangeTheme chapters and wraps through the five names.
		// The same index picks both the name and the icon "mapicon" + index.
		int par = ((m_CurIdx / CConstValues.CountForChangeTheme) % 5);
		m_NameText.text = "CHAPTER " + (m_CurIdx + 1) + " <" + themename[par] + ">";
		m_Icon.overrideSprite = Resources.Load<Sprite>("UI/etc/mapicon" + par);
    }

	public void OnOkclick()
	{
		CHero leader = CPartyManager.Instance.GetLeader();

		// While the leader is not ONGAME, OK does nothing and the popup stays open.
		if (leader.m_Status != CHero.eStatus.ONGAME)
			return;

		// Choosing the chapter already being played skips the restart and only closes the popups.
		if (m_CurIdx != CGameInfo.Instance.CurMapIdx)
		{
			CGameInfo.Instance.CurMapIdx = m_CurIdx;
			CGameManager.Instance.NewGame();
			CBossHpbar.Instance.Hide();
        }
		CPopupManager.Instance.HideAll();
    }

	public void OnCalcelClick()
	{
		Hide();
	}


	public override void Show()
	{
		base.Show();
		m_CurIdx = CGameInfo.Instance.CurMapIdx;
		Invalidate();
	}
}
