/// <summary>
/// Opens the boss journey entries: a boss opens once the highest map reached is at or past the
/// "openchapter" of its row in the boss sheet. An opened boss stays open.
/// </summary>
public class CBossJournyManager
{
    static CBossJournyManager m_Instance;

    public static CBossJournyManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new CBossJournyManager();
            }
            return m_Instance;
        }
    }

    public void Init()
    {
        CheckOpenBossJourney();
    }

    public void CheckOpenBossJourney()
    {
        CDataExcel excel = CResourceManager.Instance["boss"];
        for (int i = 0; i < CGameInfo.Instance.m_BossJourneyList.Count; ++i)
        {
            CBossJourneyInfo info = CGameInfo.Instance.m_BossJourneyList[i];
            if (CGameInfo.Instance.MaxOpendMapIdx >= excel.ToInt(info.m_Idx.ToString(), "openchapter"))
                info.m_bIsOpened = true;
        }
    }
}
