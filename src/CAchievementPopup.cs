/*
 * Shows the achievement list. Every child item is refreshed on each open and filtered by whichever
 * of four toggles is on. Its button opens the Google Play achievements screen when the player is
 * signed in, and shows a caution popup otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class CAchievementPopup : CPopupBase {

    public Toggle[] m_Toggles;

    CAchievementItem[] m_Items;

	// Use this for initialization
	void Start () {
	}

   public override void Show()
    {
        base.Show();
        // Items are gathered on the first Show only and then reused. Invalidate uses this array,
        // so Show must run before it.
        if (m_Items == null)
        {
            m_Items = this.GetComponentsInChildren<CAchievementItem>();
        }
        for (int i = 0; i < m_Items.Length; i++)
        {
            m_Items[i].Init(this);
            m_Items[i].Invalidate();
        }
       
    }

    public void OnClick()
    {
        if (CGoogleManager.Instance.isConnected == true)
        {
            CGoogleManager.Instance.ShowAchievementsUI();
        }
        else
        {
            CPopupManager.Instance.ShowNormal("googlelogincaution", null);
        }
    }

    public void Invalidate()
    {
        CAchievementItem.sorttype type = CAchievementItem.sorttype.ALL;
        // The first toggle that is on wins, checked in the order ALL, START, REWARD, CLEAR. With
        // none on, ALL is kept.
        if (m_Toggles[0].isOn)
        {
            type = CAchievementItem.sorttype.ALL;
        }
        else if (m_Toggles[1].isOn)
        {
            type = CAchievementItem.sorttype.START;
        }
        else if (m_Toggles[2].isOn)
        {
            type = CAchievementItem.sorttype.REWARD;
        }
        else if (m_Toggles[3].isOn)
        {
            type = CAchievementItem.sorttype.CLEAR;
        }

        for (int i = 0; i < m_Items.Length; i++)
        {
            m_Items[i].SortByType(type);
        }
    }
}
