/*
 * Keeps an ordered list of the open popups, where the last entry is the topmost. Popup objects are
 * taken from m_Items by their eType value. Showing a popup moves it to the end of the list and
 * turns on the GraphicRaycaster in m_Controller. Hiding removes it and turns the raycaster off
 * once the list is empty. On iPhone and Android, the Escape/back key closes the topmost popup that
 * accepts back events, and opens the QUIT popup when none does.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CPopupManager : MonoBehaviour
{
    /// <summary>
    /// Each value is the index of its popup in m_Items, so the inspector array must follow this
    /// order.
    /// </summary>
    public enum eType
    {
        OPTION = 0,
        NORMAL,
        BOXPOPUP,
        KINGS,
        CREDIT,
        COUPON,
        ACHIEVEMENT,
        GETITEM,
        QUIT,
        SELECTCHAPTER,
        FREESHOP,
        CHATTING,
        DIVE,
    }

    #region singletone
    public static CPopupManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameObject.Find("popups").GetComponent<CPopupManager>();
            }
            return m_Instance;
        }
    }
    #endregion


    /// <summary>
    /// Kept in opening order; the back key walks it from the end.
    /// </summary>
    private List<CPopupBase> m_ShowPopup = new List<CPopupBase>();
    public GraphicRaycaster m_Controller = null;
    public CPopupBase[] m_Items = null;
    private static CPopupManager m_Instance = null;


    void Start()
    {
        // Input to the popup layer starts disabled, since no popup is open yet.
        m_Controller.enabled = false;
    }

    /// <summary>
    /// Hides every popup directly, without touching the open list or the raycaster.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < m_Items.Length; ++i)
        {
            m_Items[i].Hide();
        }
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (!CheckBackKey())
                {
                    Show(eType.QUIT);
                }
            }
        }
    }

    #region get popups

    /// <summary>
    /// The ring popup turns on input but is not added to the open list, so the back key and Hide's
    /// empty check do not count it.
    /// </summary>
    public void ShowGetRingPopup(CRingInfo ring)
    {
        m_Items[(int)eType.GETITEM].ShowGetRingPopup(ring);
        m_Controller.enabled = true;
    }

    /// <summary>
    /// Follows the same steps as ShowNormal and puts the NORMAL popup at the end, but calls its
    /// ShowDebug.
    /// </summary>
    public void ShowDebug(string str, System.Action callback = null)
    {
        for (int i = 0; i < m_ShowPopup.Count; ++i)
        {
            if (m_ShowPopup[i] == m_Items[(int)eType.NORMAL])
            {
                m_ShowPopup.Remove(m_Items[(int)eType.NORMAL]);
            }
        }
        m_ShowPopup.Add(m_Items[(int)eType.NORMAL]);
        m_Controller.enabled = true;
        m_Items[(int)eType.NORMAL].ShowDebug(str, callback);
    }


    public void ShowNormal(string key, System.Action callback = null)
    {
        for (int i = 0; i < m_ShowPopup.Count; ++i)
        {
            if (m_ShowPopup[i] == m_Items[(int)eType.NORMAL])
            {
                m_ShowPopup.Remove(m_Items[(int)eType.NORMAL]);
            }
        }
        m_ShowPopup.Add(m_Items[(int)eType.NORMAL]);
        m_Controller.enabled = true;
        m_Items[(int)eType.NORMAL].Show(key, callback);
    }
    #endregion
    /// <summary>
    /// Any earlier entry for this popup is removed first, so repeated shows list it once and at the
    /// top.
    /// </summary>
    public void Show(eType type)
    {
        for (int i = 0; i < m_ShowPopup.Count; ++i)
        {
            if (m_ShowPopup[i] == m_Items[(int)type])
            {
                m_ShowPopup.Remove(m_Items[(int)type]);
            }
        }
        m_ShowPopup.Add(m_Items[(int)type]);
        m_Controller.enabled = true;
        m_Items[(int)type].Show();
    }

    /// <summary>
    /// Scans from the last entry to the first. For example, with [OPTION, NORMAL], if NORMAL
    /// refuses back events and OPTION accepts, OPTION is closed. Returns false only when no open
    /// popup accepts.
    /// </summary>
    bool CheckBackKey()
    {
        for (int i = 0; i < m_ShowPopup.Count; ++i)
        {
            int idx = m_ShowPopup.Count - 1 - i;
            if (m_ShowPopup[idx].bIsResponseBackEvent())
            {
                Hide(m_ShowPopup[idx]);
                return true;
            }
        }
        return false;
    }

    public void HideAll()
    {
        for (int i = 0; i < m_ShowPopup.Count; ++i)
        {
            m_ShowPopup[i].HideForPopupManager();
        }
        m_ShowPopup.Clear();
        m_Controller.enabled = false;
    }

    /// <summary>
    /// Input stays enabled while any tracked popup is still open.
    /// </summary>
    public void Hide(CPopupBase popup)
    {
        m_ShowPopup.Remove(popup);
        m_Controller.enabled = ((m_ShowPopup.Count == 0) ? false : true);
        popup.HideForPopupManager();
    }

    /// <summary>
    /// Shows a notification instead of a popup: the reward text is formatted with the item's name
    /// and grade.
    /// </summary>
    public void ShowGetItem(CGearInfo item)
    {
        string str = string.Format(CResourceManager.Instance["uistring"]["itemreawrd"], CDataManager.GetNameWithGrade(CDataManager.GetGearName(item), item.m_Grade));
        CNotiManager.Instance.AddNoti(str);
    }
    public void ShowBox(CGearInfo.eGearType type)
    {
        // These shows remove an earlier entry first, so repeat calls list the popup once.
        m_Items[(int)eType.BOXPOPUP].ShowBox(type);
        m_ShowPopup.Remove(m_Items[(int)eType.BOXPOPUP]);
        m_ShowPopup.Add(m_Items[(int)eType.BOXPOPUP]);
        m_Controller.enabled = true;
    }
    public void ShowBox(CGearInfo gear)
    {
        m_Items[(int)eType.BOXPOPUP].ShowBox(gear);
        m_ShowPopup.Remove(m_Items[(int)eType.BOXPOPUP]);
        m_ShowPopup.Add(m_Items[(int)eType.BOXPOPUP]);
        m_Controller.enabled = true;
    }
    public void Show(List<adItem> data)
    {
        m_Items[(int)eType.FREESHOP].Show(data);

        m_ShowPopup.Remove(m_Items[(int)eType.FREESHOP]);
        m_ShowPopup.Add(m_Items[(int)eType.FREESHOP]);
        m_Controller.enabled = true;

    }
}
