/*
 * CMainPageBase is the shared base of the tab pages. A page is hidden by moving it off screen and
 * toggling its raycaster, and Show refreshes its content and prices. CMainTap selects one tab page
 * at a time and forwards Invalidate, CalPrice and Tick only to the selected one.
 */
using UnityEngine;

public class CMainPageBase : MonoBehaviour
{
    public UnityEngine.UI.GraphicRaycaster m_Controller;
    // Use this for initialization
    void Start ()
    {
		
	}
    public virtual void Init()
    {
    	
    }

    public void SetVisible(bool bisvislble)
    {
        // Turning off the raycaster stops input on the hidden page.
        m_Controller.enabled = bisvislble;
        if(bisvislble)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }
    public virtual void Invalidate()
    {
    }

    public virtual void CalPrice()
    {
    }

    public virtual void Show()
    {
        // Showing sets x to 0 and hiding sets it to -10000, so hidden pages stay active but off
        // screen; y is kept.
        transform.localPosition = new Vector3(0f, transform.localPosition.y);
        Invalidate();
        CalPrice();
    }
    
    public virtual void Hide()
    {
        transform.localPosition = new Vector3(-10000f, transform.localPosition.y);
    }

    public virtual void Tick()
    {
    }
}

public class CMainTap : MonoBehaviour
{
    public GameObject[] m_TitleBacks;
    public GameObject[] m_TitleNames;

    public CMainPageBase[] m_TapPages;

    private int m_SelectedIdx = 0;

    private static CMainTap m_Instance;
        
    public static CMainTap Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameObject.Find("mainUiManager").GetComponent<CMainTap>();
            }
            return m_Instance;
        }
    }
    // Use this for initialization
    void Start ()
    {
        // Tab 0 is selected at start, which calls SetVisible on each page.
        SetChecked(0);
    }

    void SetChecked(int idx)
    {
        m_SelectedIdx = idx; 

        // The loop length comes from m_TitleBacks, so m_TitleNames and m_TapPages need at least as
        // many entries.
        for(int i=0;i<m_TitleBacks.Length;++i)
        {
            bool bischecked = i == idx;
            m_TitleBacks[i].SetActive(bischecked);
            m_TitleNames[i].SetActive(bischecked);
            m_TapPages[i].SetVisible(bischecked);
        }
    }
    public void OnSkillChecked(int idx)
    {
        SetChecked(idx);
    }

    public void CalPrice()
    {
        m_TapPages[m_SelectedIdx].CalPrice();
    }

    public void Invalidate()
    {
        m_TapPages[m_SelectedIdx].Invalidate();
        CalPrice();
    }

    public void Init()
    {
        // Each Instance getter is read here so its cached lookup by object name is filled before
        // the pages initialize.
        CSkillPage skillPage = CSkillPage.Instance;
        CEquipPage equipPage = CEquipPage.Instance;
        CArtifactPage artifactPage = CArtifactPage.Instance;
        CSpecialPage specialPage = CSpecialPage.Instance;

        for(int i=0;i< m_TapPages.Length;++i)
        {
            m_TapPages[i].Init();
        }

        m_TapPages[m_SelectedIdx].Invalidate();

    }

    public void Tick()
    {
        m_TapPages[m_SelectedIdx].Tick();
    }
}
