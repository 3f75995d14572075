/*
 * Options popup. Show copies the saved option flags into the toggles, and each toggle click writes
 * its flag back, applies the helmet or music side effect and saves. It also switches the language
 * between Korean and English and opens the quit or chapter selection popups.
 */
using UnityEngine;
using UnityEngine.UI;

public class COptionPopup : CPopupBase
{

    public Button m_QuitBtn;

    public Toggle[] m_Toggles;


    public Text m_LangeageText;


    void Start()
    {
        

       
    }

    public void OnToggle(int idx)
    {
        // The toggle index is used directly as the option index, so m_Toggles must follow the
        // order of the game's option array.
        CGameInfo.Instance.m_GameOptions[idx] = m_Toggles[idx].isOn;

        if (idx == (int)CGameInfo.eOption.HELMET)
        {
            CGameInfo.Instance.SetHead();
        }

        if( idx== (int)CGameInfo.eOption.BGM)
        {
            // A cleared BGM flag plays the current map theme's music, and a set flag stops it.
            if(!CGameInfo.Instance.m_GameOptions[idx])
                CSoundManager.Instance.PlayBGM(CMapBuilder.Instance.m_Theme);
            else
                CSoundManager.Instance.StopBGM();
        }

        CGameInfo.Instance.Save();
    }




    public void OnQuitBtn()
    {
        CPopupManager.Instance.Show(CPopupManager.eType.QUIT);
    }

    public void OnGoToTitleClick()
    {
        CPopupManager.Instance.Show(CPopupManager.eType.SELECTCHAPTER);
    }

    public void OnLanguageClick()
    {
        // Any language other than kr switches to kr, so the button alternates between the two.
        if (CGameInfo.Instance.m_LanguageType == CGameInfo.eLanguageType.kr)
            CGameInfo.Instance.m_LanguageType = CGameInfo.eLanguageType.en;
        else
            CGameInfo.Instance.m_LanguageType = CGameInfo.eLanguageType.kr;

        CUIManager.Instance.ChangeLanguage();

        CGameInfo.Instance.Save();
    }

    public override void Show()
    {
        for (int i = 0; i < m_Toggles.Length; i++)
        {
            m_Toggles[i].isOn = CGameInfo.Instance.m_GameOptions[i];

        }

        // The quit button is hidden on iPhone and shown on every other platform.
        m_QuitBtn.gameObject.SetActive(Application.platform != RuntimePlatform.IPhonePlayer);

        base.Show();
    }
}
