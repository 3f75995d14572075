using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools the coin, gem, rune and potion pickups. A pickup that reaches the leader is handed back
/// here, and coins, gems and runes are credited to CGameInfo at that moment.
/// </summary>
public class CGoodsManager : MonoBehaviour
{
    #region single-tone
    public static CGoodsManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject temp = new GameObject("GoodsManager");
                m_Instance = temp.AddComponent<CGoodsManager>();
            }
            return m_Instance;
        }
    }
    #endregion
    private static CGoodsManager m_Instance = null;

    List<CGoodsBase> m_Coins = new List<CGoodsBase>();
    List<CGemObj> m_Gems = new List<CGemObj>();
    List<CPotionObj> m_Potions = new List<CPotionObj>();

    void Awake()
    {
        // Made ahead, so the pickups have run Start before the first one is dropped.
        for (int i = 0; i < 20; ++i)
        {
            Make(m_Coins, "coin");
            Make(m_Gems, "gem");
            Make(m_Potions, "potion");
        }
    }

    T Make<T>(List<T> pool, string objName) where T : CGoodsBase
    {
        GameObject obj = new GameObject(objName);
        obj.transform.SetParent(transform);
        obj.AddComponent<SpriteRenderer>();
        T goods = obj.AddComponent<T>();
        goods.Init();
        pool.Add(goods);
        return goods;
    }

    T Get<T>(List<T> pool, string objName) where T : CGoodsBase
    {
        T goods = pool.Find(x => !x.m_bIsCreated);
        if (goods == null)
            goods = Make(pool, objName);
        goods.m_bIsCreated = true;
        return goods;
    }

    public void CreateCoin(Vector2 pos, int money, float speed)
    {
        // Bigger amounts get a bigger, more colourful coin: one step per digit.
        Get(m_Coins, "coin").Create(pos, money, (int)speed, money.ToString().Length - 1);
    }

    public void CreateGems(Vector2 pos, int count, float speed, CGemObj.eGemType type)
    {
        for (int i = 0; i < count; ++i)
            Get(m_Gems, "gem").Create(pos, 1, (int)speed, 0, type);
    }

    public void CreatePotions(Vector2 pos, float speed, CPotionObj.ePotionType type)
    {
        Get(m_Potions, "potion").Create(pos, (int)speed, type);
    }

    public void RemoveCoin(CGoodsBase coin)
    {
        CGameInfo.Instance[CGameInfo.eGoodsType.MONEY] += coin.m_Amount;
        CDivePopup.Instance.PlusMoney(coin.m_Amount);
        coin.m_bIsCreated = false;
    }

    public void RemoveGem(CGemObj gem)
    {
        CGameInfo.Instance[CGameInfo.eGoodsType.GEM] += gem.m_Amount;
        CDivePopup.Instance.PlusGem(gem.m_Amount);
        gem.m_bIsCreated = false;
    }

    public void RemoveRune(CGemObj rune)
    {
        CGameInfo.Instance[CGameInfo.eGoodsType.RUNE] += rune.m_Amount;
        CDivePopup.Instance.PlusRune(rune.m_Amount);
        rune.m_bIsCreated = false;
    }

    // Potions and boxes have applied their effect before they come back.
    public void RemovePotion(CPotionObj potion)
    {
        potion.m_bIsCreated = false;
    }

    public void RemoveSuperPotion(CPotionObj potion)
    {
        potion.m_bIsCreated = false;
    }

    public void RemoveBox(CBoxObj box)
    {
        box.m_bIsCreated = false;
    }

    /// <summary>
    /// A new game hides every pickup still on the ground and takes it back.
    /// </summary>
    public void Reset()
    {
        List<CGoodsBase> all = new List<CGoodsBase>(m_Coins);
        all.AddRange(m_Gems);
        all.AddRange(m_Potions);
        for (int i = 0; i < all.Count; ++i)
        {
            all[i].Reset();
            all[i].m_bIsCreated = false;
        }
    }
}
