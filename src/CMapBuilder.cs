/*
 * A MonoBehaviour front for map control that keeps the current theme, map index and boss info and
 * forwards each request to CMapDataManager. Map creation passes the previous theme and index
 * before updating them, and boss steps run only while the party leader is in game.
 */
using UnityEngine;


public class CMapBuilder : MonoBehaviour
{
	private class CMobInfo
	{
		public int m_TileIdx;
		public int m_MobIdx;
		public int m_GroupIdx;
	}

	private static CMapBuilder m_Instance;

	private CBossJourneyInfo m_Info;

	private int m_MapIdx = -1;

	public int m_Theme = -1;

	/// <summary>
	/// Found lazily through the scene object named MapBuilder and then cached, so that GameObject
	/// must exist on first access.
	/// </summary>
	public static CMapBuilder Instance
	{
		get
		{
			if (CMapBuilder.m_Instance == null)
			{
				CMapBuilder.m_Instance = GameObject.Find("MapBuilder").GetComponent<CMapBuilder>();
			}
			return CMapBuilder.m_Instance;
		}
	}

	public bool bIsBossMap
	{
		get
		{
			return !(this.m_Info == null);
		}
	}

	public void Init()
	{
	}

	public void CreateBox(int tileidx)
	{
	}

	public void CreateBossMob(int theme, int idx, long hp)
	{
	}

	public void CreateMob(int theme, int mobIdx, int tileIdx, int[] costumes)
	{
	}
    
    // 게임 완료 직후, 몹 삭제 로직.
	public void RemoveEnemyAllAtGameClear()
	{
		CMapDataManager.Instance.RemoveEnemyAllAtGameClear();
	}

    // 일반 몹 삭제 부분 
	public void RemoveEnemy(CEnemyBase enemy)
	{
		CMapDataManager.Instance.RemoveEnemy(enemy);
	}

    // 보스 맵 생성부분
	public void CreateMap(CBossJourneyInfo info)
	{
		// The manager receives the theme and index from before this call, since the theme is set
		// afterwards. m_Info is not set here.
		CMapDataManager.Instance.CreateMap(info, this.m_MapIdx, this.m_Theme);
		this.m_Theme = info.m_Idx % 5;
	}

    // 일반 맵 생성 부분, 맵별로 테마가 달라서 자동으로 계산해준다. 
	public void CreateMap(int mapidx)
	{
		this.m_Info = null;
		// On the first call both m_Theme and m_MapIdx are still -1.
		CMapDataManager.Instance.CreateMap(this.m_Theme, mapidx, this.m_MapIdx);
		// The theme advances one step every CountForChangeTheme maps and cycles through 0 to 4.
		this.m_Theme = mapidx / CConstValues.CountForChangeTheme % 5;
		this.m_MapIdx = mapidx;
	}

	public void Tick()
	{
		CMapDataManager.Instance.Tick(this.m_Theme);
	}

	public void StartBossProgress(CBossJourneyInfo info)
	{
		CHero leader = CPartyManager.Instance.GetLeader();
		if (leader.m_Status != CHero.eStatus.ONGAME)
		{
			return;
		}
		this.m_Info = info;
		CMapDataManager.Instance.StartBossProgress(info);
		CPartyManager.Instance.SendMessage("startbossprogress", new float[0]);
	}

    // 보스 이후 다음 클리어 맵 생성부분.. 
	public void GoToBossNextStep()
	{
		CGameManager.Instance.NewGame(this.m_Info);
	}

	public void StartBossExitProgress()
	{
		CHero leader = CPartyManager.Instance.GetLeader();
		if (leader.m_Status != CHero.eStatus.ONGAME)
		{
			return;
		}
		CMapDataManager.Instance.StartBossExitProgress();
	}

}
