/*
 * Skill tab that passes price and redraw calls on to its CSkillItem array and runs the
 * auto-upgrade for the selected clip slot. Instance finds it by the "skilltap" object name on
 * first use.
 */
using UnityEngine;
using UnityEngine.UI;
public class CSkillPage : CMainPageBase
{
    public Toggle m_AutoSkillupToggle;
    public Toggle m_SkillupOnceToggle;
    static CSkillPage m_Instance;
    public CSkillItem[] m_Items;

    public static CSkillPage Instance
    {
        get
        {
            if(m_Instance == null)
            {
                m_Instance = GameObject.Find("skilltap").GetComponent<CSkillPage>();       
            }
            return m_Instance;
        }
    }
    void Start()
    {
    }
    public void CheckAutoUpgrade()
    {

        if (m_AutoSkillupToggle.isOn) 
        {
            if (CGameInfo.Instance.m_bIsHaveClip)
            {
                // m_SelectedClipIdx must be a valid index into m_Items; the upgrade runs only when
                // the toggle is on and the clip is owned.
                m_Items[CGameInfo.Instance.m_SelectedClipIdx].Upgrade();
            }
        }
    }
    public override void CalPrice()
    {
        for(int i=0;i< m_Items.Length; i++)
        {
            m_Items[i].CalPrice();
        }
    }
    public override void Invalidate()
    {
        for (int i = 0; i < m_Items.Length; i++)
        {
            m_Items[i].Invalidate();
        }
        CUIManager.Instance.SetClipSelect(CGameInfo.Instance.m_SelectedClipIdx);
        // The auto-upgrade toggle appears only after the clip has been bought.
        m_AutoSkillupToggle.gameObject.SetActive(CGameInfo.Instance.m_bIsHaveClip);
    }
    public void InvalidateAlways()
    {
        for (int i = 0; i < m_Items.Length; i++)
        {
            m_Items[i].InvalidateAlways();
        }
        m_AutoSkillupToggle.gameObject.SetActive(CGameInfo.Instance.m_bIsHaveClip);
    }
}
