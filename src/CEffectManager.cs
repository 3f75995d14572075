/*
 * Pools visual effects and reuses them in round-robin order. Init must run before any Create call.
 * It builds one list of particle effects and one of animation effects per key in the
 * particleeffect and anieffect tables, sized by each key's maxcount, parks them at a far-off x
 * position, and makes 30 damage-number objects. Each Create call takes the object at the key's
 * current index and advances it, wrapping to 0, so the oldest instance is reused even if still
 * playing. CreateParticleEffect and both damage-number calls do nothing while the dive popup is
 * shown or low mode is on.
 */
using UnityEngine;
using System.Collections.Generic;

public class CEffectManager : MonoBehaviour
{
    static CEffectManager m_Instance;
    public GameObject m_DamageNumberPrefab;

    /// <summary>
    /// Holds the next pool index per key. Keys must match those in the effect dictionaries, or
    /// lookups throw KeyNotFoundException.
    /// </summary>
    Dictionary<string, int> m_CurParticleEffectNumber = new Dictionary<string, int>();
    Dictionary<string, int> m_CurAniEffectNumber = new Dictionary<string, int>();


    /// <summary>
    /// Shared by both damage-number calls, so they draw from one pool of MAX_DAMAGENUMBER_COUNT
    /// objects.
    /// </summary>
    private int m_CurDamageNumberMakeNumber;
    private int MAX_DAMAGENUMBER_COUNT = 30;

    List<CDamageNumber> m_DamageNumberList = new List<CDamageNumber>();

    public Dictionary<string, List<CAniClipManager>> m_AniEffectDic = new Dictionary<string, List<CAniClipManager>>();
    public Dictionary<string, List<CHeroParticle>> m_ParticleEffectDic = new Dictionary<string, List<CHeroParticle>>();

    public static CEffectManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameObject.Find("EffectManager").GetComponent<CEffectManager>();
            }
            return m_Instance;
        }
    }

    public void Init()
    {
        int i = CResourceManager.Instance["particleeffect"].m_StringList.Count;
        foreach (var item in CResourceManager.Instance["particleeffect"].m_StringList)
        {
            int max = CResourceManager.Instance["particleeffect"].ToInt(item.Key, "maxcount");
            m_ParticleEffectDic[item.Key] = new List<CHeroParticle>();
            GameObject forload = Resources.Load(CResourceManager.Instance["particleeffect"][item.Key, "prefabs"]) as GameObject;

            m_CurParticleEffectNumber[item.Key] = 0;

            for (int j = 0; j < max; ++j)
            {
                GameObject obj = Object.Instantiate(forload);
                obj.transform.SetParent(this.gameObject.transform);
                obj.name = item.Key + "_" + j;
                CHeroParticle particle = obj.GetComponent<CHeroParticle>();
                particle.Init();
                // Parked at x −8000 until a Create call moves it.
                particle.Pos = new Vector2(-8000, 10);
                m_ParticleEffectDic[item.Key].Add(particle);
            }
        }
        int k = CResourceManager.Instance["anieffect"].m_StringList.Count;

        foreach (var item in CResourceManager.Instance["anieffect"].m_StringList)
        {
            int max = CResourceManager.Instance["anieffect"].ToInt(item.Key, "maxcount");
            m_AniEffectDic[item.Key] = new List<CAniClipManager>();
            m_CurAniEffectNumber[item.Key] = 0;
            for (int j = 0; j < max; ++j)
            {
                GameObject obj = new GameObject();
                CAniClipManager ani = obj.AddComponent<CAniClipManager>();
                obj.transform.SetParent(this.transform);
                obj.transform.localPosition = new Vector3(-10000, 0);
                string str = CResourceManager.Instance["anieffect"][item.Key, "aniclipname"];
                // A value of "0" in the aniclipname column is passed on as an empty string.
                if (str == "0") str = string.Empty;
                ani.PreInstallEX(CResourceManager.Instance["anieffect"][item.Key, "anifilename"], CResourceManager.Instance["anieffect"][item.Key, "anifoldername"], LayerMask.NameToLayer("effect"), "heroeff", j, str);
                obj.name = item.Key + "_" + j;
                m_AniEffectDic[item.Key].Add(ani);
                // Each animation instance is stopped right after setup so it stays idle at its
                // parked position.
                ani.Stop();
            }
        }


        for (int n = 0; n < MAX_DAMAGENUMBER_COUNT; n++)
        {
            GameObject obj = Instantiate(m_DamageNumberPrefab);
            CDamageNumber num = obj.GetComponent<CDamageNumber>();
            // Originy is set once here from CGameManager.AnchorPosY.
            num.Originy = CGameManager.AnchorPosY;
            m_DamageNumberList.Add(obj.GetComponent<CDamageNumber>());
            obj.transform.SetParent(this.transform);
        }
    }

    void Start()
    {

    }

    void Update()
    {
    }

    public CAniClipManager CreateAniEffect(Vector2 pos, string key)
    {
        // The post-increment takes the current slot and then advances, so with a pool of 3,
        // successive calls get slots 0, 1, 2, 0.
        CAniClipManager effect = m_AniEffectDic[key][m_CurAniEffectNumber[key]++];
        if (m_CurAniEffectNumber[key] >= m_AniEffectDic[key].Count) m_CurAniEffectNumber[key] = 0;
        effect.transform.SetParent(this.gameObject.transform);
        effect.transform.localPosition = pos;
        effect.SetSpeed(30);

        // RepeatType 1 plays once and hands the object to AniEndCallback, which parks it again.
        // Any other value loops until Clear is called.
        if (CResourceManager.Instance["anieffect"].ToInt(key, "RepeatType") == 1)
        {
            effect.Play(0, CAniClipManager.RepeatType.STOP, AniEndCallback);
        }
        else
        {
            effect.Play(0, CAniClipManager.RepeatType.REPEAT_FOREAVER);
        }

        return effect;
    }

    public CHeroParticle CreateParticleEffectAndReturn(Vector2 pos, string key)
    {
        // Stops and places the particle but does not play it, so the caller must start it. Unlike
        // CreateParticleEffect, it ignores the dive popup and low mode, yet it still advances the
        // pool index.
        CHeroParticle particle = m_ParticleEffectDic[key][m_CurParticleEffectNumber[key]];
        particle.Stop();

        particle.transform.localPosition = pos;


        m_CurParticleEffectNumber[key]++;
        if (m_CurParticleEffectNumber[key] >= m_ParticleEffectDic[key].Count)
            m_CurParticleEffectNumber[key] = 0;
        return particle;
    }
    public void CreateParticleEffect(Vector2 pos, string key)
    {
        // While the dive popup is shown, or low mode is on, no effect is shown, and the pool index
        // does not advance.
        if (CDivePopup.m_bIsShow == true)
            return;
        if (CGameInfo.Instance.m_GameOptions[(int)CGameInfo.eOption.LOWMODE] == true)
            return;

        CHeroParticle particle = m_ParticleEffectDic[key][m_CurParticleEffectNumber[key]];
        particle.transform.localPosition = pos;
        particle.Play();
        m_CurParticleEffectNumber[key]++;
        if (m_CurParticleEffectNumber[key] >= m_ParticleEffectDic[key].Count)
            m_CurParticleEffectNumber[key] = 0;
    }
    public void CreateMyDamageNumber(Vector2 pos, long num, int speed)
    {
        if (CDivePopup.m_bIsShow == true)
            return;
        if (CGameInfo.Instance.m_GameOptions[(int)CGameInfo.eOption.LOWMODE] == true)
            return;

        m_DamageNumberList[m_CurDamageNumberMakeNumber].CreateMyDamageFont(pos, num, speed);

        m_CurDamageNumberMakeNumber++;
        if (m_CurDamageNumberMakeNumber >= m_DamageNumberList.Count)
            m_CurDamageNumberMakeNumber = 0;
    }
    public void CreateDamageNumber(Vector2 pos, long num, CDamageNumber.eDamageType type)
    {
        if (CDivePopup.m_bIsShow == true)
            return;
        if (CGameInfo.Instance.m_GameOptions[(int)CGameInfo.eOption.LOWMODE] == true)
            return;

        m_DamageNumberList[m_CurDamageNumberMakeNumber].Create(pos, num, type);

        m_CurDamageNumberMakeNumber++;
        if (m_CurDamageNumberMakeNumber >= m_DamageNumberList.Count)
            m_CurDamageNumberMakeNumber = 0;
    }

    void AniEndCallback(GameObject obj)
    {
        Clear(obj);
    }

    /// <summary>
    /// Stops the animation, moves it back to x −10000 and reparents it under this manager, undoing
    /// any parenting a caller gave the effect returned by CreateAniEffect.
    /// </summary>
    public void Clear(GameObject obj)
    {
        obj.GetComponent<CAniClipManager>().Stop();
        obj.transform.localPosition = new Vector3(-10000, 0);
        obj.transform.SetParent(this.transform);
    }
}
