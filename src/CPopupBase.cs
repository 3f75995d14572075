/*
 * Base for popups. Show activates the object and sets its x position to 0. Hide hands the popup to
 * CPopupManager, while HideForPopupManager deactivates it, moves it far off screen and runs the
 * HideEvent hook. The remaining virtual overloads are empty defaults for subclasses to fill in.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CPopupBase : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    public virtual void ShowGetRingPopup(CRingInfo gear)
    {
    }

    public virtual void ShowDebug(string str, Action callback)
    {

    }
    public virtual void Show(string key, System.Action callback)
    {

    }

    public virtual void Show(string key)
    {

    }

    public virtual void Show()
    {
        gameObject.SetActive(true);

        transform.localPosition = new Vector3(0, transform.localPosition.y);
    }

    public virtual bool bIsResponseBackEvent()
    {
        return true;
    }

    public virtual void Hide()
    {
        CPopupManager.Instance.Hide(this);
    }
    

    public void OnQuitOkBtnClick()
    {
        // Saves before quitting so the current progress is written first.
        CGameInfo.Instance.Save();
        Application.Quit();
    }
    public void OnCancel()
    {
        Hide();
    }



    public void HideForPopupManager()
    {
        gameObject.SetActive(false);

        // Only x changes while y is kept; Show later sets x back to 0.
        transform.localPosition = new Vector3(-10000, transform.localPosition.y);
        HideEvent();
    }

    public virtual void HideEvent()
    {

    }

    public virtual void ShowBox(CGearInfo gear)
    {

    }

    public virtual void ShowGetPopup(CGearInfo gear)
    {

    }

    public virtual void ShowBox(CGearInfo.eGearType type)
    {

    }

    public void OnEldanixBtnClick()
    {
        Application.OpenURL("http://developer-one.example");
    }

    public void OnNorsarioBtnClick()
    {
        Application.OpenURL("http://developer-two.example");
    }

    public virtual void Show(List<adItem> data)
    {

    }
}
