/*
 * Runs one entry of the achievement list. The GameObject's name is its slot number. That number
 * picks the reward amount and currency from the achievement table and the entry's state in
 * CGameInfo. The button is disabled, enabled or hidden by that state. Claiming the reward pays it
 * out and makes the owning popup refilter.
 */
using UnityEngine;
using UnityEngine.UI;

public class CAchievementItem : MonoBehaviour {

    /// <summary>
    /// Set by Init. OnClick calls back through it, so Init must run before the first click.
    /// </summary>
    CAchievementPopup m_Parent;
    public Button m_Button;    
    public Text m_PriceText;

    int m_Count;
    int m_Idx;
    int m_PriceType; // 0 gem 1 rune

    public void Init(CAchievementPopup p)
    {
        m_Parent = p;
    }

	void Start () {
	
	}

    public void Invalidate()
    {
        // The object name must be a plain integer such as "4", because Convert.ToInt32 throws on
        // anything else.
        m_Idx = System.Convert.ToInt32(this.gameObject.name);
        m_Count = CResourceManager.Instance["achievement"].ToInt(this.gameObject.name, "count");
        m_PriceType = CResourceManager.Instance["achievement"].ToInt(this.gameObject.name, "type");
        m_PriceText.text = m_Count.ToString();

        

        // START means the goal is not met yet, so the entry is shown but not clickable. REWARD
        // means it can be claimed. Any other state, including CLEAR, hides the button.
        if (CGameInfo.Instance.m_Achievement[m_Idx] == (int)CGameInfo.eAchievement.START)
        {            
            m_Button.interactable = false;
        }
        else if (CGameInfo.Instance.m_Achievement[m_Idx] == (int)CGameInfo.eAchievement.REWARD)
        {
            m_Button.interactable = true;
        }
        else
        {
            m_Button.gameObject.SetActive(false);
        }
    }

    public void OnClick()
    {
        if (m_Button.interactable == false)
        {
            return;
        }

        // The slot is set to CLEAR before paying so that the Invalidate below sees it and hides
        // the button.
        CGameInfo.Instance.m_Achievement[m_Idx] = (int)CGameInfo.eAchievement.CLEAR;

        // A type of 0 pays gems, and any other value pays runes.
        if (m_PriceType == 0)
        {
            CGameInfo.Instance[CGameInfo.eGoodsType.GEM] += m_Count;
        }
        else
        {
            CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] += m_Count;
        }

        Invalidate();
        // The parent refilters after this item's state changes, so under the REWARD filter the
        // claimed item disappears at once.
        m_Parent.Invalidate();
    }

    public void SortByType(sorttype type)
    {
        switch (type)
        {
            case sorttype.ALL:                
                this.gameObject.SetActive(true);
                break;
            case sorttype.CLEAR:
                this.gameObject.SetActive(CGameInfo.Instance.m_Achievement[m_Idx] == (int)CGameInfo.eAchievement.CLEAR);
                break;
            case sorttype.REWARD:
                this.gameObject.SetActive(CGameInfo.Instance.m_Achievement[m_Idx] == (int)CGameInfo.eAchievement.REWARD);
                break;
            case sorttype.START:
                this.gameObject.SetActive(CGameInfo.Instance.m_Achievement[m_Idx] == (int)CGameInfo.eAchievement.START);
                break;
        }
    }

    public enum sorttype
    {
        ALL,
        START,
        REWARD,
        CLEAR
    }
}
