/*
 * Holds the player's whole progress as one lazily created object: currencies, upgrade levels,
 * skill and rebirth levels, map progress, options, and the pet, fellow, ring, artifact, gear and
 * boss lists. Instance creates it. Init builds the boss and gear lists and calls Load, which
 * either reads gd.dat into the fields through ChangeData or, for a new player, writes a first
 * save. ToByteArray and ChangeData share one binary layout field by field, so they must change
 * together. SetHeroStat rebuilds the derived m_Stats table from levels and the index-0 equipped
 * items, and must run again after anything it reads changes; the Equip methods do this. Many
 * numeric fields hold values stored through CUtile.Encoding and are reached through properties and
 * indexers.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gear list slots stay null until Init runs, so ChangeData, SetHeroStat and the gear methods
/// need Init to have run first.
/// </summary>
public class CGameInfo
{
    /// <summary>
    /// Set at the start of Init, before Load runs. Save checks it, so the first Save made by Load
    /// for a new player does not start Init again.
    /// </summary>
    bool m_bIsInited = false;

    /// <summary>
    /// Written as the first int of every save. ChangeData tests the version read from the data, not
    /// this field, and reads pet and artifact sub options and the trailing marker only when that
    /// version is above 2.
    /// </summary>
    public int m_Version = 3;

    public bool m_bIsAgree = false;
    /// <summary>
    /// One int per eAchievement slot (37 of them, STAGE1_REACH to BLOCK4), saved and loaded as raw
    /// ints in index order.
    /// </summary>
    public int[] m_Achievement = new int[37];
    /// <summary>
    /// Saved and loaded as ten raw longs in index order; nothing else in this class reads them.
    /// </summary>
    public long[] m_AdsTimes = new long[10];
    public bool m_bIsHaveClip = false;

    public bool m_bIsHaveAutoSpider = false;

    /// <summary>
    /// Currency amounts indexed by eGoodsType, stored through CUtile.Encoding. Read and write them
    /// only through this[eGoodsType], which also refreshes the UI.
    /// </summary>
    private long[] m_Goods = new long[(int)eGoodsType.MAX];

    public int m_SelectedClipIdx = 0;
    /// <summary>
    /// Upgrade levels per eLevels, stored through CUtile.Encoding; use this[eLevels].
    /// </summary>
    private int[] m_Levels = new int[(int)eLevels.MAX];
    /// <summary>
    /// Kept as short, so the rebirth indexer and the save format both use 16-bit values.
    /// </summary>
    private short[] m_RebirthLevels = new short[(int)eRebirthSkillType.MAX];
    /// <summary>
    /// Skill levels per eSkillType, stored through CUtile.Encoding; use this[eSkillType].
    /// </summary>
    private int[] m_SkillLevels = new int[(int)eSkillType.MAX];

    public eLanguageType m_LanguageType = eLanguageType.kr;

    /// <summary>
    /// For pets, fellows, rings and each gear type, index 0 is the equipped slot. The Equip methods
    /// move the chosen item there, ChangeData clears the flag on every later item, and SetHeroStat
    /// reads only entry 0.
    /// </summary>
    public List<CPetInfo> m_PetList = new List<CPetInfo>();
    public List<CFellowInfo> m_FellowList = new List<CFellowInfo>();
    /// <summary>
    /// One list per CGearInfo.eGearType; the array slots are null until Init fills them. The save
    /// code writes and reads only the first four types.
    /// </summary>
    public List<CGearInfo>[] m_GearList = new List<CGearInfo>[(int)CGearInfo.eGearType.MAX];
	public List<CRingInfo> m_RingList = new List<CRingInfo>();
    /// <summary>
    /// Unlike the other lists, every artifact here adds to the stats in SetHeroStat, not only the
    /// first one.
    /// </summary>
    public List<CArtifactBase> m_ArtiList = new List<CArtifactBase>();

    public bool m_bIsFirstTime = false;

    /// <summary>
    /// Flags set during loading: slot 0 when the trailing end marker is found, slot 1 when the
    /// checksum in gd1.dat does not match.
    /// </summary>
    public bool[] m_SaveCheck = new bool[5];

    /// <summary>
    /// The three map index fields hold values stored through CUtile.Encoding; go through CurMapIdx,
    /// OpenedMapIdx and MaxOpendMapIdx.
    /// </summary>
    private int m_CurMapIdx = 0;

    private int m_OpenedMapIdx = 0;

    private int m_MaxOpendMapIdx = 0;

    /// <summary>
    /// Init appends 20 entries numbered 0 to 19. ChangeData loads into these existing entries by
    /// index instead of creating new ones.
    /// </summary>
    public List<CBossJourneyInfo> m_BossJourneyList = new List<CBossJourneyInfo>();

    /// <summary>
    /// Per-eNewSkill flags that SetHeroStat turns into fixed bonuses; ToByteArray does not write
    /// them.
    /// </summary>
    public bool[] m_bIsNewSkillUsing = new bool[(int)eNewSkill.MAX];

    /// <summary>
    /// Per-eOption toggles, saved as bools in index order; SetHead reads HELMET.
    /// </summary>
    public bool[] m_GameOptions = new bool[(int)eOption.MAX];

    /// <summary>
    /// Reached through TotalDamage. Save reports it, but ToByteArray does not write it.
    /// </summary>
    private long m_TotalDamage = 0;

    public bool m_bisRateOk = false;

    public int m_NotEpicPetCount = 0;

    /// <summary>
    /// Stored through CUtile.Encoding. The save code writes and reads this raw field, unlike the
    /// map indexes, which go through their properties.
    /// </summary>
    private double m_TotalPlayTime;

    /// <summary>
    /// Derived values indexed by eStatType. SetHeroStat replaces the whole array on each call, so
    /// any direct change here lasts only until the next call.
    /// </summary>
    private double[] m_Stats = new double[(int)eStatType.MAX];

    /// <summary>
    /// Set by SetHeroStat from the equipped pet's options. AddGear turns new gear into enhance
    /// stones when it is 1 (normal gear) or 2 (normal and rare gear).
    /// </summary>
    public int m_AutoBreak = 0;
    /// <summary>
    /// Has one more slot than eNewSkill has values, six in all, and all six are saved.
    /// </summary>
    public long[] m_NewSkillCoolTime = new long[(int)eNewSkill.MAX + 1];

    public int m_DailyGiftType = 0;

    /// <summary>
    /// Stored through CUtile.Encoding per eNewSkill; reach it through this[eNewSkill]. The save
    /// code writes and reads the raw array.
    /// </summary>
    private float[] m_NewSkillTime = new float[(int)eNewSkill.MAX];

    /// <summary>
    /// AddBox caps it at MaxBoxCount; ToByteArray does not write it.
    /// </summary>
    public List<CBoxObj.eBoxType> m_BoxList = new List<CBoxObj.eBoxType>();
    /// <summary>
    /// Serialises the state with BinaryWriter in a fixed order that ChangeData reads back field by
    /// field: header flags, fixed-size arrays, scalars, then each list as an int count followed by
    /// each item's own Save output, then the four gear lists, and last a length-prefixed "end"
    /// string. The goods, levels, skills and rebirth arrays are written as their indexers return
    /// them, while m_NewSkillTime and m_TotalPlayTime are written in stored form. Adding, removing
    /// or reordering any write shifts everything after it.
    /// </summary>
    public byte[] ToByteArray()
    {
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        System.IO.BinaryWriter bw = new System.IO.BinaryWriter(ms);
        bw.Write(m_Version);
        bw.Write(m_bIsAgree);
        // The language is narrowed to a single byte.
        bw.Write((byte)m_LanguageType);
        bw.Write(m_bisRateOk);
        bw.Write(m_bIsFirstTime);

        for (int i = 0; i < m_AdsTimes.Length; ++i)
        {
            bw.Write(m_AdsTimes[i]);
        }
        for (int x = 0; x < m_Achievement.Length; ++x)
        {
            bw.Write(m_Achievement[x]);
        }
        // Written straight from the array, so the file holds the stored form; ChangeData puts it
        // back the same way.
        for (int x = 0; x < m_NewSkillTime.Length; ++x)
        {
            bw.Write(m_NewSkillTime[x]);
        }
        // Each loop length comes from an enum's MAX value, so adding an enum member changes how
        // many values are written and read, and saves made with the other count no longer line up.
        for (int i = 0; i < m_Goods.Length; ++i)
        {
            bw.Write(this[(eGoodsType)i]);
        }
        for (int i = 0; i < m_Levels.Length; ++i)
        {
            bw.Write(this[(eLevels)i]);
        }
        for (int i = 0; i < m_SkillLevels.Length; ++i)
        {
            bw.Write(this[(eSkillType)i]);
        }
        for (int i = 0; i < m_RebirthLevels.Length; ++i)
        {
            bw.Write(this[(eRebirthSkillType)i]);
        }
        for (int i = 0; i < m_GameOptions.Length; ++i)
        {
            bw.Write(m_GameOptions[i]);
        }
        // All six cool-time slots are written, including the one past the last eNewSkill member.
        for (int i = 0; i < m_NewSkillCoolTime.Length; ++i)
        {
            bw.Write(m_NewSkillCoolTime[i]);
        }

        bw.Write(m_bIsHaveAutoSpider);
        bw.Write(m_bIsHaveClip);
        bw.Write(m_SelectedClipIdx);
        // The map indexes go through their getters, so the file holds the values the properties
        // return.
        bw.Write(CurMapIdx);
        bw.Write(OpenedMapIdx);
        bw.Write(MaxOpendMapIdx);
        bw.Write(m_NotEpicPetCount);
        bw.Write(m_TotalPlayTime);
        bw.Write(m_DailyGiftType);

        // Each list starts with its count, which tells ChangeData how many records to read.
        bw.Write(m_PetList.Count);
        for (int j = 0; j < m_PetList.Count; ++j)
        {
            m_PetList[j].Save(bw);
        }

        bw.Write(m_FellowList.Count);
        for (int i = 0; i < m_FellowList.Count; ++i)
        {
            m_FellowList[i].Save(bw);
        }

        bw.Write(m_RingList.Count);
        for (int i = 0; i < m_RingList.Count; ++i)
        {
            m_RingList[i].Save(bw);
        }

        bw.Write(m_ArtiList.Count);
        for (int i = 0; i < m_ArtiList.Count; ++i)
        {
            m_ArtiList[i].Save(bw);
        }
		
        bw.Write(m_BossJourneyList.Count);
        for (int i = 0; i < m_BossJourneyList.Count; ++i)
        {
            m_BossJourneyList[i].Save(bw);
        }
		// Only gear types 0 to 3 are written; ChangeData reads the same four.
		for (int j = 0; j < 4; ++j)
        {
            bw.Write(m_GearList[j].Count);
            for (int i = 0; i < m_GearList[j].Count; ++i)
            {
                m_GearList[j][i].Save(bw);
            }
        }

        // BinaryWriter writes a length prefix before the text; ChangeData checks this marker only
        // when the version is above 2.
        bw.Write("end");

        // Closing the writer also closes the MemoryStream; ToArray still returns its contents
        // after that.
        bw.Close();

        return ms.ToArray();
    }

    /// <summary>
    /// Replaces the state with the contents of a byte array in the layout ToByteArray writes. The
    /// gear, ring, fellow, pet and artifact lists are cleared first; the boss list is not, because
    /// its entries are loaded in place. Fields are assigned as they are read, so a truncated array
    /// throws EndOfStreamException partway through, with the earlier fields already replaced.
    /// </summary>
    public void ChangeData(byte[] result)
    {
        // Needs Init to have created every gear list first.
        for (int i = 0; i < m_GearList.Length; ++i)
        {
            m_GearList[i].Clear();
        }
        m_RingList.Clear();
        m_FellowList.Clear();
        m_PetList.Clear();
        m_ArtiList.Clear();
		
        System.IO.MemoryStream ms = new System.IO.MemoryStream(result);
        System.IO.BinaryReader br = new System.IO.BinaryReader(ms);

        // The version comes from the data, so a save of version 2 still loads and simply skips the
        // fields read only above version 2.
        int version = br.ReadInt32();

        m_bIsAgree = br.ReadBoolean();
        m_LanguageType = (eLanguageType)br.ReadByte();
        m_bisRateOk = br.ReadBoolean();
        m_bIsFirstTime = br.ReadBoolean();
        for (int i = 0; i < m_AdsTimes.Length; ++i)
        {
            m_AdsTimes[i] = br.ReadInt64();
        }
        for (int i = 0; i < m_Achievement.Length; ++i)
        {
            m_Achievement[i] = br.ReadInt32();
        }
        for (int i = 0; i < m_NewSkillTime.Length; ++i)
        {
            m_NewSkillTime[i] = br.ReadSingle();
        }
        for (int i = 0; i < m_Goods.Length; ++i)
        {
            // Values go through the indexers and are stored through CUtile.Encoding. Setting
            // MONEY, GEM and RUNE here also refreshes the UI when CUIManager.Instance exists.
            this[(eGoodsType)i] = br.ReadInt64();
        }
        for (int i = 0; i < m_Levels.Length; ++i)
        {
            this[(eLevels)i] = br.ReadInt32();
        }

        for (int i = 0; i < m_SkillLevels.Length; ++i)
        {
            this[(eSkillType)i] = br.ReadInt32();
        }
        for (int i = 0; i < m_RebirthLevels.Length; ++i)
        {
            // ReadInt16 matches the short written for each rebirth level.
            this[(eRebirthSkillType)i] = br.ReadInt16();
        }
        for (int i = 0; i < m_GameOptions.Length; ++i)
        {
            m_GameOptions[i] = br.ReadBoolean();
        }
        for (int i = 0; i < m_NewSkillCoolTime.Length; ++i)
        {
            m_NewSkillCoolTime[i] = br.ReadInt64();
        }

        m_bIsHaveAutoSpider = br.ReadBoolean();
        m_bIsHaveClip = br.ReadBoolean();
        m_SelectedClipIdx = br.ReadInt32();

        // Setting through the properties stores these through CUtile.Encoding.
        CurMapIdx = br.ReadInt32();
        OpenedMapIdx = br.ReadInt32();
        MaxOpendMapIdx = br.ReadInt32();
        m_NotEpicPetCount = br.ReadInt32();
        // Read into the raw field, matching the raw double that ToByteArray writes.
        m_TotalPlayTime = br.ReadDouble();
        m_DailyGiftType = br.ReadInt32();

        // Pets are added in file order, so whichever pet was first when saved becomes entry 0
        // again.
        int petCount = br.ReadInt32();
        for (int i = 0; i < petCount; ++i)
        {
            CPetInfo info = new CPetInfo();
            info.Load(br);

            m_PetList.Add(info);
            // Entries after index 0 lose their equipped flag, which keeps the rule that only entry
            // 0 can be equipped. Fellows, rings and gear below get the same treatment.
            if (i != 0 && info.m_bIsEquiped)
            {
                info.m_bIsEquiped = false;
            }

            // From version 3 on, each pet record is followed by an int flag. A flag of 1 is
            // followed by a sub-option type and a value; any other flag means no sub option.
            if (version > 2)
            {
                int isSub = br.ReadInt32();
                if (isSub == 1)
                {
                    int type = br.ReadInt32();
                    int value = br.ReadInt32();
                    info.m_SubOption = CPetEvoOption.Create((CPetEvoOption.eType)type, value);
                }
            }
        }

        int fellowCount = br.ReadInt32();
        for (int i = 0; i < fellowCount; ++i)
        {
            CFellowInfo info = new CFellowInfo(br);
            m_FellowList.Add(info);
            if (i != 0 && info.m_bIsEquiped)
            {
                info.m_bIsEquiped = false;
            }
        }

        int ringCount = br.ReadInt32();
        for (int i = 0; i < ringCount; ++i)
        {
            // The ring constructor also receives the version, so its own record layout can depend
            // on it.
            CRingInfo info = new CRingInfo(br, version);
            m_RingList.Add(info);
            if (i != 0 && info.m_bIsEquiped)
            {
                info.m_bIsEquiped = false;
            }
        }

        int artiCount = br.ReadInt32();
        for (int i = 0; i < artiCount; ++i)
        {
            // Artifacts are rebuilt from a type byte, an index and a lock flag through
            // CItemFactory, not by a constructor taking the reader.
            CArtifactBase.eArtifactType type = (CArtifactBase.eArtifactType)br.ReadByte();
            int idx = br.ReadInt32();
            bool bIsLocked = br.ReadBoolean();

            CArtifactBase arti = CItemFactory.CreateArtifact(type, idx);
            arti.m_bIsLocked = bIsLocked;

            // Same flag rule as for pets: 1 means a sub-option type and a value follow.
            if (version > 2)
            {
                int isSub = br.ReadInt32();
                if (isSub == 1)
                {
                    int subType = br.ReadInt32();
                    int value = br.ReadInt32();
                    arti.m_Option = CArtifactSubOption.Create((CArtifactSubOption.eType)subType, value);
                }
            }
            m_ArtiList.Add(arti);
        }
        
        // Entries are loaded in place by index, so the count must not exceed the number Init
        // created (20 after one call).
        int bossCount = br.ReadInt32();
        for (int i = 0; i < bossCount; ++i)
        {
            m_BossJourneyList[i].Load(br);
        }
        // Reads the four gear lists in the order ToByteArray wrote them, with the same first-entry
        // equipped rule.
        for (int j = 0; j < 4; ++j)
        {
            int gearCount = br.ReadInt32();
            for (int i = 0; i < gearCount; ++i)
            {
                CGearInfo info = new CGearInfo(br);

                m_GearList[j].Add(info);
                if (i != 0 && info.m_bIsEquiped)
                {
                    info.m_bIsEquiped = false;
                }
            }
        }

        // For saves of version 2 or lower this check is skipped, and m_SaveCheck[0] keeps its
        // previous value.
        if (version > 2)
        {
            // ReadString reads the length-prefixed string that BinaryWriter wrote; the flag is set
            // when the text contains "end", not only when it equals it.
            string end = br.ReadString();

            if (end.Contains("end"))
            {
                m_SaveCheck[0] = true;
            }
        }
        br.Close();
    }

    /// <summary>
    /// Writes the save to gd.dat under Application.persistentDataPath and a checksum to gd1.dat,
    /// then reports play time, furthest map and total damage and calls AutoSave on CGoogleManager.
    /// When the object is not initialised yet, Init runs first; that also loads any existing save,
    /// so the loaded state is what gets written.
    /// </summary>
    public void Save()
    {
        if (!m_bIsInited)
            Init();

        // The old file is deleted first, so the Append open below starts on an empty file instead
        // of adding to the previous save.
        System.IO.FileInfo fi = new System.IO.FileInfo(Application.persistentDataPath + "/gd.dat");

        if (fi.Exists)
        {
            fi.Delete();
        }

        byte[] data = ToByteArray();

        // The checksum is the plain sum of all bytes as a long: for bytes 3, 0, 0, 0 it is 3. Load
        // recomputes it the same way.
        long check = 0;

        for (int i = 0; i < data.Length; ++i)
        {
            check += data[i];
        }

        System.IO.BinaryWriter bw = new System.IO.BinaryWriter(System.IO.File.Open(Application.persistentDataPath + "/gd.dat", System.IO.FileMode.Append));
        bw.Write(data);
        bw.Close();

        // OpenOrCreate writes the eight checksum bytes over the start of any existing file; Load
        // reads only those first eight bytes.
        System.IO.BinaryWriter bw1 = new System.IO.BinaryWriter(System.IO.File.Open(Application.persistentDataPath + "/gd1.dat", System.IO.FileMode.OpenOrCreate));
        bw1.Write(check);
        bw1.Close();

        // The getters are used here, so the reported values are what the properties return, with
        // play time truncated to a whole number.
        CGoogleManager.Instance.SendPlayTime((long)TotalPlayTime);

        CGoogleManager.Instance.SendHighScore(MaxOpendMapIdx);

        CGoogleManager.Instance.SendTotalDamage(TotalDamage);

        CGoogleManager.Instance.AutoSave();
    }
	
    /// <summary>
    /// Returns false only when both files exist and the recomputed sum differs from the stored one;
    /// a missing gd1.dat does not count as a mismatch. With no gd.dat the player is treated as new:
    /// the language becomes en unless the system language is Korean, m_bIsFirstTime is set, a log
    /// is sent and a first save is written.
    /// </summary>
    public bool Load()
    {
        if (System.IO.File.Exists(Application.persistentDataPath + "/gd.dat"))
        {
            Debug.Log(Application.persistentDataPath);
            System.IO.BinaryReader br = new System.IO.BinaryReader(System.IO.File.Open(Application.persistentDataPath + "/gd.dat", System.IO.FileMode.Open));
            // The whole file is read at once, with its length cast to int.
            byte[] data = br.ReadBytes((int)br.BaseStream.Length);
            br.Close();

            long check = 0;

            for (int i = 0; i < data.Length; ++i)
            {
                check += data[i];
            }

            // The data is applied before the checksum is compared, so on a mismatch the loaded
            // state is already in place when false is returned.
            ChangeData(data);

            if (System.IO.File.Exists(Application.persistentDataPath + "/gd1.dat"))
            {
                System.IO.BinaryReader br1 = new System.IO.BinaryReader(System.IO.File.Open(Application.persistentDataPath + "/gd1.dat", System.IO.FileMode.Open));
                long c = br1.ReadInt64();
                br1.Close();

                if (check != c)
                {
                    m_SaveCheck[1] = true;
                    return false;
	        	}
        	}
        }
        else
        {
            // A Korean system language keeps the field's default of kr.
            if (Application.systemLanguage != SystemLanguage.Korean)
            {
                m_LanguageType = eLanguageType.en;
            }

            m_bIsFirstTime = true;
            CFireBaseManager.Instance.SendLog("New User");

            // When Load was called from Init, m_bIsInited is already true, so this Save does not
            // call Init again.
            Save();
        }
        return true;
    }

    /// <summary>
    /// The map index properties store CUtile.Encoding of the value set and return CUtile.Encoding
    /// of the stored field, cast to int; the raw fields should not be read directly.
    /// </summary>
    public int MaxOpendMapIdx
    {
        get
        {
            return (int)CUtile.Encoding(m_MaxOpendMapIdx);
        }
        set
        {
            m_MaxOpendMapIdx = (int)CUtile.Encoding(value); 
        }
    }

    public int CurMapIdx
    {
        get
        {
            return (int)CUtile.Encoding(m_CurMapIdx);
        }

        set
            {m_CurMapIdx = (int)CUtile.Encoding(value);}
    }

    public int OpenedMapIdx
    {
        get { return (int)CUtile.Encoding(m_OpenedMapIdx); }
        set {m_OpenedMapIdx = (int)CUtile.Encoding(value);}
    }

    /// <summary>
    /// Same pattern for the long damage total, which is not part of the save data.
    /// </summary>
    public long TotalDamage
    {
        get { return CUtile.Encoding(m_TotalDamage); }
        set {m_TotalDamage = CUtile.Encoding(value); }
    }

    /// <summary>
    /// Same pattern for a double; the save code writes the raw field itself.
    /// </summary>
    public double TotalPlayTime
    {
        get
        {
            return CUtile.Encoding(m_TotalPlayTime);
        }
        set
        {
            m_TotalPlayTime = CUtile.Encoding(value);
        }
    }

    /// <summary>
    /// Does nothing when the list already holds MaxFellowCount. Otherwise it logs the count before
    /// the add and appends the fellow at the end; nothing here sets its equipped flag.
    /// </summary>
    public void AddFellow(CFellowInfo info)
    {
        if (m_FellowList.Count >= MaxFellowCount)
            return;

        CFireBaseManager.Instance.SendLog("add_fellow", CGoogleManager.Instance.GetID(), m_FellowList.Count.ToString());
        m_FellowList.Add(info);
    }

    /// <summary>
    /// Drops the box without notice once MaxBoxCount is reached.
    /// </summary>
    public void AddBox(CBoxObj.eBoxType type)
    {
        if (m_BoxList.Count >= MaxBoxCount)
            return;

        m_BoxList.Add(type);
    }
    
    /// <summary>
    /// Moves to the next of five themes every CConstValues.CountForChangeTheme maps and wraps
    /// around. With a step of 10, map 57 gives 57 / 10 = 5 and 5 % 5 = 0, the first theme again.
    /// </summary>
    public int CurTheme
    {
		get { return CurMapIdx / CConstValues.CountForChangeTheme % 5;}
    }
	
    /// <summary>
    /// One more than the map index, so map 0 has level 1.
    /// </summary>
    public int MobLevel
    {
        get
        {
            return CurMapIdx + 1;
        }
    }

    /// <summary>
    /// Reads SPEED from the shared Instance, not from this object. The super form is 1.5 times the
    /// stat, capped at 1200: 700 gives 1050, and 900 gives 1350, which is capped to 1200. Both
    /// forms truncate toward zero.
    /// </summary>
    public int GetSpeed(bool bissuper)
    {
        double str = Instance.GetStat(CGameInfo.eStatType.SPEED);

        if (bissuper)
        {
            str *= 1.5;
            return str > 1200 ? 1200 : (int)str;
        }
        return (int)str;
    }   


    /// <summary>
    /// Returns the value from the last SetHeroStat call; before any call every stat is 0.
    /// </summary>
    public double GetStat(eStatType type)
    {
        return m_Stats[(int)type];
    }

    /// <summary>
    /// Rebuilds every stat from scratch in a fixed order: skill levels, fixed base values, equipped
    /// gear and its sub options, the equipped ring's caps, the equipped pet, every artifact,
    /// rebirth skills, active new skills, then rate and cap steps, and last the equipped fellow.
    /// Later steps read the totals of earlier ones, so moving a block changes the results. With no
    /// party leader, the fellow step and SetAnimSpeed are skipped.
    /// </summary>
    public void SetHeroStat()
    {
        CHero hero = CPartyManager.Instance.GetLeader();

        // A fresh array drops everything from the previous run, and m_AutoBreak is reset so that
        // only the current pet can set it.
        m_Stats = new double[(int)CGameInfo.eStatType.MAX];
        m_AutoBreak = 0;

        m_Stats[(int)eStatType.ATTACK] = CDataManager.GetSkillAmount(eSkillType.ATTACK,this[eSkillType.ATTACK]);
        m_Stats[(int)eStatType.DEFENCE] = CDataManager.GetSkillAmount(eSkillType.DEFENCE,this[eSkillType.DEFENCE]);
        m_Stats[(int)eStatType.CRITICAL] = CDataManager.GetSkillAmount(eSkillType.CRITICAL,this[eSkillType.CRITICAL]);
        m_Stats[(int)eStatType.CRIDAMAGE] = CDataManager.GetSkillAmount(eSkillType.CRIDAMAGE,this[eSkillType.CRIDAMAGE]);
        m_Stats[(int)eStatType.HP] = CDataManager.GetSkillAmount(eSkillType.HEALTH,this[eSkillType.HEALTH]);
        m_Stats[(int)eStatType.SPEED] = CDataManager.GetSkillAmount(eSkillType.SPEED,this[eSkillType.SPEED]);
        m_Stats[(int)eStatType.STRONG] = CDataManager.GetSkillAmount(eSkillType.STRONG,this[eSkillType.STRONG]);
        m_Stats[(int)eStatType.COOLTIME] = CDataManager.GetSkillAmount(eSkillType.TIME,this[eSkillType.TIME]);
        m_Stats[(int)eStatType.AGILITY] = CDataManager.GetSkillAmount(eSkillType.AGILITY,this[eSkillType.AGILITY]);
        m_Stats[(int)eStatType.BLOCK] = CDataManager.GetSkillAmount(eSkillType.BLOCK,this[eSkillType.BLOCK]);
        // Fixed starting values that items then raise; the caps are applied near the end.
        m_Stats[(int)eStatType.BLOCKMAX] = 50;
        m_Stats[(int)eStatType.BOXUNIQUE] = 5;
        m_Stats[(int)eStatType.BOXFIND] = 5;
        m_Stats[(int)eStatType.CRIMAX] = 50;
        m_Stats[(int)eStatType.SPEEDMAX] = 800;
        m_Stats[(int)eStatType.BLOCKEFFECT] = 30;
        m_Stats[(int)eStatType.AGILITYMAX] = 50;
        m_Stats[(int)eStatType.SUPERPOWERTIME] = 4;
        m_Stats[(int)eStatType.POTIONEFFICIENCY] = 30;
        m_Stats[(int)eStatType.POTIONFIND] = 10;
        m_Stats[(int)eStatType.SUPERPOTIONFIND] = 10;
        m_Stats[(int)eStatType.CHAPTERSKIP] = 1;
        m_Stats[(int)eStatType.CHAPTERSKIPRATE] = 10;
        // Only entry 0 of each gear list counts, and only when flagged equipped. Spell values are
        // read by position: 0 attack, 1 critical, 2 power, 3 defence, 4 agility, 5 strong, 6
        // block, 7 hp.
        for (int i = 0; i < (int)CGearInfo.eGearType.GEAR_TYPE_END; ++i)
        {
            if (m_GearList[i].Count == 0 || !m_GearList[i][0].m_bIsEquiped)
            {
                continue;
            }
            int[] spell = CDataManager.GetEquipSpell_New(m_GearList[i][0]);
            m_Stats[(int)eStatType.ATTACK] += spell[0];
            m_Stats[(int)eStatType.POWER] += spell[2];
            m_Stats[(int)eStatType.CRITICAL] += spell[1];
            m_Stats[(int)eStatType.DEFENCE] += spell[3];
            m_Stats[(int)eStatType.HP] += spell[7];
            m_Stats[(int)eStatType.AGILITY] += spell[4];
            m_Stats[(int)eStatType.STRONG] += spell[5];
            m_Stats[(int)eStatType.BLOCK] += spell[6];
          
            for (int j = 0; j < m_GearList[i][0].m_SubOptions.Count; ++j)
            {
                CItemSubOptionBase subOp = m_GearList[i][0].m_SubOptions[j];

                m_Stats[(int)eStatType.GOLDSTEAL] += subOp.GetGoldSteal();
                m_Stats[(int)eStatType.SUPERPOTIONFIND] += subOp.GetSuper();
                m_Stats[(int)eStatType.POTIONFIND] += subOp.GetPotion();
                m_Stats[(int)eStatType.BLOODSUCKING] += subOp.GetBloodSucking();
                m_Stats[(int)eStatType.ONEKILL] += subOp.GetOneKill();
                m_Stats[(int)eStatType.POWER] += subOp.GetPower();
                m_Stats[(int)eStatType.CRIDAMAGE] += subOp.GetCriDamage();
                m_Stats[(int)eStatType.CRITICAL] += subOp.GetCriChance();
                m_Stats[(int)eStatType.ATTACK] += subOp.GetDamage();
                m_Stats[(int)eStatType.ATTACKRATE] += subOp.GetDamageRate();
                m_Stats[(int)eStatType.GOLDCHANCE] += subOp.GetGoldChance();
                m_Stats[(int)eStatType.DEFENCERATE] += subOp.GetDefenceRate();
                m_Stats[(int)eStatType.SPEED] += subOp.GetSpeed();
                m_Stats[(int)eStatType.DEFENCE] += subOp.GetDefence();
                m_Stats[(int)eStatType.AGILITY] += subOp.GetAgility();
                m_Stats[(int)eStatType.STRONG] += subOp.GetStrong();
                m_Stats[(int)eStatType.HP] += subOp.GetHealth();
                m_Stats[(int)eStatType.HPRATE] += subOp.GetHealthRate();
                m_Stats[(int)eStatType.THORNS] += subOp.GetThorns();
                m_Stats[(int)eStatType.BLOCK] += subOp.GetBlock();
            }
        }

        // The ring raises only caps: position 0 block, 1 critical, 2 agility and 3 speed.
        if (m_RingList.Count != 0 && m_RingList[0].m_bIsEquiped)
        {
            List<float> subSpell = CDataManager.GetRingSpell(m_RingList[0]);
            m_Stats[(int)eStatType.BLOCKMAX] += subSpell[0];
            m_Stats[(int)eStatType.CRIMAX] += subSpell[1];
            m_Stats[(int)eStatType.SPEEDMAX] += subSpell[3];
            m_Stats[(int)eStatType.AGILITYMAX] += subSpell[2];
        }

        // The pet's sub option is optional and checked for null; its regular options scale with
        // the pet's upgrade count.
        if (m_PetList.Count != 0 && m_PetList[0].m_bIsEquiped)
        {
            if (m_PetList[0].m_SubOption != null)
            {
                m_Stats[(int)eStatType.ATTACKRATE] += m_PetList[0].m_SubOption.GetAttack();
                m_Stats[(int)eStatType.DEFENCERATE] += m_PetList[0].m_SubOption.GetDefence();
                m_Stats[(int)eStatType.CRIDAMAGE] += m_PetList[0].m_SubOption.GetCridamage();
                m_Stats[(int)eStatType.GOLDCHANCE] += m_PetList[0].m_SubOption.GetGold();
                m_Stats[(int)eStatType.HPRATE] += m_PetList[0].m_SubOption.GetHealth();
                m_Stats[(int)eStatType.SPEED] += m_PetList[0].m_SubOption.GetMoveSpeed();
                m_Stats[(int)eStatType.SPEEDMAX] += m_PetList[0].m_SubOption.GetMaxSpeed();
                m_Stats[(int)eStatType.THORNS] += m_PetList[0].m_SubOption.GetThrons();
                m_Stats[(int)eStatType.BOXFIND] += m_PetList[0].m_SubOption.GetBox();
                m_Stats[(int)eStatType.BOXUNIQUE] += m_PetList[0].m_SubOption.GetUnique();
                m_Stats[(int)eStatType.CHAPTERSKIP] += m_PetList[0].m_SubOption.GetChapterSkip();
                m_Stats[(int)eStatType.CHAPTERSKIPRATE] += m_PetList[0].m_SubOption.GetStageSkipRate();
                m_Stats[(int)eStatType.STRONG] += m_PetList[0].m_SubOption.GetStrong();
                m_Stats[(int)eStatType.POTIONEFFICIENCY] += m_PetList[0].m_SubOption.GetPower();
                m_Stats[(int)eStatType.MOBWEAK] += m_PetList[0].m_SubOption.GetMobWeak();
            }
            for (int i = 0; i < m_PetList[0].m_Options.Count; ++i)
            {
                int upCount = m_PetList[0].m_UpgradeCnt;
                m_Stats[(int)eStatType.AGILITY] += m_PetList[0].m_Options[i].GetAgility(upCount);
                m_Stats[(int)eStatType.ATTACKRATE] += m_PetList[0].m_Options[i].GetDamage(upCount);
                m_Stats[(int)eStatType.DEFENCERATE] += m_PetList[0].m_Options[i].GetDefence(upCount);
                m_Stats[(int)eStatType.CRITICAL] += m_PetList[0].m_Options[i].GetCritical(upCount);
                m_Stats[(int)eStatType.CRIDAMAGE] += m_PetList[0].m_Options[i].GetCriDamage(upCount);
                m_Stats[(int)eStatType.GOLDCHANCE] += m_PetList[0].m_Options[i].GetGoldChance(upCount);
                m_Stats[(int)eStatType.BLOCK] += m_PetList[0].m_Options[i].GetBlock(upCount);
                m_Stats[(int)eStatType.HPRATE] += m_PetList[0].m_Options[i].GetHealth(upCount);
                m_Stats[(int)eStatType.SPEED] += m_PetList[0].m_Options[i].GetSpeed(upCount);
                
            
                //  max
                m_Stats[(int)eStatType.CRIMAX] += m_PetList[0].m_Options[i].GetCriMax(upCount);
                m_Stats[(int)eStatType.BLOCKMAX] += m_PetList[0].m_Options[i].GetBlockMax(upCount);
                m_Stats[(int)eStatType.SPEEDMAX] += m_PetList[0].m_Options[i].GetSpeedMax(upCount);
                m_Stats[(int)eStatType.AGILITYMAX] += m_PetList[0].m_Options[i].GetAgilityMax(upCount);
                
                m_Stats[(int)eStatType.BLOODSUCKING] += m_PetList[0].m_Options[i].GetBloodSucking(upCount);
                m_Stats[(int)eStatType.BLOCKEFFECT] += m_PetList[0].m_Options[i].GetBlockEffect(upCount);
                m_Stats[(int)eStatType.THORNS] += m_PetList[0].m_Options[i].GetThorns(upCount);
                m_Stats[(int)eStatType.MOBWEAK] += m_PetList[0].m_Options[i].GetMobWeak(upCount);
                m_Stats[(int)eStatType.CHAPTERSKIP] += m_PetList[0].m_Options[i].GetChapterSkip(upCount);
                // The first option that gives a non-zero value wins; later options cannot replace
                // it.
                if (m_AutoBreak == 0)
                    m_AutoBreak = m_PetList[0].m_Options[i].GetGarbage(upCount);
            }
        }

        // Every artifact in the list counts, with no equipped check, so a removed artifact stops
        // counting only at the next SetHeroStat.
        for (int i = 0; i < m_ArtiList.Count; ++i)
        {
            m_Stats[(int)eStatType.POTIONEFFICIENCY] += m_ArtiList[i].GetPotion();
            m_Stats[(int)eStatType.STRONG] += m_ArtiList[i].GetStrong();
            m_Stats[(int)eStatType.POWER] += m_ArtiList[i].GetPower();
            m_Stats[(int)eStatType.HPRATE] += m_ArtiList[i].GetHp();
            m_Stats[(int)eStatType.DEFENCERATE] += m_ArtiList[i].GetDefence();
            m_Stats[(int)eStatType.SPEED] += m_ArtiList[i].GetMoveSpeed();
            m_Stats[(int)eStatType.CRIDAMAGE] += m_ArtiList[i].GetCriDamage();
            m_Stats[(int)eStatType.BOXFIND] += m_ArtiList[i].GetFindBoxBox();
            m_Stats[(int)eStatType.BOXUNIQUE] += m_ArtiList[i].GetBoxUnique();
            m_Stats[(int)eStatType.GOLDCHANCE] += m_ArtiList[i].GetGold();
            m_Stats[(int)eStatType.ATTACKRATE] += m_ArtiList[i].GetDamage();
            m_Stats[(int)eStatType.CHAPTERSKIPRATE] += m_ArtiList[i].GetTagTime();

            if (m_ArtiList[i].m_Option != null)
            {
                m_Stats[(int)eStatType.ATTACKRATE] += m_ArtiList[i].m_Option.GetAttack();
                m_Stats[(int)eStatType.DEFENCERATE] += m_ArtiList[i].m_Option.GetDefence();
                m_Stats[(int)eStatType.CRIDAMAGE] += m_ArtiList[i].m_Option.GetCridamage();
                m_Stats[(int)eStatType.GOLDCHANCE] += m_ArtiList[i].m_Option.GetGold();
                m_Stats[(int)eStatType.HPRATE] += m_ArtiList[i].m_Option.GetHealth();
                m_Stats[(int)eStatType.SPEED] += m_ArtiList[i].m_Option.GetMoveSpeed();
                m_Stats[(int)eStatType.SPEEDMAX] += m_ArtiList[i].m_Option.GetMaxSpeed();
                m_Stats[(int)eStatType.BOXFIND] += m_ArtiList[i].m_Option.GetBox();
                m_Stats[(int)eStatType.BOXUNIQUE] += m_ArtiList[i].m_Option.GetUnique();
                m_Stats[(int)eStatType.CHAPTERSKIPRATE] += m_ArtiList[i].m_Option.GetStageSkipRate();
                m_Stats[(int)eStatType.STRONG] += m_ArtiList[i].m_Option.GetStrong();
                m_Stats[(int)eStatType.POWER] += m_ArtiList[i].m_Option.GetPower();
            }
        }

        m_Stats[(int)eStatType.BLOODSUCKING] += this[eRebirthSkillType.BLOODSUCKING];
        m_Stats[(int)eStatType.CRIMAX] += this[eRebirthSkillType.MAXCRITICAL];
        // The speed rebirth skills count ten per level: a MAXSPEED level of 3 adds 30 to SPEEDMAX.
        m_Stats[(int)eStatType.SPEEDMAX] += this[eRebirthSkillType.MAXSPEED] * 10;
        m_Stats[(int)eStatType.DAMAGEREDUCTION] += this[eRebirthSkillType.DAMAGEREDUCTION];
        m_Stats[(int)eStatType.SPEED] += this[eRebirthSkillType.SPEED] * 10;
        m_Stats[(int)eStatType.MOBWEAK] += this[eRebirthSkillType.MOBWEAK];
        // Both conversions use the values from before either is applied. With HP 1000, DEFENCE
        // 200, DEFENCETOHP 10 and HPTODEFENCE 5, hp becomes 1000 + 200 * 10 / 100 = 1020 and
        // defence becomes 200 + 1000 * 5 / 100 = 250.
        double hp = m_Stats[(int)eStatType.HP];
        double defence = m_Stats[(int)eStatType.DEFENCE];
        hp += m_Stats[(int)eStatType.DEFENCE] * this[eRebirthSkillType.DEFENCETOHP] / 100;
        defence += m_Stats[(int)eStatType.HP] * this[eRebirthSkillType.HPTODEFENCE] / 100;
        m_Stats[(int)eStatType.DEFENCE] = defence;
        m_Stats[(int)eStatType.HP] = hp;

        // Each active new skill adds a fixed amount.
        if (m_bIsNewSkillUsing[(int)eNewSkill.BLOODSUCKING])
        {
            m_Stats[(int)eStatType.BLOODSUCKING] += 2;
        }
        if (m_bIsNewSkillUsing[(int)eNewSkill.ATTACK])
        {
            m_Stats[(int)eStatType.ATTACKRATE] += 20;
        }
        if(m_bIsNewSkillUsing[(int)eNewSkill.CRITICAL])
        {
            m_Stats[(int)eStatType.CRITICAL] += 20;
            m_Stats[(int)eStatType.CRIMAX] += 20;
        }
        if (m_bIsNewSkillUsing[(int)eNewSkill.DEFENCE])
        {
            m_Stats[(int)eStatType.DEFENCERATE] += 20;
        }
        if (m_bIsNewSkillUsing[(int)eNewSkill.GOLD])
        {
            m_Stats[(int)eStatType.GOLDCHANCE] += 100;
        }

        // Only the part of POWER above 100 counts, at half rate: POWER 140 adds 20 to ATTACKRATE.
        // STRONG works the same way above 50 for DEFENCERATE.
        double power = m_Stats[(int)eStatType.POWER] - 100;

        if (power > 0)
        {
            m_Stats[(int)eStatType.ATTACKRATE] += power * 0.5;
        }

        double strong = m_Stats[(int)eStatType.STRONG] - 50;
        if (strong > 0)
        {
            m_Stats[(int)eStatType.DEFENCERATE] += strong * 0.5;
        }

        // Rates are percentages applied once to the totals: ATTACK 500 with ATTACKRATE 20 becomes
        // 600. They run after all flat additions and before the fellow step.
        m_Stats[(int)eStatType.DEFENCE] += m_Stats[(int)eStatType.DEFENCE] * m_Stats[(int)eStatType.DEFENCERATE] / 100;
        m_Stats[(int)eStatType.ATTACK] += m_Stats[(int)eStatType.ATTACK] * m_Stats[(int)eStatType.ATTACKRATE] / 100;
        m_Stats[(int)eStatType.HP] += m_Stats[(int)eStatType.HP] * m_Stats[(int)eStatType.HPRATE] / 100;

        // Caps are limited first and each stat is then clamped to its cap, so these two groups
        // must stay in this order.
        if (m_Stats[(int)eStatType.CHAPTERSKIPRATE] > 100)
            m_Stats[(int)eStatType.CHAPTERSKIPRATE] = 100;

        if (m_Stats[(int)eStatType.SPEEDMAX] > 1200)
            m_Stats[(int)eStatType.SPEEDMAX] = 1200;

        if (m_Stats[(int)eStatType.BLOCKMAX] > 100)
            m_Stats[(int)eStatType.BLOCKMAX] = 100;
        if (m_Stats[(int)eStatType.CRIMAX] > 100)
            m_Stats[(int)eStatType.CRIMAX] = 100;
        if (m_Stats[(int)eStatType.AGILITYMAX] > 80)
            m_Stats[(int)eStatType.AGILITYMAX] = 80;

        if (m_Stats[(int)eStatType.SPEED] > m_Stats[(int)eStatType.SPEEDMAX])
            m_Stats[(int)eStatType.SPEED] = m_Stats[(int)eStatType.SPEEDMAX];

        if (m_Stats[(int)eStatType.BLOCK] > m_Stats[(int)eStatType.BLOCKMAX])
            m_Stats[(int)eStatType.BLOCK] = m_Stats[(int)eStatType.BLOCKMAX];

        if (m_Stats[(int)eStatType.CRITICAL] > m_Stats[(int)eStatType.CRIMAX])
            m_Stats[(int)eStatType.CRITICAL] = m_Stats[(int)eStatType.CRIMAX];

        if (m_Stats[(int)eStatType.AGILITY] > m_Stats[(int)eStatType.AGILITYMAX])
            m_Stats[(int)eStatType.AGILITY] = m_Stats[(int)eStatType.AGILITYMAX];

        if (m_Stats[(int)eStatType.COOLTIME] > CConstValues.MaxCoolTime)
            m_Stats[(int)eStatType.COOLTIME] = CConstValues.MaxCoolTime;

        if (m_Stats[(int)eStatType.BLOCKEFFECT] > 100)
            m_Stats[(int)eStatType.BLOCKEFFECT] = 100;

        // Without a party leader the method ends here, so the fellow effects and the animation
        // speed update do not happen.
        if (hero == null)
            return;

        // Most fellow effects overwrite rather than add, and they run after the clamps: CRITICAL
        // 100 and SPEED 1300 are not limited by CRIMAX or SPEEDMAX.
        if (m_FellowList.Count != 0 && m_FellowList[0].m_bIsEquiped)
        {
            // Which critical option applies depends on whether the leader is the fellow object or
            // the hero; gold steal and blood sucking apply only to a fellow leader.
            if (hero.m_ObjType == CObjectBase.eObjType.FELLOW)
            {
                if (m_FellowList[0].m_Option.GetCritical())
                {
                    m_Stats[(int)eStatType.CRITICAL] = 100;
                }
                m_Stats[(int)eStatType.GOLDSTEAL] += m_FellowList[0].m_Option.GetGoldSteal();
                m_Stats[(int)eStatType.BLOODSUCKING] += m_FellowList[0].m_Option.GetBloodSucking();
            }
            else
            {
                if (m_FellowList[0].m_Option.GetHeroCritical())
                {
                    m_Stats[(int)eStatType.CRITICAL] = 100;
                }
            }

            if (m_FellowList[0].m_Option.GetShowBox())
            {
                m_Stats[(int)eStatType.BOXFIND] = 100;
            }

            if (m_FellowList[0].m_Option.GetBoxMakeUnique())
            {
                m_Stats[(int)eStatType.BOXUNIQUE] = 100;
            }
            if (m_FellowList[0].m_Option.GetAutoChange())
            {
                m_Stats[(int)eStatType.AUTOCHANGE] = 1;
            }
            if (m_FellowList[0].m_Option.GetSuperSpeed())
            {
                m_Stats[(int)eStatType.SPEED] = 1300;
            }
            if (m_FellowList[0].m_Option.GetShareDamage())
            {
                m_Stats[(int)eStatType.SHAREDAMAGE] = 1;
            }
            if (m_FellowList[0].m_Option.GetAngel())
            {
                m_Stats[(int)eStatType.ANGEL] = 1;
            }
            if (m_FellowList[0].m_Option.GetAngelChange())
            {
                m_Stats[(int)eStatType.ANGELCHANGE] = 1;
            }
        }
        // Reached only when a leader exists, after the final SPEED is known.
        CPartyManager.Instance.SetAnimSpeed();
    }

    /// <summary>
    /// Knock-back distance falls as STRONG rises: 30 * (100 - STRONG) / 100, halved when super and
    /// floored at 0. STRONG 40 gives 18, or 9 when super; STRONG 120 gives -6, which becomes 0.
    /// </summary>
    public float GetAttackBackMoveRange(bool bIsSuper)
    {
        float str = (float)(30.0 * (100 - GetStat(eStatType.STRONG)) / 100.0);
        if (bIsSuper)
        {
            str *= 0.5f;
        }
        if (str < 0)
        {
            str = 0;
        }
        return str;
    }

    /// <summary>
    /// Capacity is the default count plus a fixed amount per level of the matching eLevels upgrade;
    /// the next three properties follow the same rule.
    /// </summary>
    public int MaxPetCount
    {
        get
        {
            return CConstValues.PetDefalutCount + this[eLevels.PET] * CConstValues.PerCountPerLevel;
        }
    }

    /// <summary>
    /// AddRing uses this same limit for rings.
    /// </summary>
    public int MaxGearCount
    {
        get
        {
            return CConstValues.EquipItemDefaultCount + this[eLevels.GEAR] * CConstValues.EquipItemCountPerLevel;
        }
    }

    public int MaxArtiCount
    {
        get
        {
            return CConstValues.ArtiDefalutCount + this[eLevels.ARTIFACT] * CConstValues.ArtiCountPerLevel;
        }
    }

    public int MaxFellowCount
    {
        get
        {
            return CConstValues.FellowDefaultCount + this[CGameInfo.eLevels.FELLOW] * CConstValues.FellowCountPerLevel;
        }
    }

    /// <summary>
    /// The per-level amount here is CConstValues.BoxMaxLevel.
    /// </summary>
    public int MaxBoxCount
    {
        get
        {
            return CConstValues.BoxDefaultCount + this[CGameInfo.eLevels.BOX] * CConstValues.BoxMaxLevel; 
        }
    }
    /// <summary>
    /// The indexers below share one pattern: the setter stores CUtile.Encoding of the value and the
    /// getter returns CUtile.Encoding of the stored entry, so the raw arrays should not be read
    /// directly. An enum value outside 0 to MAX - 1 throws IndexOutOfRangeException.
    /// </summary>
    public short this[eRebirthSkillType type]
    {
        get
        {
            return CUtile.Encoding(m_RebirthLevels[(int)type]);
        }
        set
        {
            m_RebirthLevels[(int)type] = CUtile.Encoding(value);
        }
    }

    public int this[eLevels type]
    {
        get
        {
            return CUtile.Encoding(m_Levels[(int)type]);
        }
        set
        {
            m_Levels[(int)type] = CUtile.Encoding(value);
        }
    }

    public int this[eSkillType type]
    {
        get
        {
            return CUtile.Encoding(m_SkillLevels[(int)type]);
        }
        set
        {
            m_SkillLevels[(int)type] = CUtile.Encoding(value);
        }
    }

    public float this[eNewSkill type]
    {
        get
        {
            return CUtile.Encoding(m_NewSkillTime[(int)type]);
        }
        set
        {
            m_NewSkillTime[(int)type] = CUtile.Encoding(value);
        }
    }
    /// <summary>
    /// A compound update such as this[eGoodsType.ENHANCESTONE]++ goes through both the getter and
    /// the setter.
    /// </summary>
    public long this[eGoodsType type]
    {
        get
        {
            return CUtile.Encoding(m_Goods[(int)type]);
        }

        set
        {
            m_Goods[(int)type] = CUtile.Encoding(value);

            // The new amount is pushed to the UI only for MONEY, GEM and RUNE, and only when
            // CUIManager.Instance is not null.
            if (CUIManager.Instance != null)
            {
                switch (type)
                {
                    case eGoodsType.MONEY:
                        CUIManager.Instance.InvalidateMoney(value);
                        break;
                    case eGoodsType.GEM:
                        CUIManager.Instance.InvalidateGem(value);
                        break;
                    case eGoodsType.RUNE:
                        CUIManager.Instance.InvalidateRune(value);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Grants rebirth points for the current OpenedMapIdx, then resets money, the map indexes and
    /// every skill level, adds a new fellow if there is room, logs, saves and starts a new game.
    /// The points are computed before OpenedMapIdx is zeroed; reversing those lines would base them
    /// on map 0. MaxOpendMapIdx, levels and rebirth skills are left unchanged.
    /// </summary>
    public void SetRebirth()
    {
        this[eGoodsType.REBIRTHPOINT] += CDataManager.GetResurrectionPoint(CGameInfo.Instance.OpenedMapIdx);
        this[eGoodsType.MONEY] = 0;
        this.CurMapIdx = 0;
        this.OpenedMapIdx = 0;

        // AddFellow returns without adding when the fellow list is full.
        AddFellow(CItemFactory.CreateFellow());

        for (int i = 0; i < (int)eSkillType.MAX; ++i)
        {
            this[(eSkillType)i] = 0;
        }

		CFireBaseManager.Instance.SendLog("do_rebirth", CGoogleManager.Instance.GetID(), this[eGoodsType.REBIRTHPOINT].ToString());
        // Save runs before NewGame, so the reset state is written to disk first.
        Save();
		CGameManager.Instance.NewGame();
    }

    
	/// <summary>
	/// Must run before the lists are used. It adds 20 boss entries numbered 0 to 19, creates one
	/// empty list per gear type, then loads or creates the save and returns Load's result. The boss
	/// list is appended to, so a second call would add another 20 entries.
	/// </summary>
	public bool Init()
    {
        m_bIsInited = true;
        for (int i = 0; i < 20; ++i)
        {
            CBossJourneyInfo info = new CBossJourneyInfo();
            info.m_Idx = i;
            m_BossJourneyList.Add(info);
        }

        // The gear lists must exist before Load, because ChangeData clears and fills them.
        for (int i = 0; i < m_GearList.Length; ++i)
        {
            m_GearList[i] = new List<CGearInfo>();
        }
        return Load();
    }

    private static CGameInfo m_Instance;
    /// <summary>
    /// Created on first access with field defaults only; Init, or Save, which calls it, still has
    /// to run before the lists are ready.
    /// </summary>
    public static CGameInfo Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new CGameInfo();
            }

            return m_Instance;
        }
    }

    /// <summary>
    /// Clears the flag on the current entry 0, moves the pet to index 0 and flags it, updates the
    /// party and recomputes stats. The list must not be empty. If the pet is not already in the
    /// list, Remove returns false and Insert adds it as a new entry.
    /// </summary>
    public void EquipPet(CPetInfo pet)
    {
        m_PetList[0].m_bIsEquiped = false;
        m_PetList.Remove(pet);
        m_PetList.Insert(0, pet);
        pet.m_bIsEquiped = true;

        CPartyManager.Instance.SetPet(pet);

        SetHeroStat();
    }

    /// <summary>
    /// Same move-to-front rule for rings. A ring that shows its costume sets the whole party's
    /// costume from the "ACCESORRY" table's setidx for its index; otherwise the hero goes back to
    /// the default costume.
    /// </summary>
    public void EquipRing(CRingInfo ring)
    {
        m_RingList[0].m_bIsEquiped = false;
        m_RingList.Remove(ring);
        m_RingList.Insert(0, ring);
        ring.m_bIsEquiped = true;
        if (ring.m_bIsShowCostume)
        {
			CPartyManager.Instance.SetCostumeAll(CResourceManager.Instance["ACCESORRY"].ToInt(ring.m_Idx.ToString(), "setidx"));
        }
        else
        {
			CPartyManager.Instance.SetHeroCostumeDefault();
        }
        SetHeroStat();
    }

    /// <summary>
    /// Works on the list for the gear's own type. The gear's costume is applied only when no ring
    /// is equipped; with an equipped ring the costume is left unchanged.
    /// </summary>
    public void EquipItem(CGearInfo gear)
    {
        m_GearList[(int)gear.m_Type][0].m_bIsEquiped = false;
        m_GearList[(int)gear.m_Type].Remove(gear);
        m_GearList[(int)gear.m_Type].Insert(0, gear);
        gear.m_bIsEquiped = true;
        if (m_RingList.Count == 0 || !m_RingList[0].m_bIsEquiped)
            CPartyManager.Instance.SetCostume(gear);
        SetHeroStat();
    }

    /// <summary>
    /// Same move-to-front rule for fellows, followed by the party update and a stat rebuild.
    /// </summary>
    public void EquipFellow(CFellowInfo fellow)
    {
        m_FellowList[0].m_bIsEquiped = false;
        m_FellowList.Remove(fellow);
        m_FellowList.Insert(0, fellow);
        fellow.m_bIsEquiped = true;
        CPartyManager.Instance.SetFellow(fellow);

        SetHeroStat();
    }

    /// <summary>
    /// Appends without a count check; MaxPetCount is not consulted here.
    /// </summary>
    public void AddPet(CPetInfo data)
    {        
        m_PetList.Add(data);        
    }

    public void RemoveArtifact(CArtifactBase data)
    {
        m_ArtiList.Remove(data);
    }

    /// <summary>
    /// The list is chosen by the gear's own type.
    /// </summary>
    public void RemoveGear(CGearInfo data)
    {        
        m_GearList[(int)data.m_Type].Remove(data);        
    }

	public void RemoveRing(CRingInfo data)
    {
        m_RingList.Remove(data);
    }

    public void RemoveFellow(CFellowInfo data)
    {
        m_FellowList.Remove(data);
    }

    /// <summary>
    /// Counts the item in the dive popup by grade first. The first gear of a type is then added and
    /// equipped; otherwise m_AutoBreak may turn it into enhance stones (1 for normal, 2 for rare);
    /// otherwise it is added unless the list already holds MaxGearCount and it is not from the
    /// shop. The popup count happens even when the item becomes stones or is dropped.
    /// </summary>
    public void AddGear(CGearInfo data, bool bIsFromShop = false)
    {
        switch (data.m_Grade)
        {
            case eGrade.NORMAL:
                CDivePopup.Instance.PlusNormalitem(1);
                break;
            case eGrade.RARE:
                CDivePopup.Instance.PlusRareItem(1);
                break;
            case eGrade.UNIQUE:
                CDivePopup.Instance.PlusUniqueItem(1);
                break;
            case eGrade.EPIC:
                CDivePopup.Instance.PlusEpicitem(1);
                break;
        }
        // An empty list means nothing is equipped for that type yet, so the new gear fills the
        // slot even with auto break on.
        if (m_GearList[(int)data.m_Type].Count == 0)
        {
            m_GearList[(int)data.m_Type].Add(data);
            data.m_bIsEquiped = true;
            return;
        }
        // m_AutoBreak 1 breaks only normal gear; 2 breaks normal gear for one stone and rare gear
        // for two; any other value keeps everything.
        if (m_AutoBreak == 1)
        {
            if (data.m_Grade == eGrade.NORMAL)
            {
                this[eGoodsType.ENHANCESTONE]++;
                CDivePopup.Instance.PlusStone(1);
                CMainTap.Instance.Invalidate();
                return;
            }
        }
        else if (m_AutoBreak == 2)
        {
            if (data.m_Grade == eGrade.NORMAL)
            {
                this[eGoodsType.ENHANCESTONE]++;
                CDivePopup.Instance.PlusStone(1);
                CMainTap.Instance.Invalidate();
                return;
            } else if (data.m_Grade == eGrade.RARE)
            {
                this[eGoodsType.ENHANCESTONE] += 2;
                CDivePopup.Instance.PlusStone(2);
                CMainTap.Instance.Invalidate();
                return;
            }
        }
        // Gear from the shop ignores the limit, so a list can grow past MaxGearCount.
        if (m_GearList[(int)data.m_Type].Count >= MaxGearCount && !bIsFromShop)
        {
            return;
        }
        m_GearList[(int)data.m_Type].Add(data);
    }

    /// <summary>
    /// Uses MaxGearCount as the ring limit; rings from the shop bypass it.
    /// </summary>
    public void AddRing(CRingInfo info, bool bisFromShop = false)
    {
        if (m_RingList.Count >= MaxGearCount && !bisFromShop)
            return;
        m_RingList.Add(info);
    }
    
    /// <summary>
    /// Appends with no check against MaxArtiCount; every artifact added counts in the next
    /// SetHeroStat.
    /// </summary>
    public void AddArtifact(CArtifactBase data)
    {       
        m_ArtiList.Add(data);
    }

    /// <summary>
    /// Reduces a time by the COOLTIME percentage: 10 with COOLTIME 20 gives 8. SetHeroStat caps
    /// COOLTIME at CConstValues.MaxCoolTime.
    /// </summary>
    public float GetCoolTime(float time)
    {       
        return (float)(time - time * GetStat(eStatType.COOLTIME) / 100);
    }

    /// <summary>
    /// With the HELMET option on, the head costume is set to index 0. Otherwise it uses the
    /// equipped head gear's CostumeIdx, replaced by the ring's setidx when an equipped ring shows
    /// its costume, or 0 when neither applies.
    /// </summary>
    public void SetHead()
    {
        if (m_GameOptions[(int)eOption.HELMET])
        {
            CPartyManager.Instance.SetCostume(CGearInfo.eGearType.HEAD, 0);
        }
        else
        {
            int idx = 0;
            List<CGearInfo> headInfo = m_GearList[(int)CGearInfo.eGearType.HEAD];
            if (headInfo.Count > 0 && headInfo[0].m_bIsEquiped)
            {
                idx = headInfo[0].CostumeIdx;
            }

            if (m_RingList.Count > 0 && m_RingList[0].m_bIsEquiped)
            {
                if (m_RingList[0].m_bIsShowCostume)
                {
                    idx = CResourceManager.Instance["ACCESORRY"].ToInt(m_RingList[0].m_Idx.ToString(), "setidx");
                }
            }

            CPartyManager.Instance.SetCostume(CGearInfo.eGearType.HEAD, idx);
        }
    }

    /// <summary>
    /// The order fixes both the array slot and the save order of each currency; MAX is the count,
    /// not a currency.
    /// </summary>
    public enum eGoodsType
    {
        MONEY = 0,
        GEM,
        RUNE,
        ADSTICKET,
        REBIRTHPOINT,
        POTION,
        SUPERPOTION,
        KEY,
        ENHANCESTONE,
        MAX,
    }

    /// <summary>
    /// Starts at 1, and EPIC (3) comes before UNIQUE (4).
    /// </summary>
    public enum eGrade
    {
        NORMAL = 1,
        RARE,
        EPIC,
        UNIQUE,
    }

    /// <summary>
    /// MAX sizes m_Stats; the order serves only as the array index, since stats are not saved.
    /// </summary>
    public enum eStatType
    {
        ATTACK = 0,
        DEFENCE,
        CRITICAL,
        CRIDAMAGE,
        HP,
        SPEED,
        AGILITY,
        POWER,
        STRONG,
        BLOCK,
        GOLDCHANCE,
        BLOODSUCKING,
        ONEKILL,
        POTIONFIND,
        SUPERPOTIONFIND,
        SUPERPOWERTIME,
        MOBWEAK,
        BOXFIND,
        POTIONEFFICIENCY,
        COOLTIME,
        DAMAGEREDUCTION,
        BLOCKEFFECT,
        THORNS,
        BOXUNIQUE,
        GOLDSTEAL,
        BLOCKMAX,
        CRIMAX,
        AGILITYMAX,
        SPEEDMAX,
        CHAPTERSKIP,
        CHAPTERSKIPRATE,
        ATTACKRATE,
        DEFENCERATE,
        HPRATE,
        AUTOCHANGE,
        SHAREDAMAGE,
        ANGEL,
        ANGELCHANGE,
        MAX,
    }

    /// <summary>
    /// Five values, matching the % 5 in CurTheme.
    /// </summary>
    public enum eThemeType
    {
        FOREST = 0,
        DUNGEON,
        DESERT,
        FROZEN,
        VOLCANO,
    }
    /// <summary>
    /// PET, GEAR, ARTIFACT, FELLOW and BOX feed the capacity properties; all members up to MAX are
    /// saved.
    /// </summary>
    public enum eLevels
    {
        PET = 0,
        GEAR,
        ARTIFACT,
        FELLOW,
        BOX,
        REBIRTH,
        MAX
    }

    /// <summary>
    /// SetHeroStat reads all ten as base stats through CDataManager, and SetRebirth resets every
    /// one to 0.
    /// </summary>
    public enum eSkillType
    {
        ATTACK = 0,
        DEFENCE,
        HEALTH,
        CRIDAMAGE,
        CRITICAL,
        SPEED,
        AGILITY,
        STRONG,
        BLOCK,
        TIME,
        MAX,
    }

    /// <summary>
    /// Every member below MAX, TEST1 to TEST7 included, gets a short slot and is saved, so adding
    /// or removing members changes the save layout. SetHeroStat reads only the first eight.
    /// </summary>
    public enum eRebirthSkillType
    {
        BLOODSUCKING = 0,
        MAXCRITICAL,
        MAXSPEED,
        DAMAGEREDUCTION,
        SPEED,
        MOBWEAK,
        HPTODEFENCE,
        DEFENCETOHP,

        TEST1,
        TEST2,
        TEST3,
        TEST4,
        TEST5,

        TEST6,
        TEST7,
        MAX,
    }

    /// <summary>
    /// Saved as a single byte.
    /// </summary>
    public enum eLanguageType
    {
        kr = 0,
        en,
        ch,
        jp,
    }

    /// <summary>
    /// Saved as one bool per member, in this order.
    /// </summary>
    public enum eOption
    {
        PUSH = 0,
        EFFECTSND,
        BGM,
        LOWMODE,
        VIB,
        HELMET,
        MAX,
    }

    /// <summary>
    /// Indexes m_bIsNewSkillUsing, m_NewSkillTime and m_NewSkillCoolTime.
    /// </summary>
    public enum eNewSkill
    {
        ATTACK = 0,
        BLOODSUCKING,
        CRITICAL,
        DEFENCE,
        GOLD,
        MAX,
    }

    /// <summary>
    /// The 37 slots of m_Achievement, in the order of the "achievement" sheet rows and the
    /// achievement{N}label texts; START, REWARD and CLEAR are the states kept in a slot.
    /// </summary>
    public enum eAchievement
    {
        STAGE1_REACH = 0,
        STAGE2_REACH,
        STAGE3_REACH,
        STAGE4_REACH,
        STAGE5_REACH,
        STAGE6_REACH,
        STAGE7_REACH,
        STAGE8_REACH,
        STAGE9_REACH,
        STAGE10_REACH,
        STAGE11_REACH,
        STAGE12_REACH,
        ATTACK_RAISE1,
        ATTACK_RAISE2,
        ATTACK_RAISE3,
        ATTACK_RAISE4,
        AGILITY_RAISE1,
        AGILITY_RAISE2,
        AGILITY_RAISE3,
        AGILITY_RAISE4,
        SPEED_RAISE,
        CRITICAL_RAISE1,
        CRITICAL_RAISE2,
        CRITICAL_RAISE3,
        CRITICAL_RAISE4,
        DEFENCE_RAISE1,
        DEFENCE_RAISE2,
        DEFENCE_RAISE3,
        DEFENCE_RAISE4,
        ARTIFACT1,
        ARTIFACT2,
        ARTIFACT3,
        PET1,
        BLOCK1,
        BLOCK2,
        BLOCK3,
        BLOCK4,

        /// <summary>
        /// START, REWARD and CLEAR have the same values as STAGE1_REACH, STAGE2_REACH and
        /// STAGE3_REACH, so a switch cannot list both names of a pair as separate cases.
        /// </summary>
        START = 0,
        REWARD,
        CLEAR,
    }
}
