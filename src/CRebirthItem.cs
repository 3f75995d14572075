/*
 * One row of the rebirth-skill upgrade list. Per-type tables give the rebirth-point cost and the
 * increment label. Invalidate writes the level and the current value, and CalPrice enables the
 * button when points cover the cost. A click spends points, raises the level, and refreshes this
 * row, the revive page prices and hero stats.
 */
using UnityEngine;
using UnityEngine.UI;
public class CRebirthItem : MonoBehaviour
{
    public CGameInfo.eRebirthSkillType m_Type;
    public Text m_LevelText;
    public Text m_CurText;
    public Text m_NextText;
    public Text m_PriceText;
    public Button m_UpgradeBtn;
    /// <summary>
    /// Cost per level of each rebirth skill, indexed by the eRebirthSkillType value of m_Type; the
    /// cost is the same at every level.
    /// </summary>
    int[] levelPoint = new int[]
    {
        1000,500, 100, 1000, 100,1000,500,500
    };

    /// <summary>
    /// Increment labels, indexed the same way as levelPoint.
    /// </summary>
    string[] increase = new string[]
    {
        "0.1%","1%","10","1%","10","1%","1%","1%"
    };
    // Use this for initialization
    void Start ()
    {
		
	}
	
    public void Invalidate()
    {
        m_PriceText.text = levelPoint[(int)m_Type].ToString();
        m_NextText.text = " + " + increase[(int)m_Type];
        m_LevelText.text = CGameInfo.Instance[m_Type].ToString();
        // BLOODSUCKING levels show as tenths of a percent (level 5 -> "0.5%"). Speed types show level x10
        // (level 3 -> "30"). The others show the level as a percent.
        if (m_Type == CGameInfo.eRebirthSkillType.BLOODSUCKING)
        {
            m_CurText.text = (CGameInfo.Instance[m_Type] * 0.1f) + "%";
        }
        else if (m_Type == CGameInfo.eRebirthSkillType.MAXSPEED ||
            m_Type == CGameInfo.eRebirthSkillType.SPEED)
        {
            m_CurText.text = CGameInfo.Instance[m_Type] *10 + "";
        }
        else
        {
            m_CurText.text = CGameInfo.Instance[m_Type] + "%";
        }
        // At level 20 or above the upgrade button is hidden.
        if (CGameInfo.Instance[m_Type] >= 20)
        {
            m_UpgradeBtn.gameObject.SetActive(false);
        }

        CalPrice();
    }

    public void SetUpgrade(bool bis)
    {
        if (bis)
        {
            m_PriceText.color = new Color(1f, 1f, 1f);
            m_NextText.color = new Color(1f, 1f, 1f);
            m_UpgradeBtn.interactable = true;
        }
        else
        {
            m_PriceText.color = new Color(1f, 0f, 0f);
            m_NextText.color = new Color(1f, 0f, 0f);
            m_UpgradeBtn.interactable = false;
        }
    }

    public void CalPrice()
    {
        SetUpgrade(CGameInfo.Instance[CGameInfo.eGoodsType.REBIRTHPOINT] >= levelPoint[(int)m_Type]);
    }

    public void OnUpgradeBtnClick()
    {
        // Ignores clicks on a button that SetUpgrade has disabled.
        if (!m_UpgradeBtn.interactable)
        {
            return;
        }
        CGameInfo.Instance[m_Type]++;
        CGameInfo.Instance[CGameInfo.eGoodsType.REBIRTHPOINT] -= levelPoint[(int)m_Type];
        CFireBaseManager.Instance.SendLog("rebirth_upgrade_run", CGoogleManager.Instance.GetID(), CGameInfo.Instance[CGameInfo.eGoodsType.REBIRTHPOINT].ToString());
        Invalidate();
        // The revive page re-runs CalPrice on every row, so all rows see the reduced point
        // balance.
        CRevivePage.Instance.CalPrice();
        CGameInfo.Instance.SetHeroStat();
    }
}
