/*
 * Rebirth page. It holds the rebirth-skill rows and enables the rebirth button only after enough
 * map progress. The button opens a caution popup showing the point reward. The popup callback
 * raises the rebirth counter, calls SetRebirth on the game state, refreshes this page and the
 * heroes page, and reports the new level.
 */
using UnityEngine;
using UnityEngine.UI;
public class CRevivePage : CSpecialPageBase
{
    public CRebirthItem[] m_Items;

    public Button m_RebirthBtn;
    public Text m_RebirthText;
    public Text m_PriceText;
    public Text m_RemainPointText;
    public Text m_LevelText;

    private static CRevivePage m_Instance;
    public static CRevivePage Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameObject.Find("rebirthpage").GetComponent<CRevivePage>();
            }
            return m_Instance;
        }
    }
    // Use this for initialization
    void Start ()
    {
		
	}
    public override void Invalidate()
    {
        for(int i = 0;i<m_Items.Length;++i)
        {
            m_Items[i].Invalidate();
        }
        CalPrice();
    }

    public override void CalPrice()
    {
        // Rebirth opens once OpenedMapIdx reaches 100; the reward shown is looked up from the same
        // index.
        SetRebirth(CGameInfo.Instance.OpenedMapIdx >= 100);
        m_RemainPointText.text = "point : " + CGameInfo.Instance[CGameInfo.eGoodsType.REBIRTHPOINT];

        m_PriceText.text = CDataManager.GetResurrectionPoint(CGameInfo.Instance.OpenedMapIdx).ToString();
        for (int i = 0; i < m_Items.Length; ++i)
        {
            m_Items[i].CalPrice();
        }
    }

    public override void Init()
    {
        for (int i = 0; i < m_Items.Length; ++i)
        {
            m_Items[i].Invalidate();
        }
        // The level label is the stored counter plus one, so a stored 0 shows LV.1.
        m_LevelText.text = "LV." + (CGameInfo.Instance[CGameInfo.eLevels.REBIRTH]+1);
    }

    public void OnRevirthOkCallback()
    {
        // The counter is incremented before SetRebirth saves. The page is then refreshed and the
        // level sent is stored+1, matching the label.
        CGameInfo.Instance[CGameInfo.eLevels.REBIRTH]++;
        CGameInfo.Instance.SetRebirth();
        Invalidate();
        CalPrice();
        CGoogleManager.Instance.SendRebirth(CGameInfo.Instance[CGameInfo.eLevels.REBIRTH] + 1);
        m_LevelText.text = "LV."+ (CGameInfo.Instance[CGameInfo.eLevels.REBIRTH] + 1);
        CHerosPage.Instance.Invalidate();
    }

    public void OnRebirthBtnClick()
    {
        // Ignores clicks on a button that SetRebirth has disabled.
        if(!m_RebirthBtn.interactable)
        {
            return;
        }

        int point = CDataManager.GetResurrectionPoint(CGameInfo.Instance.OpenedMapIdx);
        CPopupManager.Instance.ShowDebug(string.Format(CResourceManager.Instance["uistring"]["rebirthcaution"],point.ToString()), OnRevirthOkCallback);
    }

    public void SetRebirth(bool bis)
    {
        if (bis)
        {
            m_PriceText.color = new Color(1f, 1f, 1f);
            m_RebirthText.color = new Color(1f, 1f, 1f);
            m_RebirthBtn.interactable = true;
        }
        else
        {
            m_PriceText.color = new Color(1f, 0f, 0f);
            m_RebirthText.color = new Color(1f, 0f, 0f);
            m_RebirthBtn.interactable = false;
        }
    }
}
