/*
 * Sells gear boxes for gems and, through CStoneItem children, timed skill boosts on one page. Each
 * CGemItem reads its gem price from its own label, and CalPrice enables it only when the player
 * owns enough gems. A purchase subtracts gems, opens a box of the chosen gear type, saves and
 * re-checks that item's price. CGemPage passes Init and CalPrice on to both kinds of children.
 */
using UnityEngine;
using UnityEngine.UI;
public class CGemItem : MonoBehaviour
{
    public enum etype
    {
        ALL = 0,
        WEAPON,
        HEAD,
        ARMOR,
        SHIELD,
        MAX
    }

    public etype m_Type;
    public Button m_Button;
    public Text m_PriceCost;
    public int m_NeedGem;

    // Use this for initialization
    void Start()
    {

    }

    public void Invalidate()
    {

    }

    public void Init()
    {
        // The price label must hold a plain integer, since Convert.ToInt32 throws FormatException
        // otherwise.
        m_NeedGem = System.Convert.ToInt32(m_PriceCost.text);
    }
    public void CalPrice()
    {
        if(CGameInfo.Instance[CGameInfo.eGoodsType.GEM] < m_NeedGem)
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

    public void OnClick()
    {
        if(!m_Button.interactable) return;

        // The balance is checked again on top of the button state, so the deduction below never
        // takes the gem count negative.
        if(CGameInfo.Instance[CGameInfo.eGoodsType.GEM] < m_NeedGem)
        {
            return;
        }

        CGameInfo.Instance[CGameInfo.eGoodsType.GEM]-= m_NeedGem;

        // ARMOR is the fallback for any m_Type not matched below, such as MAX.
        CGearInfo.eGearType type = CGearInfo.eGearType.ARMOR;
        if(m_Type == etype.ALL)
        {
            // The int overload of Random.Range excludes the upper bound, so every gear type before
            // GEAR_TYPE_END can come up.
            type = (CGearInfo.eGearType)Random.Range(0, (int)CGearInfo.eGearType.GEAR_TYPE_END);
        }
        else
        {
            switch(m_Type)
            {
                case etype.WEAPON:
                type = CGearInfo.eGearType.WEAPON;
                break;
                case etype.ARMOR:
                type = CGearInfo.eGearType.ARMOR;
                break;
                case etype.HEAD:
                type = CGearInfo.eGearType.HEAD;
                break;
                case etype.SHIELD:
                type = CGearInfo.eGearType.SHIELD;
                break;
            }
        }

        CPopupManager.Instance.ShowBox(type);
        CGameInfo.Instance.Save();

        // Re-checks only this button; the other items keep their state until CGemPage.CalPrice
        // runs.
        CalPrice();
        CFireBaseManager.Instance.SendLog("gem_item_gem", CGoogleManager.Instance.GetID(), CGameInfo.Instance[CGameInfo.eGoodsType.GEM].ToString());
        CFireBaseManager.Instance.SendLog("gem_item_type", CGoogleManager.Instance.GetID(), m_Type.ToString());
    }
}
public class CGemPage : CShopPageBase
{
    CGemItem[] m_Items;
    CStoneItem[] m_StoneItems;

    static CGemPage m_Instance;

    public static CGemPage Instance
    {
        get
        {
            if(m_Instance == null)
            {
                m_Instance = GameObject.Find("gempage").GetComponent<CGemPage>();
            }
            return m_Instance;
        }
    }
    void Start()
    {
    }
    public override void Init()
    {
        m_Items = GetComponentsInChildren<CGemItem>();
        m_StoneItems = GetComponentsInChildren<CStoneItem>();
        
        for(int i=0;i< m_Items.Length;i++)
        {
            m_Items[i].Init();
        }
        for(int i=0;i< m_StoneItems.Length;i++)
        {
            m_StoneItems[i].Init();
        }
    }
    /// <summary>
    /// CGemItem.Invalidate does nothing, so the real work here is the CalPrice pass.
    /// </summary>
    public override void Invalidate()
    {
        for (int i = 0; i < m_Items.Length; i++)
        {
            m_Items[i].Invalidate();
        }
        CalPrice();
    }
    public override void CalPrice()
    {
        for(int i=0;i< m_Items.Length; i++)
        {
            m_Items[i].CalPrice();
        }
        for(int i=0;i< m_StoneItems.Length; i++)
        {
            m_StoneItems[i].CalPrice();
        }
    }
}
