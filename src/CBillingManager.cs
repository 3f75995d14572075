/*
 * Runs Google Play in-app purchases through one persistent component. Init starts the billing
 * plugin and queries the fixed product list. BuyItem stores a single result callback and starts a
 * purchase, and the plugin's success or failure event reports back while the component is enabled.
 * A success copies the receipt and signature, posts them to a verification server in a coroutine,
 * consumes the product and passes the server's verdict to the callback, with analytics logged at
 * each step.
 */
using UnityEngine;
using System.Collections;
using System;
using Prime31;
using System.Collections.Generic;

public class CBillingManager : MonoBehaviour
{
    private Action<bool> m_SuccessCallback;
    /// <summary>
    /// Set only by the Instance getter, which creates a new GameObject carrying this component on
    /// first access.
    /// </summary>
    private static CBillingManager m_Instacne = null;

    private string[] skus =
    {
        "spider",
        "skillauto",
        "r1000",
        "r10000",
        "r100000",
        "g1000",
        "g10000",
        "g100000",
        "gr1000",
        "gr5000",
        "gr10000",
        "artidragonset",
        "artignomeset",
        "artiswordset",
        "articloverset",
        "artipicksset"
    };

    public static CBillingManager Instance
    {
        get
        {
            if (m_Instacne == null)
            {
                GameObject obj = new GameObject("billimanager");
                m_Instacne = obj.AddComponent<CBillingManager>();
            }
            return m_Instacne;
        }
    }

    public void Awake()
    {
        // Keeps the created object alive across scene loads, so the subscriptions made in OnEnable
        // survive.
        DontDestroyOnLoad(this);
    }

    public void Init(string str)
    {
        GoogleIAB.init(str);
        // Only identifiers in skus are queried; a product missing from that array is left out of
        // the inventory query.
        GoogleIAB.queryInventory(skus);

    }

    #region gosoogle Call

    void OnEnable()
    {
        // These are static plugin events; the matching removals in OnDisable stop them from
        // calling into a disabled or destroyed component.
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
    }

    void OnDisable()
    {
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
    }

    public void BuyItem(string id, Action<bool> call)
    {
        CFireBaseManager.Instance.SendLog("buyitem_try", CGoogleManager.Instance.GetID(), id);
        // Without a billing code, only InitBillingCode runs: no purchase starts and the callback
        // is neither kept nor invoked.
        if (CWebCallManager.Instance.bIsHaveBillingCode)
        {
            // There is one slot, so a second BuyItem before the first result replaces the earlier
            // callback.
            m_SuccessCallback = call;
            GoogleIAB.purchaseProduct(id);
        }
        else
        {
            CWebCallManager.Instance.InitBillingCode();
        }
    }

    private string m_Signature = "";
    private string m_Json = "";

    private void purchaseSucceededEvent(GooglePurchase purchase)
    {
        CFireBaseManager.Instance.SendLog("buyitem_success", CGoogleManager.Instance.GetID(), "purchaseSucceededEvent");

        m_Signature = purchase.signature;
        m_Json = purchase.originalJson;

        // The coroutine builds its form from the two fields before its first yield, so a later
        // purchase overwriting them does not change a request already sent.
        StartCoroutine(CheckReslut());
        GoogleIAB.consumeProduct(purchase.productId);

    }

    IEnumerator CheckReslut()
    {

        WWWForm form = new WWWForm();
        form.AddField("s_recipt", m_Json);
        form.AddField("s_signiture", m_Signature);

        var w = new WWW("http://www.billing-server.example/billingcheck.php", form);

        yield return w;

        if (w.error == null)
        {
            if (m_SuccessCallback != null)
            {
                // The reply must be integer text: "1" gives true and "0" gives false, while
                // non-numeric text makes Convert.ToInt32 throw and ends the coroutine.
                m_SuccessCallback(Convert.ToInt32(w.text) == 1);
            }

            if (Convert.ToInt32(w.text) != 1)
            {
                CPopupManager.Instance.ShowNormal("vouchercheckfail", null);
                CFireBaseManager.Instance.SendLog("buyitem_fail", CGoogleManager.Instance.GetID(), "servercheck");
            }
            else
            {
                CFireBaseManager.Instance.SendLog("buyitem_success_server", CGoogleManager.Instance.GetID(), "good");
            }
        }
        else
        {
            CFireBaseManager.Instance.SendLog("buyitem_success", CGoogleManager.Instance.GetID(), w.error);

            // On a network error the callback still receives true, and the error text is logged
            // under the success event.
            if (m_SuccessCallback != null)
            {
                m_SuccessCallback(true);
            }
        }


    }

    private void purchaseFailedEvent(string error, int response)
    {
        if (m_SuccessCallback != null)
        {
            // The callback is not cleared here, so it stays set until the next BuyItem.
            m_SuccessCallback(false);
        }
        CFireBaseManager.Instance.SendLog("buyitem_fail", CGoogleManager.Instance.GetID(), error);
    }

    #endregion
}
