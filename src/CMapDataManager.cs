/*
 * Keeps one long-lived map manager that loads the map file, builds per-theme scrolling layers,
 * pooled enemies, bosses, torches and boxes, and then runs each stage from them. Loading goes step
 * by step through Load(idx), either synchronously from Init or one step per coroutine tick from
 * StartLoading, reporting progress through Callback. CreateMap resets a theme's pooled objects and
 * fills m_OpenEnemyList. RemoveEnemy and CreateMob then spawn and retire enemies until the stage
 * clears. InitAtMainGame must set the camera before Tick runs, and Init must run before any
 * loading so the per-theme lists exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CMapDataManager : MonoBehaviour {

	/// <summary>
	/// Sets the tile x-positions used across this class: a tile index t maps to x = t * 100 + 50,
	/// so tile 3 sits at 350.
	/// </summary>
	public Sprite[,]              m_Images = new Sprite[4, 4];
	public GameObject[]			  m_Layers = new GameObject[5];
	private CCameraManager		  m_Cam;
	private static CMapDataManager m_Instance;

	public  List<CTorch> 		  m_TorchDataList = new List<CTorch>();
	private List<CMobInfo>		  m_MobList = new List<CMobInfo>();
	private List<CHpBar>		  m_MobHpBarList = new List<CHpBar>();
	private List<CBox>			  m_BoxList = new List<CBox>();
	/// <summary>
	/// Each array holds one list per theme (index 0–4). Init fills the arrays and NewMap fills the
	/// lists.
	/// </summary>
	private List<CMapObject>[] m_BGBLayerItem = new List<CMapObject>[5];
	private List<CMapObject>[] m_BGFLayerItem = new List<CMapObject>[5];
	private List<CMapObject>[]   m_BGLayerItem = new List<CMapObject>[5];
	private List<CMapObject>[] m_MAINLayerItem = new List<CMapObject>[5];
	private List<CMapObject>[]m_FRONTLayerItem = new List<CMapObject>[5];
	/// <summary>
	/// Per-theme enemy pool, in the same order as m_MobList. SetEnemyData and CreateMob() rely on
	/// index i matching m_MobList[i].
	/// </summary>
	private List<CEnemyBase> []  m_EnemyList = new List<CEnemyBase>[5];


	/// <summary>
	/// Holds the enemies that must die to clear the current stage. The boss is added on boss maps.
	/// </summary>
	private List<CEnemyBase>      m_OpenEnemyList = new List<CEnemyBase>();
	private List<CEnemyBase>      m_AliveEnemyList = new List<CEnemyBase>();
	private CSuperBoss[]		  m_BossArray = new CSuperBoss[5];
	public GameObject 			  m_LayerfotEtc;

	/// <summary>
	/// Holds the widths of the main, back-B, back and back-F layer pieces. Tick and NewMap use them
	/// as both spacing and wrap distance.
	/// </summary>
	public	int[]				  m_ObjectWidths = new int[4] { 98, 719, 719, 719 };

	private System.Action<int,int> m_Callback;
	private int 				  m_Max;
	private int					  m_Cur = 0;
	private int					  m_CurEnemyCreateNumber = 0;
	/// <summary>
	/// Each entry is a (theme, mob index) pair, stored theme-major, so 3 mobs give 15 entries:
	/// (0,0),(0,1),(0,2),(1,0)…
	/// </summary>
	private List<Vector2>		  m_MobLoadingList = new List<Vector2>();
	private int					  m_MobLoadEndIdx = 0;
	private bool				  m_bIsMobCreateEnd = false;

	public void CreateMob(){
		// Once every pooled enemy for the map has been handed out, later deaths spawn nothing.
		if (m_CurEnemyCreateNumber >= m_MobList.Count)
			return;

		// Takes the next unused pooled enemy of the current theme and marks it alive.
		CEnemyBase obj = m_EnemyList [CMapBuilder.Instance.m_Theme] [m_CurEnemyCreateNumber++];
		m_AliveEnemyList.Add (obj);

		CHero leader = CPartyManager.Instance.GetLeader ();
		if (obj.m_StartPos.x > leader.xPos + 500f) {
			obj.Reset ();
		} else {
			// When the start position is within 500 units ahead of the leader, xPos is overwritten
			// after Reset to leader.xPos + 500.
			obj.Reset ();
			obj.xPos = leader.xPos + 500f;
		}
	}

	public void CreateMobStartGame(int theme){
		m_AliveEnemyList.Clear ();

		// Precondition: the theme's pool holds at least four enemies. Later CreateMob() calls
		// continue from index 4.
		m_CurEnemyCreateNumber = 0;
		for (int i = 0; i < 4; i++) {
			m_EnemyList [theme] [i].Reset ();
			m_AliveEnemyList.Add (m_EnemyList [theme] [i]);
		}
		m_CurEnemyCreateNumber += 4;
	}

	public static CMapDataManager Instance {
		get {
			// Creates a host GameObject on first access. Awake then marks it DontDestroyOnLoad, so
			// the same instance survives scene loads.
			if (m_Instance == null) {
				GameObject obj = new GameObject ();
				obj.name = "MapDataManager";
				m_Instance = obj.AddComponent<CMapDataManager> ();
			}
			return m_Instance;
		}
	}

	public System.Action<int,int> Callback{
		set{ m_Callback = value; }
	}

	public void Tick(int theme){
		#region 플레이중 맵 관리
		{
			// Recycles layer pieces for endless scrolling. A piece whose right edge falls more
			// than 300 units left of its layer's camera edge jumps forward by count * width,
			// landing after the last piece. With 20 main tiles of width 98, the jump is 1960.
			int width = m_ObjectWidths [0];
			int moveoffset = m_MAINLayerItem [theme].Count * width;
			for (int i = 0; i < m_MAINLayerItem [theme].Count; i++) {
				if (m_MAINLayerItem [theme] [i].posX + width < m_Cam.Left - 300f) {
					m_MAINLayerItem [theme] [i].posX += moveoffset;
				}
			}
			width = m_ObjectWidths [1];
			moveoffset = m_BGBLayerItem [theme].Count * width;
			for (int i = 0; i < m_BGBLayerItem [theme].Count; i++) {
				// Each background layer compares against its own camera's left edge, so layers
				// scrolling at different speeds wrap independently.
				if (m_BGBLayerItem [theme] [i].posX + width < m_Cam.GetLeftByType(CCameraManager.eCamType.E_BGB) - 300f) {
					m_BGBLayerItem [theme] [i].posX += moveoffset;
				}
			}
			width = m_ObjectWidths [2];
			moveoffset = m_BGLayerItem [theme].Count * width;
			for (int i = 0; i < m_BGLayerItem [theme].Count; i++) {
				if (m_BGLayerItem [theme] [i].posX + width < m_Cam.GetLeftByType(CCameraManager.eCamType.E_BG) - 300f) {
					m_BGLayerItem [theme] [i].posX += moveoffset;
				}
			}
			width = m_ObjectWidths [3];
			moveoffset = m_BGFLayerItem [theme].Count * width;
			for (int i = 0; i < m_BGFLayerItem [theme].Count; i++) {
				if (m_BGFLayerItem [theme] [i].posX + width < m_Cam.GetLeftByType(CCameraManager.eCamType.E_BGF) - 300f) {
					m_BGFLayerItem [theme] [i].posX += moveoffset;
				}
			}
		}
		#endregion
	}

	public void SetBossEnemyData(int theme, int idx, long hp){
		// Places the theme's boss at tile 15 (x = 1550), gives it the first hp bar, and takes its
		// level from the boss table's "openchapter" column.
		CDataExcel bosstable = CResourceManager.Instance ["boss"];
		int mapWidth = 15;
		int bosspos = mapWidth * 100 + 50;

		m_BossArray [theme].m_Hpbar = m_MobHpBarList [0];
		m_BossArray [theme].m_Anim.Play (0, CAniClipManager.RepeatType.REPEAT_FOREAVER, (System.Action<string>)null);
		m_BossArray [theme].vPos = new Vector2 (bosspos, CGameManager.AnchorPosY);
		int level = CResourceManager.Instance ["boss"].ToInt (idx.ToString (), "openchapter");
		// A stored hp of 0 means a fresh fight, so the full hp for that level is used. A nonzero
		// value continues a damaged boss.
		if(hp==0)hp = CDataManager.GetBossHp (level);
		m_BossArray [theme].SetHpByHp (level + 1, hp);
		m_BossArray [theme].m_Anim.SetFxExceptPart (10, (CFxManager.eFxType)bosstable.ToInt(idx.ToString(), "shader"), true);
			// SetData gets both the current hp and the full hp for the level.
			m_BossArray [theme].SetData (hp, CDataManager.GetBossHp(level), CGameInfo.Instance.m_BossJourneyList[idx]);
		// Adding the boss to the open list lets RemoveEnemy clear the stage when it dies.
		m_OpenEnemyList.Add (m_BossArray [theme]);
	}

	public void SetEnemyData(int theme, int level){
		List<int[]> OwnCostumInfo = new List<int[]> ();
		// Rolls one random costume per body part for each of the five mob types. Every mob of one
		// type on this map therefore shares the same look.
		for (int i = 0; i < 5; i++) {
			int costumCount = CResourceManager.Instance ["mobfileinfo"].ToInt (theme.ToString (), string.Format ("costumcnt{0:D}", i));
			int characterPartCount = CResourceManager.Instance ["mobfileinfo"].ToInt (theme.ToString (), string.Format ("partcnt{0:D}", i));
			int[] partOwnCostum = new int[characterPartCount];
			for (int j = 0; j < characterPartCount; ++j) {
				// The upper bound of the int Range is exclusive, so this picks from 0 to
				// costumCount - 1.
				partOwnCostum [j] = UnityEngine.Random.Range (0, costumCount);
			}
			OwnCostumInfo.Add (partOwnCostum);
		}

		List<CEnemyBase> list = m_EnemyList [theme];
		int lv = CGameInfo.Instance.MobLevel;
		// Precondition: the theme's pool holds at least m_MobList.Count enemies, and LoadMapdata
		// created exactly that many hp bars.
		for (int i = 0; i < m_MobList.Count; i++) {
			
			CEnemyBase zombie = list [i];
			int mobIdx = m_MobList [i].m_MobIdx;
			for (int n = 0; n < OwnCostumInfo [m_MobList [i].m_MobIdx].Length; ++n) {
				list [i].m_Anim.SetCostume (n, OwnCostumInfo [m_MobList [i].m_MobIdx] [n]);
			}

			zombie.m_Hpbar = m_MobHpBarList [i];
			zombie.SetHpbarVisible (false);
			// Mob type 4 is built as a CBoss in CreateMob and gets hp for five levels above the
			// current mob level.
			if (mobIdx == 4)
				zombie.SetHpByLevelAndType (lv + 5, CDataManager.eMobType.NORMALBOSS);
			else
				zombie.SetHpByLevelAndType (lv, (CDataManager.eMobType)mobIdx);
			// Starts the looping clip and then pauses it at once.
			zombie.m_Anim.Play (0, CAniClipManager.RepeatType.REPEAT_FOREAVER, (System.Action<string>)null);
			zombie.m_Anim.Pause ();
			m_OpenEnemyList.Add (zombie);
		}
	}

	public void CreateBox(int tileidx){
		int x = tileidx * 100 + 50;
		GameObject obj = new GameObject ();
		obj.name = "tbox_" + tileidx;
		obj.transform.SetParent (m_LayerfotEtc.transform);
		// Boxes are not per theme: one shared list lives under the etc layer and serves every map.
		CAniClipManager cam = obj.AddComponent<CAniClipManager> ();
		cam.PreInstallEX ("Mobs/Datas/chest", "Mobs/Images/chest", LayerMask.NameToLayer ("tile"), "box", 0, "", true);
		CBox box = obj.AddComponent<CBox> ();
		box.Init ();
		box.StartPos = new Vector2 (x, CGameManager.AnchorPosY);
		m_BoxList.Add (box);
	}

	void LoadMapdata(){
		// Reads the binary map file strictly in this order: an ignored leading int, torches,
		// boxes, mobs. Changing the read order would misalign every later field.
		CFile file = new CFile ("MapData/map0");

		int legacyCnt = file.File.ReadInt32 ();
		int cnt = file.File.ReadInt32 ();
		int width = 100;

		GameObject prefab = Resources.Load ("Prefab/etc/Torch") as GameObject;

		for (int i = 0; i < cnt; ++i) {
			int tileidx = file.File.ReadInt32 ();
			GameObject obj = Instantiate (prefab);
			obj.layer = LayerMask.NameToLayer ("tile");
			obj.transform.SetParent (m_LayerfotEtc.transform);
			obj.name = "torch_" + i;
			CTorch torch = obj.GetComponent<CTorch> ();
			int xpos = tileidx * width + width/2;
			torch.m_CurPos = new Vector2 (xpos, CGameManager.AnchorPosY); 
			torch.Init ();
			// Torches stay inactive until ResetObjPos turns them on for a stage.
			torch.gameObject.SetActive (false);
			m_TorchDataList.Add (torch);
		}


		int boxcnt = file.File.ReadInt32 ();
		for (int i = 0; i < boxcnt; ++i) {
			int tileidx = file.File.ReadInt32 ();
			CreateBox (tileidx);
		}

		int mobCnt = file.File.ReadInt32 ();
		//Add Mob Loading Lsit;
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < mobCnt; j++) {
				m_MobLoadingList.Add (new Vector2 (i, j));
			}
		}
		for(int i=0; i<mobCnt;++i){
			CMobInfo info = new CMobInfo ();
			info.m_TileIdx = file.File.ReadInt32 ();
			info.m_MobIdx = file.File.ReadInt32 ();
			info.m_GroupIdx = file.File.ReadInt32 ();
			m_MobList.Add (info);
		}

		GameObject hpbarPrefs = Resources.Load ("Prefab/etc/emenyHpBar") as GameObject;
		for (int i = 0; i < mobCnt; ++i) {
			GameObject obj = Instantiate (hpbarPrefs);
			obj.name = "mobhpbar_" + i;
			obj.transform.SetParent (m_LayerfotEtc.transform);
			CHpBar hpbar = obj.GetComponent<CHpBar> ();
			// Hp bars are parked far off to the left until a mob uses them.
			hpbar.vPos = new Vector2 (-9950, CGameManager.AnchorPosY - 20);
			m_MobHpBarList.Add (hpbar);
		}
		file.Close ();

	}

	public void InitAtMainGame(){
		m_Cam = CCameraManager.Instance;
	}

	public void Init () {
		for (int i = 0; i < m_Layers.Length; i++) {
			// Creates one layer per theme. ChangeMap later shows only one at a time.
			m_Layers[i] = new GameObject("layer_" + i);				
			m_Layers[i].transform.SetParent(transform);
		}
		for (int i = 0; i < 5; ++i) {
			m_BGBLayerItem [i] = new List<CMapObject> ();
			m_BGFLayerItem [i] = new List<CMapObject> ();
			m_BGLayerItem [i] = new List<CMapObject> ();
			m_MAINLayerItem [i] = new List<CMapObject> ();
			m_FRONTLayerItem [i] = new List<CMapObject> ();
			m_EnemyList [i] = new List<CEnemyBase> ();
		}

		m_LayerfotEtc = new GameObject ("ectlayer");
		m_LayerfotEtc.transform.SetParent (transform);

		// Without the loading scene, runs every load step at once. Only the sound step can return
		// true, so the loop ends when sound loading reports done.
		if (!CGameManager.m_bIsFromLoadingScene) {
			for (int i = 0; i < 1000; ++i) {
				if (Load (i)) {
					break;
				}
			}
		}
	}

	void Awake(){
		DontDestroyOnLoad (this);
	}

	// Use this for initialization
	void Start () {
	}

	public void StartLoading(){
		StartCoroutine ("SuperRunEndCallback");
	}


	IEnumerator SuperRunEndCallback () {
		// Yields briefly between steps so a progress display can update. The coroutine restarts
		// itself until m_Cur reaches m_Max.
		yield return new WaitForSeconds (0.01f);
		Load (m_Cur);
		m_Cur++;
		if (m_Callback != null)
			m_Callback (m_Cur, m_Max);
		if (m_Cur < m_Max) {
			StartCoroutine ("SuperRunEndCallback");
		}
	}

	public bool Load(int idx){
		// Dispatches load steps: step 0 reads the map file and steps 1–5 build themes 0–4. Later
		// steps create two pooled mobs each until done, then one step creates all bosses and hides
		// the layers, and the steps after that load sound. With 3 mobs (15 jobs), steps 6–13
		// create mobs, step 14 makes bosses, and step 15 loads sound index 0.
		if (idx == 0) {
			LoadMapdata ();
		} else if (idx < 6) {
			NewMap (idx - 1);
		} else if (!m_bIsMobCreateEnd) {
			if (CreateMobForLoadingBar (idx - 6)) {
				// Records where mob creation ended, so the boss step and sound indices can be
				// offset from it.
				m_bIsMobCreateEnd = true;
				m_MobLoadEndIdx = idx;
			}
		} else if (idx == m_MobLoadEndIdx + 1) {
			for (int i = 0; i < m_BossArray.Length; ++i) {
				CreateBossMob (i);
			}

			for (int i = 0; i < m_Layers.Length; ++i) {
				m_Layers [i].SetActive (false);
			}
		} else {
			return CSoundManager.Instance.LoadSndData (idx - (m_MobLoadEndIdx+2));
		}

		return false;
	}

	private void ResetObjPos(int theme, bool bIsBoss){
		// Rebuilds a stage for one theme: hides hp bars, resets the layer pieces, rerolls boxes,
		// parks enemies and toggles enemies versus boss.
		int groundPos = CGameManager.AnchorPosY;

		for (int i = 0; i < m_MobHpBarList.Count; ++i)
			m_MobHpBarList [i].vPos = new Vector2 (-9950, CGameManager.AnchorPosY - 20);

		for (int i = 0; i < m_BGBLayerItem [theme].Count; ++i) {
			m_BGBLayerItem [theme] [i].Reset();
		}
		for (int i = 0; i < m_BGLayerItem [theme].Count; ++i) {
			m_BGLayerItem [theme] [i].Reset();
		}
		for (int i = 0; i < m_BGFLayerItem [theme].Count; ++i) {
			m_BGFLayerItem [theme] [i].Reset();
		}
		for (int i = 0; i < m_MAINLayerItem [theme].Count; ++i) {
			m_MAINLayerItem [theme] [i].Reset();
		}

		for (int i = 0; i < m_BoxList.Count; ++i) {
			// Range(0, 99) yields 0–98, so a BOXFIND stat of 30 keeps a box on 31 of 99 rolls.
			if (UnityEngine.Random.Range (0, 99) <= CGameInfo.Instance.GetStat (CGameInfo.eStatType.BOXFIND)) {
				m_BoxList [i].Reset ();
			} else {
				m_BoxList [i].Remove ();
			}
		}
		for (int i = 0; i < m_EnemyList [theme].Count; ++i) {
			// Parks every pooled enemy at -10000. Their objects are active only on non-boss maps.
			m_EnemyList [theme] [i].xPos = -10000f;
			m_EnemyList [theme] [i].gameObject.SetActive (!bIsBoss);
		}

		for (int i = 0; i < m_TorchDataList.Count; ++i) {
			m_TorchDataList [i].gameObject.SetActive (true);
		}
		m_BossArray [theme].gameObject.SetActive (bIsBoss);
		CreateMobStartGame (theme);
	}

	private void ChangeMap(int theme){
		// Only the requested theme's layer stays active.
		for (int i = 0; i < 5; ++i) {
			m_Layers [i].SetActive (i == theme);
		}
	}

	private void NewMap(int theme){
		Sprite[] sprites = Resources.LoadAll<Sprite>("background");
		var dicts = new Dictionary<string, Sprite>();
		for (int i = 0; i < sprites.Length; ++i)
			dicts [sprites [i].name] = sprites [i];

		// Main tiles needed to span 1480 units at width 98 come to 15 by integer division. Five
		// extra are added (20 in all), so wrapping in Tick never leaves a gap.
		int width100 = 1480;
		int cnt100 = width100 / m_ObjectWidths[0];
		int groundPos = CGameManager.AnchorPosY;

		for (int i = 0; i < cnt100 + 5; i++) {
			GameObject gobj = new GameObject ();
			CMapObject mapObj = gobj.AddComponent<CMapObject>();
			mapObj.Create (new Vector2 (i * m_ObjectWidths[0], groundPos), m_ObjectWidths[0], cnt100);
			gobj.isStatic = true;
			gobj.transform.SetParent (m_Layers [theme].transform);
			gobj.name = "tile_" + i;
			gobj.layer = LayerMask.NameToLayer ("tile");
			SpriteRenderer sprRenderer = gobj.AddComponent<SpriteRenderer> ();
			m_MAINLayerItem [theme].Add(mapObj);
			// Pieces start parked off-screen at -10000.
			mapObj.posX = -10000f;
			// Sprite names follow the pattern "bg_arm_{theme}_{layer}". A missing name throws
			// KeyNotFoundException from the dictionary.
			sprRenderer.sprite = dicts ["bg_arm_" + theme + "_0"];
			sprRenderer.sortingLayerName = "tile";
		}


		// Each background layer gets six pieces (i from 0 through 5).
		for (int i = 0; i <= 5; i++) {
			GameObject gobj = new GameObject ();
			gobj.isStatic = true;
			CMapObject mapObj = gobj.AddComponent<CMapObject> ();
			mapObj.Create (new Vector2 (i * m_ObjectWidths[1], groundPos), m_ObjectWidths[1], 4);
			gobj.transform.SetParent (m_Layers [theme].transform);
			SpriteRenderer sprRenderer = gobj.AddComponent<SpriteRenderer> ();
			m_BGBLayerItem [theme].Add(mapObj);
			mapObj.posX = -10000f;
			sprRenderer.sprite = dicts ["bg_arm_" + theme + "_1"];
			gobj.name = "bgb_" + i;
			gobj.layer = LayerMask.NameToLayer ("back0");

			sprRenderer.sortingLayerName = "back0";
		}

		for (int i = 0; i <= 5; i++) {
			GameObject gobj = new GameObject ();
			gobj.isStatic = true;
			CMapObject mapObj = gobj.AddComponent<CMapObject> ();
			mapObj.Create (new Vector2 (i * m_ObjectWidths[2], groundPos), m_ObjectWidths[2], 4);
			gobj.transform.SetParent (m_Layers [theme].transform);
			mapObj.posX = -10000f;
			SpriteRenderer sprRenderer = gobj.AddComponent<SpriteRenderer> ();
			m_BGLayerItem [theme].Add(mapObj);
			sprRenderer.sprite = dicts ["bg_arm_" + theme + "_2"];
			gobj.name = "bgf_" + i;
			gobj.layer = LayerMask.NameToLayer ("back1");

			sprRenderer.sortingLayerName = "back1";
		}

		for (int i = 0; i <= 5; i++) {
			GameObject gobj = new GameObject ();
			gobj.isStatic = true;
			CMapObject mapObj = gobj.AddComponent<CMapObject> ();
			mapObj.Create (new Vector2 (i * m_ObjectWidths[3], groundPos), m_ObjectWidths[3], 4);
			gobj.transform.SetParent (m_Layers [theme].transform);
			mapObj.posX = -10000f;
			SpriteRenderer sprRenderer = gobj.AddComponent<SpriteRenderer> ();
			m_BGFLayerItem [theme].Add(mapObj);
			sprRenderer.sprite = dicts ["bg_arm_" + theme + "_3"];
			gobj.name = "bgb_" + i;
			gobj.layer = LayerMask.NameToLayer ("back2");

			sprRenderer.sortingLayerName = "back2";
		}
	}

	public bool CreateMobForLoadingBar(int count){
		// Loading step k handles jobs 2k and 2k+1. It returns true once the last job in
		// m_MobLoadingList has been created.
		int from = count * 2;
		for (int i = from; i < from + 2; i++) {
			CreateMob ((int)m_MobLoadingList [i].x, m_MobList[(int)m_MobLoadingList[i].y].m_MobIdx, m_MobList [(int)m_MobLoadingList [i].y].m_TileIdx);
			if (i >= m_MobLoadingList.Count - 1) {
				return true;
			}	
		}
		return false;
	}

	public void CreateMobs(int theme){
		// Builds a whole theme's pool in one call, in m_MobList order, as an alternative to the
		// stepped loading path.
		for (int i = 0; i < m_MobList.Count; ++i) {
			CreateMob (theme, m_MobList [i].m_MobIdx, m_MobList [i].m_TileIdx);
		}
	}

	public void CreateMob(int theme, int mobIdx, int tileIdx)
	{
		int x = tileIdx * 100 + 50;
		// Names the object by its pool index. The pool grows by one per call, so that index
		// matches creation order.
		GameObject obj = new GameObject ("mob_" + m_EnemyList[theme].Count);
		obj.transform.SetParent (m_Layers [theme].transform);
		CAniClipManager cam = obj.AddComponent<CAniClipManager> ();
		CEnemyBase enemyBase;
		if (mobIdx == 4)
			enemyBase = obj.AddComponent<CBoss> ();
		else
			enemyBase = obj.AddComponent<CEnemyBase> ();
		enemyBase.Init ();
		enemyBase.SetStartPos (new Vector2 (x, CGameManager.AnchorPosY));
		int Level = CGameInfo.Instance.MobLevel;
		string mobName = string.Format ("mob{0:D}", mobIdx);

		// Looks up the asset name in the mobfileinfo table by theme row and "mobN" column.
		string filename = CResourceManager.Instance ["mobfileinfo"][theme.ToString(), mobName];
		cam.PreInstallEX ("Mobs/Datas/" + filename, "Mobs/Images/" + filename, LayerMask.NameToLayer ("tile"), mobName, 0, "", true);
		enemyBase.Direction = CObjectBase.eDirection.LEFT;
		// Pooled enemies start inactive and facing left. ResetObjPos and CreateMob() bring them
		// into play.
		enemyBase.gameObject.SetActive (false);
		m_EnemyList [theme].Add (enemyBase);
	}

	public void CreateBossMob(int theme)
	{
		CDataExcel bosstable = CResourceManager.Instance ["boss"];
		int mapWidth = 15;
		// Every theme's boss sits at tile 15, x = 1550.
		int x = mapWidth * 100 + 50;

		GameObject obj = new GameObject ();
		CAniClipManager cam = obj.AddComponent<CAniClipManager> ();
		obj.transform.SetParent (m_Layers [theme].transform);
		obj.name = "boss";
		CSuperBoss enemyBase = obj.AddComponent<CSuperBoss> ();
		enemyBase.Init ();
		enemyBase.vPos = new Vector2 (x, CGameManager.AnchorPosY);
		string mobName = string.Format ("mob{0:D}", 4);

		string filename = CResourceManager.Instance ["mobfileinfo"][theme.ToString(), mobName];
		cam.PreInstallEX ("Mobs/Datas/" + filename, "Mobs/Images/" + filename, LayerMask.NameToLayer ("tile"), mobName, 0, "", true);
		enemyBase.Direction = CObjectBase.eDirection.LEFT;

		// Replaces any boss already stored for this theme.
		m_BossArray [theme] = enemyBase;
	}

	public void RemoveEnemyAllAtGameClear(){
		// Kills every remaining open enemy, then tells the party the stage is cleared.
		for (int i = 0; i < m_OpenEnemyList.Count; ++i) {
			m_OpenEnemyList [i].DieAtGameEnd ();
		}
		m_OpenEnemyList.Clear ();
		CPartyManager.Instance.SendMessage ("gameclear");
	}

	public void RemoveEnemy(CEnemyBase enemy){
		if (m_AliveEnemyList.Count > 0)
			m_AliveEnemyList.Remove (enemy);
		
		// An empty open list means the stage already ended, so no second "gameclear" is sent.
		if (m_OpenEnemyList.Count == 0)
			return;

		// The death of any non-NORMAL enemy ends the stage at once.
		if (enemy.m_EnemyType != CEnemyBase.eMonsterType.NORMAL) {
			RemoveEnemyAllAtGameClear ();
			return;
		}
		m_OpenEnemyList.Remove (enemy);
		if (m_OpenEnemyList.Count == 0) {
			CPartyManager.Instance.SendMessage ("gameclear");
			return;
		}

		// Each normal kill spawns the next pooled enemy, if any are left.
		CreateMob ();

		CHero leader = CPartyManager.Instance.GetLeader ();

		// If no open enemy remains at or ahead of the leader, the rest are all behind the party
		// and the stage is cleared.
		for (int j = 0; j < m_OpenEnemyList.Count; ++j) {
			if (m_OpenEnemyList [j].xPos >= leader.xPos)
				return;
		}

		RemoveEnemyAllAtGameClear ();
	}

	public void CreateMap(CBossJourneyInfo info, int mapidx, int curtheme){
		// Boss maps pick their theme from the boss index, so boss 7 uses theme 2.
		int theme = (info.m_Idx) % 5;
		m_OpenEnemyList.Clear ();
		
		ResetObjPos (theme, bIsBoss:true);
		// Music and visible layer change only on the first map (index -1) or when the theme
		// differs from the current one.
		if (mapidx == -1 || theme != curtheme) {
			CSoundManager.Instance.PlayBGM (theme);
			ChangeMap (theme);
		}
		SetBossEnemyData (theme, info.m_Idx, info.m_CurHp);
	}

	public void CreateMap(int curtheme, int makeidx, int curidx){
		// Every CountForChangeTheme maps, the theme advances by one, wrapping back to 0 after
		// theme 4.
		int theme = (makeidx / CConstValues.CountForChangeTheme) % 5;
		m_OpenEnemyList.Clear ();

		ResetObjPos (theme, bIsBoss:false);
		if (curidx == -1 || theme != curtheme) {
			CSoundManager.Instance.PlayBGM (theme);
			ChangeMap (theme);
		}
		SetEnemyData (theme, CGameInfo.Instance.MobLevel);
	}
		
	public int GetHeroPlayingTorchArea(float x){
		// Returns the index of the first torch at or right of x. It returns 0 when x is past every
		// torch.
		int retidx = 0;
		for (int i = 0; i < m_TorchDataList.Count; ++i) {
			if (m_TorchDataList [i].m_CurPos.x >= x) {
				return i;
			}
		}
		return retidx;
	}

	public bool CheckHeroInTorch(float x, ref bool bIsHeroTorch){
		bool bIsHerInTorch = false;
		// Does not stop at the first match, so every torch's CalHeroInMyArea runs and may update
		// bIsHeroTorch.
		for (int i = 0; i < m_TorchDataList.Count; ++i) {
			if (m_TorchDataList [i].CalHeroInMyArea (x, ref bIsHeroTorch)) {
				bIsHerInTorch = true;
			}
		}
		return bIsHerInTorch;
	}

	public void CheckInCameraAndAnimationPlayOrStop(float sx, float ex){
		CHero hero = CPartyManager.Instance.GetLeader ();
		// On boss maps the pooled enemies are skipped. Torches are always checked against the
		// camera span sx–ex.
		if(!CMapBuilder.Instance.bIsBossMap) {
			for (int i = 0; i < m_AliveEnemyList.Count; ++i) {
				m_AliveEnemyList [i].CheckInCameraAndAnimationPlayOrStop (sx, ex, hero);
			}
		}
		for (int i = 0; i < m_TorchDataList.Count; ++i) {
			m_TorchDataList [i].CheckInCameraAndAnimationPlayOrStop (sx, ex);
		}
	}

	public void StartBossProgress(CBossJourneyInfo info){
		for (int i = 0; i < m_OpenEnemyList.Count; ++i) {
			Vector2 pos = m_OpenEnemyList [i].vPos;
			pos.y += 70f;
			// Only the first ten enemies get a death effect, though every enemy is killed.
			if (i < 10) {
				CEffectManager.Instance.CreateParticleEffect (pos, "Dead");
			}
			m_OpenEnemyList [i].DieAtGameEnd ();
		}
		m_OpenEnemyList.Clear ();
		CPartyManager.Instance.SendMessage ("startbossprogress");
	}

	public void StartBossExitProgress(){
		for (int i = 0; i < m_OpenEnemyList.Count; ++i) {
			// Exit effects play only when leaving a boss map. The enemies die either way.
			if (CMapBuilder.Instance.bIsBossMap) {
				Vector2 pos = m_OpenEnemyList [i].vPos;
				pos.y += 70f;
				CEffectManager.Instance.CreateParticleEffect (pos, "Dead");
			}
			m_OpenEnemyList [i].DieAtGameEnd ();
		}
		m_OpenEnemyList.Clear ();
		CPartyManager.Instance.SendMessage ("startbossexitprogress");
	}


	/// <summary>
	/// Holds one mob placement read from the map file: tile, mob type and group.
	/// </summary>
	class CMobInfo{
		public int m_TileIdx;
		public int m_MobIdx;
		public int m_GroupIdx;
	};
}
