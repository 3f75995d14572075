/*
 * Runs the real-money shop page. OnClick maps a button index to a product id and gives
 * CBillingManager a callback that grants the purchase. Each callback does nothing when its flag is
 * false. On success it adds currency, artifacts or a one-time unlock to CGameInfo, shows a message
 * and saves. Init and Invalidate pass through to the CShopItem children, which hide one-time
 * products that are already owned.
 */
using UnityEngine;
using UnityEngine.UI;
public class CCashPage : CShopPageBase
{
    /// <summary>
    /// Filled in Init from active children only; Invalidate needs Init to have run first, because
    /// the loop reads m_Items.Length.
    /// </summary>
    CShopItem[] m_Items;
    void Start()
    {
    }
    public override void Init()
    {
        m_Items = GetComponentsInChildren<CShopItem>();

        for(int i=0;i< m_Items.Length;i++)
        {
            m_Items[i].Init();
        }
    }
    public override void Invalidate()
    {
        for (int i = 0; i < m_Items.Length; i++)
        {
            m_Items[i].Invalidate();
        }
    }
    /// <summary>
    /// Overrides the base with no work, so calling CalPrice on this page changes nothing.
    /// </summary>
    public override void CalPrice()
    {
    }
    /// <summary>
    /// value is the button index 0 to 15; any other value starts no purchase but still reaches the
    /// UI refresh at the end.
    /// </summary>
    public void OnClick(int value)
    {
        Debug.Log(value.ToString());
        switch (value)
        {
            case 0:
            CBillingManager.Instance.BuyItem("spider", SpiderEndCallback);
            break;
            case 1:
            CBillingManager.Instance.BuyItem("skillauto", SkillAuto);
            break;
            case 2:
            CBillingManager.Instance.BuyItem("r1000", R1000);
            break;
            case 3:
            CBillingManager.Instance.BuyItem("r10000", R10000);
            break;
            case 4:
            CBillingManager.Instance.BuyItem("r100000", R100000);
            break;
            case 5:
            CBillingManager.Instance.BuyItem("g1000", G1000);
            break;
            case 6:
            CBillingManager.Instance.BuyItem("g10000", G10000);
            break;
            case 7:
            CBillingManager.Instance.BuyItem("g100000", G100000);
            break;

            case 8:
            CBillingManager.Instance.BuyItem("gr1000", GR1000);
            break;
            case 9:
            CBillingManager.Instance.BuyItem("gr5000", GR5000);
            break;
            case 10:
            CBillingManager.Instance.BuyItem("gr10000", GR10000);
            break;

            case 11:
                // Each artifact set adds five artifacts, so the purchase is refused before billing
                // when there is no room for all five. Example: 46 owned with a maximum of 50 gives
                // 51 > 50, so the popup shows and the method returns, skipping the UI refresh
                // below; with 45 owned it goes ahead.
                if(CGameInfo.Instance.m_ArtiList.Count + 5 > CGameInfo.Instance.MaxArtiCount)
                {
                    CPopupManager.Instance.ShowNormal("needmoreartispacelabel");
                    return;
                }
            CBillingManager.Instance.BuyItem("artidragonset", ArtiSet0);
            break;
            case 12:
                if(CGameInfo.Instance.m_ArtiList.Count + 5 > CGameInfo.Instance.MaxArtiCount)
                {
                    CPopupManager.Instance.ShowNormal("needmoreartispacelabel");
                    return;
                }
            CBillingManager.Instance.BuyItem("artignomeset", ArtiSet1);
            break;
            case 13:
                if(CGameInfo.Instance.m_ArtiList.Count + 5 > CGameInfo.Instance.MaxArtiCount)
                {
                    CPopupManager.Instance.ShowNormal("needmoreartispacelabel");
                    return;
                }
            CBillingManager.Instance.BuyItem("artiswordset", ArtiSet2);
            break;
            case 14:
                if(CGameInfo.Instance.m_ArtiList.Count + 5 > CGameInfo.Instance.MaxArtiCount)
                {
                    CPopupManager.Instance.ShowNormal("needmoreartispacelabel");
                    return;
                }
            CBillingManager.Instance.BuyItem("articloverset", ArtiSet3);
            break;
            case 15:
                if(CGameInfo.Instance.m_ArtiList.Count + 5 > CGameInfo.Instance.MaxArtiCount)
                {
                    CPopupManager.Instance.ShowNormal("needmoreartispacelabel");
                    return;
                }
            CBillingManager.Instance.BuyItem("artipicksset", ArtiSet4);
            break;

        }
        // Runs right after BuyItem returns, for every case that gets this far, whatever the
        // purchase result.
        CUIManager.Instance.Invalidate();
    }
    /// <summary>
    /// ArtiSet0 to ArtiSet4 share one pattern: on success they add five artifacts of one type, each
    /// created with the argument 5, show the matching label and save.
    /// </summary>
    public void ArtiSet0(bool bisok)
    {
        if(!bisok)
            return;
        // The space check in OnClick ran before billing, so all five are added here with no
        // further check.
        for(int i=0; i< 5; i++)
        {
            CGameInfo.Instance.AddArtifact(CItemFactory.CreateArtifact(CArtifactBase.eArtifactType.SCALE, 5));
        }
        CPopupManager.Instance.ShowNormal("getdragonlabel");
        CGameInfo.Instance.Save();
    }
    public void ArtiSet1(bool bisok)
    {
        if(!bisok)
            return;
        for(int i=0; i< 5; i++)
        {
            CGameInfo.Instance.AddArtifact(CItemFactory.CreateArtifact(CArtifactBase.eArtifactType.WHEEL, 5));
        }
        CPopupManager.Instance.ShowNormal("getwheellabel");
        CGameInfo.Instance.Save();
    }
    public void ArtiSet2(bool bisok)
    {
        if(!bisok)
            return;
        for(int i=0; i< 5; i++)
        {
            CGameInfo.Instance.AddArtifact(CItemFactory.CreateArtifact(CArtifactBase.eArtifactType.SWORD, 5));
        }
        CPopupManager.Instance.ShowNormal("getswordlabel");
        CGameInfo.Instance.Save();
    }
    public void ArtiSet3(bool bisok)
    {
        if(!bisok)
            return;
        for(int i=0; i< 5; i++)
        {
            CGameInfo.Instance.AddArtifact(CItemFactory.CreateArtifact(CArtifactBase.eArtifactType.CLOVER, 5));
        }
        CPopupManager.Instance.ShowNormal("getcloverlabel");
        CGameInfo.Instance.Save();
    }
    public void ArtiSet4(bool bisok)
    {
        if(!bisok)
            return;
        for(int i=0; i< 5; i++)
        {
            CGameInfo.Instance.AddArtifact(CItemFactory.CreateArtifact(CArtifactBase.eArtifactType.PICKAX, 5));
        }
        CPopupManager.Instance.ShowNormal("getpickslabel");
        CGameInfo.Instance.Save();
    }
    /// <summary>
    /// Grants both currencies, 50 runes and 200 gems; the message takes the rune count and the gem
    /// literal as its two arguments.
    /// </summary>
    public void GR1000(bool bisok)
    {
        if(bisok)
        {
            int count = 50;
            CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] += count;
            // The gem amount passed here is a literal that matches the value added two lines
            // below, so the two must be changed together.
            string str = string.Format(CResourceManager.Instance["uistring"]["rewardrunandgem"], count, 200);
            count = 200;
            CGameInfo.Instance[CGameInfo.eGoodsType.GEM]+=count;

            CPopupManager.Instance.ShowDebug(str);
            CGameInfo.Instance.Save();
        }
    }
    /// <summary>
    /// Same pattern with 300 runes and 1200 gems.
    /// </summary>
    public void GR5000(bool bisok)
    {
        if(bisok)
        {
            int count = 300;
            CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] += count;
            string str = string.Format(CResourceManager.Instance["uistring"]["rewardrunandgem"], count, 1200);
            count = 1200;
            CGameInfo.Instance[CGameInfo.eGoodsType.GEM]+=count;

            CPopupManager.Instance.ShowDebug(str);
            CGameInfo.Instance.Save();
        }
    }
    /// <summary>
    /// Same pattern with 750 runes and 2600 gems.
    /// </summary>
    public void GR10000(bool bisok)
    {
        if(bisok)
        {
            int count = 750;
            CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] += count;
            string str = string.Format(CResourceManager.Instance["uistring"]["rewardrunandgem"], count, 2600);
            count = 2600;
            CGameInfo.Instance[CGameInfo.eGoodsType.GEM]+=count;

            CPopupManager.Instance.ShowDebug(str);
            CGameInfo.Instance.Save();
        }
    }
    /// <summary>
    /// One-time unlock: setting the owned flag makes the CShopItem of type SPIDER hide itself on
    /// its next Invalidate.
    /// </summary>
    public void SpiderEndCallback(bool bisok)
    {
        if(bisok)
        {
            CGameInfo.Instance.m_bIsHaveAutoSpider = true;
            CUIManager.Instance.Invalidate();

            CGameInfo.Instance.Save();
        }
    }
    /// <summary>
    /// One-time unlock of the clip; the flag also shows the auto-upgrade toggle on the skill page
    /// and lets CSkillPage.CheckAutoUpgrade act.
    /// </summary>
    public void SkillAuto(bool bisok)
    {
        if(bisok)
        {
            CGameInfo.Instance.m_bIsHaveClip = true;
            CUIManager.Instance.Invalidate();
            CUIManager.Instance.SetClip();;

            CGameInfo.Instance.Save();
        }
    }
    /// <summary>
    /// R1000, R10000 and R100000 add 50, 750 and 10000 runes and show that count in the runereward
    /// message.
    /// </summary>
    public void R1000(bool bisok)
    {
        if(bisok)
        {
            int count = 50;
            CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] += count;

            string str = string.Format(CResourceManager.Instance["uistring"]["runereward"], count);
            CPopupManager.Instance.ShowDebug(str);
            CGameInfo.Instance.Save();
        }
    }
    public void R10000(bool bisok)
    {
        if(bisok)
        {
            int count = 750;
            CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] += count;

            string str = string.Format(CResourceManager.Instance["uistring"]["runereward"], count);
            CPopupManager.Instance.ShowDebug(str);

            CGameInfo.Instance.Save();
        }
    }
    public void R100000(bool bisok)
    {
        if(bisok)
        {
            int count = 10000;
            CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] += count;
            string str = string.Format(CResourceManager.Instance["uistring"]["runereward"], count);

            CPopupManager.Instance.ShowDebug(str);
            CGameInfo.Instance.Save();
        }
    }

    /// <summary>
    /// G1000, G10000 and G100000 add 200, 2600 and 34000 gems and show that count in the gemreward
    /// message.
    /// </summary>
    public void G1000(bool bisok)
    {
        if(bisok)
        {
            int count = 200;
            CGameInfo.Instance[CGameInfo.eGoodsType.GEM] += count;
            string str = string.Format(CResourceManager.Instance["uistring"]["gemreward"], count);

            CPopupManager.Instance.ShowDebug(str);
            // Save runs only on success and after the currency change, so this callback writes
            // nothing for a failed purchase.
            CGameInfo.Instance.Save();
        }
    }
    public void G10000(bool bisok)
    {
        if(bisok)
        {
            int count = 2600;
            CGameInfo.Instance[CGameInfo.eGoodsType.GEM] += count;
            string str = string.Format(CResourceManager.Instance["uistring"]["gemreward"], count);

            CPopupManager.Instance.ShowDebug(str);
            CGameInfo.Instance.Save();
        }
    }
    public void G100000(bool bisok)
    {
        if(bisok)
        {
            int count = 34000;
            CGameInfo.Instance[CGameInfo.eGoodsType.GEM] += count;
            string str = string.Format(CResourceManager.Instance["uistring"]["gemreward"], count);
            CPopupManager.Instance.ShowDebug(str);

            CGameInfo.Instance.Save();
        }
    }
}
