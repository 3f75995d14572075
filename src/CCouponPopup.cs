/*
 * Redeems a typed coupon code. OnOkClick removes spaces, picks one of two endpoints depending on
 * whether the code is 16 characters long, shows the loading popup and starts the GetOnceList
 * coroutine. The coroutine posts the user name and the upper-cased code, then parses a reply of
 * the form "type" or "type,count". DecodeCoupon applies the matching reward or error message, logs
 * the result, saves and refreshes the UI.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class CCouponPopup : CPopupBase
{
	public InputField m_Input;

	private string m_Text = string.Empty;
	private string m_URL = string.Empty;

	private void Start()
	{

	}

	private void Update()
	{

	}

	public override void Show()
	{
		base.Show();
		m_Input.text = string.Empty;
	}

	public void OnOkClick()
	{
		// An empty field is ignored, so the popup stays open.
		if (m_Input.text.Length == 0)
			return;

		// Spaces are stripped before the length check. For example, "ABCD EFGH IJKL MNOP" becomes
		// 16 characters and goes to the once-list endpoint.
		m_Text = m_Input.text.Replace(" ", string.Empty);

		if (m_Text.Length == 16)
		{
            m_URL = "http://www.game.example/coupon_once_list.php";
        }
		else
		{
			m_URL = "http://www.game.example/coupon_list.php";
		}

        CLoadingPopup.Instance.Show();
		// The coroutine is started by its name string, so renaming GetOnceList stops this call
		// from finding it.
		StartCoroutine("GetOnceList");
	}

	/// <summary>
	/// A negative type is an error shown by key. Types 0-2 and 7 add count to a currency, 8 sets
	/// MaxOpendMapIdx to count, and 9 adds money. Unknown types grant nothing but are still logged
	/// and saved.
	/// </summary>
	public void DecodeCoupon(int type, int count)
	{
		CLoadingPopup.Instance.Hide();

		Hide();
		switch(type)
		{
			case -1:	//유효하지 않은 쿠폰
				CPopupManager.Instance.ShowNormal("couponerror1", null);
				break;
			case -2:
				CPopupManager.Instance.ShowNormal("couponerror0", null);
				break;
			case 0:
				CGameInfo.Instance[CGameInfo.eGoodsType.GEM] += count;
				string gemMessage = string.Format(CResourceManager.Instance["uistring"]["gemreward"], count);
				CPopupManager.Instance.ShowDebug(gemMessage, null);
				break;
			case 1:
				CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] += count;
				string runeMessage = string.Format(CResourceManager.Instance["uistring"]["runereward"], count);
				CPopupManager.Instance.ShowDebug(runeMessage, null);
				break;
			case 2:
				CGameInfo.Instance[CGameInfo.eGoodsType.ENHANCESTONE] += count;
				string stoneMessage = string.Format(CResourceManager.Instance["uistring"]["stonereward"], count);
				CPopupManager.Instance.ShowDebug(stoneMessage, null);
				break;
			case 3:
				// For flags, a positive count grants and a count of zero grants nothing but still
				// shows the message. A negative count revokes, saves and returns early, skipping
				// the result log, the message and the UI refresh.
				if (count > 0)
				{
					CGameInfo.Instance.m_bIsHaveAutoSpider = true;
				}
				else if (count < 0)
				{
					CGameInfo.Instance.m_bIsHaveAutoSpider = false;
					CGameInfo.Instance.Save();
					return;
				}
				CPopupManager.Instance.ShowNormal("spiderreward", null);
				break;
			case 4:
				if (count > 0)
				{
					CGameInfo.Instance.m_bIsHaveClip = true;
				}
				else if (count < 0)
				{
					CGameInfo.Instance.m_bIsHaveClip = false;
					CGameInfo.Instance.Save();
					return;
				}
				CPopupManager.Instance.ShowNormal("autoskillreward", null);
				break;
			case 5:
                // Random.Range(0, 5) yields 0..4, cast straight to an eGrade value.
                CPetInfo pet = CItemFactory.CreatePet((CGameInfo.eGrade)UnityEngine.Random.Range(0, 5));
				CPopupManager.Instance.ShowDebug(
					string.Format(CResourceManager.Instance["uistring"]["petreward"], CDataManager.GetNameWithGrade(CDataManager.GetPetName(pet), pet.m_Grade)), null);
				CGameInfo.Instance.AddPet(pet);
				break;
			case 6:
				CGameInfo.Instance.AddFellow(CItemFactory.CreateFellow());
				CPopupManager.Instance.ShowNormal("fellowreward", null);
				break;
			case 7:
				CGameInfo.Instance[CGameInfo.eGoodsType.REBIRTHPOINT] += count;
				break;
			case 8:
				CGameInfo.Instance.MaxOpendMapIdx = count;
				break;
			case 9:
				CGameInfo.Instance[CGameInfo.eGoodsType.MONEY] += count;
				break;
		}

		CFireBaseManager.Instance.SendLog("coupon_result", CGoogleManager.Instance.GetID(), type.ToString());
        
		CGameInfo.Instance.Save();
		CUIManager.Instance.Invalidate();
	}

	IEnumerator GetOnceList()
	{
		WWWForm form = new WWWForm();
		CFireBaseManager.Instance.SendLog("coupon_try", CGoogleManager.Instance.GetID(), m_Text.ToUpper());

		form.AddField("user_id", CGoogleManager.Instance.GetName());
		Debug.Log(m_Text.ToUpper());
		form.AddField("check_code", m_Text.ToUpper());
		Debug.Log(m_URL);
		Debug.Log(m_Text);
		WWW www = new WWW(m_URL, form);
		yield return www;

		// WWW reports success as a null or empty error.
		if (www.error == null || www.error.Length == 0)
		{
			// For example, "0,50" gives type 0 and param 50, which adds 50 gems. "-1" alone leaves
			// param at 0, and three or more parts also leave it at 0. Convert.ToInt32 throws on
			// non-numeric parts.
			string[] split = www.text.Split(',');
			int type = Convert.ToInt32(split[0]);
			int param = 0;

			if (split.Length == 2)
				param = Convert.ToInt32(split[1]);

			DecodeCoupon(type, param);

			Debug.Log("text = " + www.text);
		}
		else
		{
			// On failure the code is logged, and both the loading popup and this popup close
			// without a message.
			CFireBaseManager.Instance.SendLog("coupon_error", CGoogleManager.Instance.GetID(), m_Text.ToUpper());
			CLoadingPopup.Instance.Hide();
			Hide();
        }
	}
}
