/*
 * One row in the free shop list. SetData keeps the adItem and shows its Name and Introduce. A
 * click passes the item's AppKey to csCrossShock.Get_Click and logs the displayed name.
 */
using UnityEngine;
using UnityEngine.UI;

public class CFreeShopItem : MonoBehaviour
{
	public Text m_NameText;
	public Text m_ExplainText;
	
	adItem m_Info;

	// Use this for initialization
	void Start()
	{

	}

	public void SetData(adItem info)
	{
		m_Info = info;
        m_NameText.text = info.Name;
		m_ExplainText.text = info.Introduce;
	}

	public void OnSendClick()
	{
		csCrossShock.Instance.Get_Click(m_Info.AppKey);
		CFireBaseManager.Instance.SendLog("freeshop_click", CGoogleManager.Instance.GetID(), m_NameText.text);
	}
}
