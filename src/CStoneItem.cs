/*
 * Shop button that trades enhance stones for a timed skill boost chosen by m_Idx. CalPrice shows
 * the cost against the stones owned and enables the button only when there are enough. OnClick
 * deducts the cost, grants the boost, saves and asks CGemPage to recompute every price on the
 * page.
 */
using UnityEngine;
using UnityEngine.UI;
public class CStoneItem : MonoBehaviour
{
    /// <summary>
    /// Fixed cost of 1000 stones per purchase; being private, it is not set from the inspector.
    /// </summary>
    private int m_NeedCost = 1000;

    public int m_Idx;
    public Button m_Button;
    public Text m_PriceCost;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Init()
    {

    }

    public void OnClick()
    {
        // The stone count is not checked again here; the deduction depends on CalPrice having
        // disabled the button when the balance is below m_NeedCost.
        if(!m_Button.interactable) return;

        CGameInfo.Instance[CGameInfo.eGoodsType.ENHANCESTONE] -= m_NeedCost;
        // m_Idx 0 to 4 maps to ATTACK, BLOODSUCKING, CRITICAL, DEFENCE and GOLD, each gaining 30f
        // * 60 = 1800; any other index grants nothing.
        switch(m_Idx)
        {
        case 0:
        {
            string str = string.Format(CResourceManager.Instance["uistring"]["skillreward"], 30);
            CNotiManager.Instance.AddNoti(str);
            CGameInfo.Instance[CGameInfo.eNewSkill.ATTACK]+= 30f * 60;
        }
        break;
        case 1:
        {
            string str = string.Format(CResourceManager.Instance["uistring"]["skillreward"], 30);
            CNotiManager.Instance.AddNoti(str);
            CGameInfo.Instance[CGameInfo.eNewSkill.BLOODSUCKING]+= 30f * 60;
        }
        break;
        case 2:
        {
            string str = string.Format(CResourceManager.Instance["uistring"]["skillreward"], 30);
            CNotiManager.Instance.AddNoti(str);
            CGameInfo.Instance[CGameInfo.eNewSkill.CRITICAL]+= 30f * 60;
        }
        break;
        case 3:
        {
            string str = string.Format(CResourceManager.Instance["uistring"]["skillreward"], 30);
            CNotiManager.Instance.AddNoti(str);
            CGameInfo.Instance[CGameInfo.eNewSkill.DEFENCE]+= 30f * 60;
        }
        break;
        case 4:
        {
            string str = string.Format(CResourceManager.Instance["uistring"]["skillreward"], 30);
            CNotiManager.Instance.AddNoti(str);
            CGameInfo.Instance[CGameInfo.eNewSkill.GOLD]+= 30f * 60;
        }
        break;
        }
        CFireBaseManager.Instance.SendLog("stone_shop", CGoogleManager.Instance.GetID(), m_Idx.ToString());
        CNewSkillManager.Instance.Invalidate();
        CGameInfo.Instance.Save();
        CGemPage.Instance.CalPrice();
    }
    public void CalPrice()
    {
        // Example: with 750 stones the label reads "1000/750" and the branch below disables the
        // button.
        m_PriceCost.text = m_NeedCost.ToString() + "/" + CGameInfo.Instance[CGameInfo.eGoodsType.ENHANCESTONE];
        if(CGameInfo.Instance[CGameInfo.eGoodsType.ENHANCESTONE] < m_NeedCost)
        {
            m_Button.interactable = false;
            m_PriceCost.color = new Color(255, 0, 0);
        }
        else
        {
            m_Button.interactable = true;
            m_PriceCost.color = new Color(255, 255, 255);
        }
    }
}
