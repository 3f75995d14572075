/*
 * Drives one artifact row. SetData binds a CArtifactBase, and Invalidate redraws its name, effect,
 * level, icon, upgrade cost and sub-option. CalPrice enables upgrade and evolution only when the
 * rune balance covers each cost. The button handlers spend or grant runes in CGameInfo, change the
 * bound artifact, and then ask CArtifactPage to recheck prices, since every row depends on the
 * same balance. Clear unbinds and hides the row, and Invalidate and CalPrice return early while
 * nothing is bound.
 */
using UnityEngine;
using UnityEngine.UI;

public class CArtifactItem : MonoBehaviour
{
    public Button m_EvolutionBtn;
    public Button m_SellBtn;
    public Button m_UpgradeBtn;

    public Text m_SubOptionText;
    public Text m_EvolutionText;
    public Text m_ECostText;
    public Text m_SellText;
    public Text m_UpgradeText;
    public Text m_CostText;
    public Text m_LevelText;
    public Text m_NameText;
    public Text m_ExplainText;
    public Image Icon;

    public Toggle m_ToggleObj;

    public CArtifactBase m_Data;


    CArtifactBase m_BeforeData;
    int m_Level = -1;
    void Start()
    {
    }

    public void OnUpgradeBtnClick()
    {
        // CalPrice keeps interactable in step with affordability, so this guard stops an upgrade
        // the balance cannot pay for.
        if (m_UpgradeBtn.interactable == false)
            return;
        // The cost uses the level before the increment: level 2 costs 20 runes and becomes level
        // 3.
        CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] -= m_Data.m_Level * 10;
        m_Data.m_Level++;
        Invalidate();

        CArtifactPage.Instance.CalPrice();
        CGameInfo.Instance.SetHeroStat();

        CFireBaseManager.Instance.SendLog("artifact_upgrade", CGoogleManager.Instance.GetID(), m_Data.m_Type.ToString());
        CFireBaseManager.Instance.SendLog("artifact_upgrade_rune", CGoogleManager.Instance.GetID(), CGameInfo.Instance[CGameInfo.eGoodsType.RUNE].ToString());

        // Reaching level 5 makes evolution available and removes the upgrade button, so the whole
        // page is redrawn.
        if (m_Data.m_Level == 5)
        {
            CArtifactPage.Instance.InvalidateAlways();
        }
    }

    public void OnSellBtnClick()
    {
        string name = "<color=#FFD30B>" + m_NameText.text + "</color>";
        CPopupManager.Instance.ShowDebug(string.Format(CResourceManager.Instance["uistring"]["sellcaution"],name), OnSellOkCallback);
    }

    public void OnSellOkCallback()
    {
        // The sale pays a flat 2 runes, and hero stats are recomputed right after the artifact is
        // removed.
        CGameInfo.Instance.RemoveArtifact(m_Data);
        CGameInfo.Instance.SetHeroStat();
        CGameInfo.Instance[CGameInfo.eGoodsType.RUNE]+= 2;

        CArtifactPage.Instance.Invalidate();
    }

    public void OnToggleClick()
    {
        // The toggle's state becomes the lock flag first, so SetLocked and later redraws read the
        // new value.
        m_Data.m_bIsLocked = m_ToggleObj.isOn;
        SetLocked(m_Data.m_bIsLocked);
    }

    public void SetLocked(bool bislocked)
    {

        if (bislocked == true)
        {
            m_SellBtn.interactable = false;
            m_SellText.color = new Color(1f, 0f, 0f);

       
        }
        else
        {
             m_SellBtn.interactable = true;
             m_SellText.color = new Color(1f, 1f, 1f);
        }


        // Evolution is offered only to an unlocked artifact at level 5, the same rule Invalidate
        // applies.
        m_EvolutionBtn.gameObject.SetActive(!bislocked && m_Data.m_Level == 5);
            
    }
    public void SetUpgrade(bool biscanupgrade)
    {
        if (biscanupgrade)
        {
            m_UpgradeBtn.interactable = true;
            m_CostText.color = new Color(1f, 1f, 1f);
            m_UpgradeText.color = new Color(1f, 1f, 1f);
        }
        else
        {
            m_UpgradeBtn.interactable = false;
            m_CostText.color = new Color(1f, 0f, 0f);
            m_UpgradeText.color = new Color(1f, 0f, 0f);
        }
    }

    public void SetEvolution(bool biscanupgrade)
    {
        if (biscanupgrade)
        {
            m_EvolutionBtn.interactable = true;
            m_ECostText.color = new Color(1f, 1f, 1f);
            m_EvolutionText.color = new Color(1f, 1f, 1f);
        }
        else
        {
            m_EvolutionBtn.interactable = false;
            m_ECostText.color = new Color(1f, 0f, 0f);
            m_EvolutionText.color = new Color(1f, 0f, 0f);
        }
    }

    public void SetData(CArtifactBase item)
    {
        m_Data = item;
        gameObject.SetActive(true);

        Invalidate();
    }

    public void Invalidate()
    {
        if (m_Data == null)
            return;

        CalPrice();

        m_EvolutionBtn.gameObject.SetActive(!m_Data.m_bIsLocked && m_Data.m_Level == 5);

        m_ToggleObj.isOn = m_Data.m_bIsLocked;

        m_NameText.text = m_Data.GetName();
        m_ExplainText.text = m_Data.GetString();
        m_LevelText.text = m_Data.m_Level.ToString() + "/5";
        Icon.sprite = Resources.Load<Sprite>("UI/artifact/artifact_" + ((int)m_Data.m_Type));


        
        // Ten runes per current level, matching what OnUpgradeBtnClick deducts and what CalPrice
        // checks.
        int cost = (m_Data.m_Level * 10);

        m_CostText.text = cost.ToString();
        // No upgrade button at level 5 or above.
        m_UpgradeBtn.gameObject.SetActive(m_Data.m_Level < 5);
        
        // The text is set only when an option exists; otherwise the next line hides the label and
        // its old text stays unseen.
        if(m_Data.m_Option != null)
        m_SubOptionText.text = m_Data.m_Option.GetString();

        m_SubOptionText.gameObject.SetActive(m_Data.m_Option != null);

        m_BeforeData = m_Data;
        m_Level = m_Data.m_Level;

    }

    public void CalPrice()
    {
        if (m_Data == null)
            return;



        // Example: with 25 runes at level 3, upgrade is disabled because it needs 30, but
        // evolution is enabled because it needs 20.
        SetUpgrade(CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] >= (m_Data.m_Level * 10));


        SetEvolution((CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] >= 20));
    }

    public void Clear()
    {
        m_Data = null;
        gameObject.SetActive(false);
    }

    public void OnEvolutionBtnClick()
    {
        if (m_EvolutionBtn.interactable == false)
            return;
        // Evolving costs 20 runes and rerolls the sub-option, replacing any previous one, and the
        // game is saved right away.
        CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] -= 20;
        m_Data.SetEvolution();
        CArtifactPage.Instance.CalPrice();

        CGameInfo.Instance.SetHeroStat();
        CFireBaseManager.Instance.SendLog("artifact_evolution", CGoogleManager.Instance.GetID(), m_Data.m_Type.ToString());

        Invalidate();

        CGameInfo.Instance.Save();
    }
}
