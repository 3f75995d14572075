/*
 * Plays frame animations for a sprite character loaded from a binary asset. PreInstall, reached
 * through Start and Init or through PreInstallEX, reads costume part names and CAniClip actions
 * into m_Actions, starts the first action and registers with CAnimationManager. Update turns
 * elapsed time into a fractional frame, ticks m_DelegateList on each whole-frame change, applies
 * the repeat mode at m_MaxFrame and hands the frame to the current clip. Costume, color, effect,
 * layer and sorting calls keep per-part state in parallel arrays indexed by part and push it to
 * the clips. AttackTriggerEnter relays hits to the TriggerEnter callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

[AddComponentMenu("JAnimation/Animation")]
public class CAniClipManager : MonoBehaviour
{
    /// <summary>
    /// Per-object record; LoadCMData builds one for every transform under an ETC asset, keyed by
    /// transform name, and SetLayer and SetSortingLayer walk these records.
    /// </summary>
    public class CGameObjectForCalInAniclipData
    {
		public CAniClipDataCalculator m_ACDC;
		public GameObject	m_GameObject;
        public bool m_SpriteEnabled;
        /// <summary>
        /// The setter writes through to m_SpriteRenderer, so the renderer must be assigned first;
        /// writing m_SpriteEnabled directly leaves the renderer untouched.
        /// </summary>
        public bool SpriteEnabled { 
            get { return m_SpriteEnabled; } 
            set { m_SpriteEnabled = value; m_SpriteRenderer.enabled = value; } 
        }
        public bool m_bisVisible = true;

        public string		m_SpriteName = string.Empty;
        public SpriteRenderer	m_SpriteRenderer;
        public CFxManager   m_FxManager;
        public BoxCollider2D m_Collider;
        public Vector3      m_Angle;
        public Color        m_Color;
        public Vector2      m_Pos;
        public Vector3      m_Scale;
        public int          m_SOrder;
        public Vector2      m_ColliderSize;
        public Vector2      m_ColliderCenter;
        public Point        m_ImageIdx = new Point();
        public int          m_CostumeIdx;
        public Color        m_ColorForCal;


        /// <summary>
        /// A new record points at no image (-1, -1), has x and y scale 1 and white, opaque draw and
        /// calculation colors.
        /// </summary>
        public CGameObjectForCalInAniclipData()
        {            
            m_ImageIdx.x = -1;
            m_ImageIdx.y = -1;

            m_Scale.x = 1.0f;
            m_Scale.y = 1.0f;

            m_Color.r = 1f;
            m_Color.g = 1f;
            m_Color.b = 1f;
            m_Color.a = 1f;

            m_ColorForCal.r = 1f;
            m_ColorForCal.g = 1f;
            m_ColorForCal.b = 1f;
            m_ColorForCal.a = 1f;
        }
    }

    public bool m_bIsRemoveChangeMap = true;
    /// <summary>
    /// For ETC assets above version 2, names the only clip LoadCMData reads; when no clip in the
    /// asset's index has this name, every clip is read.
    /// </summary>
    public string m_LoadClipName = string.Empty;

    [HideInInspector]
    public CAniRes                                              m_Res;
    [HideInInspector]
    public Dictionary<string, Sprite>                           m_SprInImgDir = new Dictionary<string, Sprite>();      //여기에 1개도 없을 경우 로드에 실패한 것임. 매픈을 만들기 위한 값이다

    [HideInInspector]
    public Dictionary<string, CGameObjectForCalInAniclipData>   m_GameObjects = new Dictionary<string, CGameObjectForCalInAniclipData>();
    [HideInInspector]
    public string                                               m_ResParentDirectName = string.Empty;

    /// <summary>
    /// Shared by all instances; each PreInstall call takes the current value as m_UID and
    /// increments it, so ids run 0, 1, 2 in call order.
    /// </summary>
    private static int m_CreateNumberMaker = 0;
    public int m_UID;
    public int uidMaker;

    [HideInInspector]
    public bool m_bIsPlayWithStart = true;
    public string m_ResPathName = string.Empty;
    public string m_SortingLayerName = "Character";
    public int m_FramePerSecond = 30;
    /// <summary>
    /// Seconds per frame, the value Update divides by; PreInstall recomputes it from
    /// m_FramePerSecond, e.g. 30 gives about 0.0333.
    /// </summary>
    public float m_SecondPerFrame = 1f / 30f;

    /// <summary>
    /// Key into m_Actions for the clip Update drives; the loaders set it to the first clip read and
    /// hide every later clip.
    /// </summary>
    public string m_CurActionName = string.Empty;

    private System.Action<Vector2, Vector3> m_MissileDelegate;
    public System.Action<Vector2, Vector3> MissileCallback
    {
        set 
        {
            m_MissileDelegate = value;
        }
        get
        {
            return m_MissileDelegate;
        }
    }

	private System.Action<CDamagedObjAndEffType> m_TriggerEnter;
    /// <summary>
    /// AttackTriggerEnter calls this when set; while it is null the calculator builds no hit data
    /// at all.
    /// </summary>
    public System.Action<CDamagedObjAndEffType> TriggerEnter
	{
		set { m_TriggerEnter = value; }
		get { return m_TriggerEnter; }
	}

   

    public bool m_bIsMakeSpriteOk;
  
    Dictionary<string, CAniClip> m_Actions = new Dictionary<string,CAniClip>(); //최종 실행 프레임이다.
    /// <summary>
    /// Clip names in load order, used by the index-based Play overloads and this[int]; only
    /// LoadCMData fills it, LoadCMDataForInstall does not.
    /// </summary>
    List<string> m_ActionKeys = new List<string>();
    public Direction m_Direction = Direction.RIGHT;
    /// <summary>
    /// Reused by GetImageName and cleared by setting Length to 0 rather than by allocating a new
    /// builder.
    /// </summary>
    StringBuilder m_StringBuilder = new StringBuilder();

    /// <summary>
    /// Update calls Tick on each entry with the new whole frame, only when the whole frame has
    /// changed.
    /// </summary>
    List<CDelegateForCallInAniPlay>             m_DelegateList = new List<CDelegateForCallInAniPlay>();
    [HideInInspector]
    public string[] m_ResName = null;//path name     
    [HideInInspector]
    public int[] m_CostumesIdx = null;
    [HideInInspector]
    public Color[] m_CostumesColor = null;
    public CFxManager.eFxType[] m_FxTypeList;

    [HideInInspector]
    public bool m_bIsInstalled = false;
    [HideInInspector]
    public Object m_ResObj = null;

    [HideInInspector]
    public LoadType m_LoadType = LoadType.HERO;
    [HideInInspector]
    public int m_LayerIdx = 0;
    [HideInInspector]
    public bool m_bIsAniObject = false;

    /// <summary>
    /// Only y is written, by SetDirection; the whole vector is assigned to the transform, so x and
    /// z rotation become 0 there.
    /// </summary>
    Vector3 m_LocalEulerAngles;

    bool m_bIsPlaying = false;
    bool m_bIsStartCalled = false;
    /// <summary>
    /// Chooses what Update does at the last frame: REPEAT_FOREAVER wraps, STOP_GOTO_FIRST rewinds
    /// and stops, and every other value holds the last frame and stops.
    /// </summary>
    public enum RepeatType
    {
        NONE,
        STOP_GOTO_FIRST,
        STOP,
        REPEAT_FOREAVER,
        CNT,
    }

    RepeatType m_RepeatType = RepeatType.REPEAT_FOREAVER;

    public Object m_AniData;

    public int m_SortingOrder = 0;
    public int m_LoadVersion = -1;

    /// <summary>
    /// Fractional frame position; only its whole part reaches clips and tick delegates.
    /// </summary>
    float m_CurFrame = 0f;
    /// <summary>
    /// Taken from the playing clip's m_MaxKeyFrameCnt when Play starts it.
    /// </summary>
    int m_MaxFrame = 0;
    List<AttackTriggerEnterValues> m_ListForCollisionCheck = new List<AttackTriggerEnterValues>();

    /// <summary>
    /// An unknown name throws KeyNotFoundException from the dictionary.
    /// </summary>
    public CAniClip this[string name]
    {
        get
        {
            return m_Actions[name];
        }
    }

    public bool bIsPalying
    {
        get
        {
            return m_bIsPlaying;
        }
    }

    public CAniClip this[int idx]
    {
        get
        {
            return m_Actions[m_ActionKeys[idx]];
        }
    }


    /// <summary>
    /// Toggles the GameObject itself; while it is inactive Unity skips Update, so playback freezes
    /// on the current frame.
    /// </summary>
    public bool Visible
    {
        get
        {
            return this.gameObject.activeSelf;
        }
        set
        {
            this.gameObject.SetActive(value);
        }
    }
    string resPath
    {
        get
        {
            return m_ResPathName;
        }
    }

    /// <summary>
    /// Returns the live array, so writes by the caller change the manager's state without reaching
    /// any clip.
    /// </summary>
    public int [] GetCostumes()
    {
        return m_CostumesIdx;
    }

    public int GetCostume(int parts)
    {
        return m_CostumesIdx[parts];
    }

	private void TriggerTest(CDamagedObjAndEffType arg)
	{
	}

    /// <summary>
    /// Alternative setup: fills m_SprInImgDir from Resources only when it is empty, loads just the
    /// first clip and applies sorting layer and order. Returns false when the sprite path is empty,
    /// m_AniData is null or any step throws, leaving m_bIsInstalled false if the throw came before
    /// it was set.
    /// </summary>
    public bool Install()
    {
        if (resPath.Length == 0 || m_AniData == null)
            return false;

        try 
        {
            if (m_SprInImgDir.Keys.Count == 0)
            {
                Sprite[] sprs = Resources.LoadAll<Sprite>(resPath);
                for (int i = 0; i < sprs.Length; i++)
                    m_SprInImgDir.Add(sprs[i].name,sprs[i]);
            }
           
    		LoadCMDataForInstall(m_AniData);
    		SetSortingLayer(m_SortingLayerName);
    		SetOrder(m_SortingOrder);
	    	m_bIsInstalled = true;
        }
        catch
        {
            return false;
        }



        return true;
    }

    /// <summary>
    /// Gives the first index whose part name matches, or -1. Callers pass it on: SetFx treats -1 as
    /// every part, SetColor by index ignores it, and SetCostumeColor and SetCostume index arrays
    /// with it and throw.
    /// </summary>
    int GetCostumeIdxByName(string name)
    {
        for (int i = 0; i < m_ResName.Length; i++ )
        {
            if (name == m_ResName[i])
                return i;
        }
        return -1;
    }

    public int GetCurFrame
    {
        get { return (int)m_CurFrame; }
    }

    /// <summary>
    /// Returns null rather than an empty array when nothing is loaded; names come in dictionary
    /// enumeration order.
    /// </summary>
    public string[] GetChildrenName()
    {
        if (m_Actions.Count == 0)
            return null;

        string[] actionNames = new string[m_Actions.Count];
        int cnt = 0;
        foreach (var name in m_Actions)
        {
            actionNames[cnt++] = name.Key;
        }

        return actionNames;
    }

    /// <summary>
    /// Only records the index; unlike SetCostume it pushes nothing to the clips.
    /// </summary>
    public void ChangeCostume(int partsIdx, int costumeIdx)
    {
        if (m_CostumesIdx[partsIdx] == costumeIdx)
            return;

        m_CostumesIdx[partsIdx] = costumeIdx;            
    }


    /// <summary>
    /// Builds "parent_part_costume_image"; e.g. parent "hero", part "arm", costume 2 and image 5
    /// give "hero_arm_2_5".
    /// </summary>
    public string GetImageName(int partsIdx,int imgIdx)
    {
        m_StringBuilder.Length = 0;
        m_StringBuilder.AppendFormat("{0}_{1}_{2}_{3}", m_ResParentDirectName, m_ResName[partsIdx], m_CostumesIdx[partsIdx], imgIdx);
        return m_StringBuilder.ToString();
    }

    /// <summary>
    /// Reads the asset in stream order: int16 version, byte load type (1 means ETC, any other value
    /// keeps the current type), parent directory, part count and part names, clip count, then one
    /// clip. Every read depends on the one before, so reordering them misreads all later fields.
    /// </summary>
    void LoadCMDataForInstall(Object obj)
    {
		m_bIsMakeSpriteOk = true;

        CFile file = new CFile(obj);
        m_LoadVersion = file.File.ReadInt16();

        byte m_LoadTypeNum = file.File.ReadByte();
        if (m_LoadTypeNum == 1)
            m_LoadType = LoadType.ETC;
        m_ResParentDirectName = file.File.ReadString();
        int costumCnt = file.File.ReadInt32();
        if (costumCnt > 0)
        {
            m_ResName = new string[costumCnt];
            m_CostumesIdx = new int[costumCnt]; //m_ResName이랑 개수가 같다
            m_CostumesColor = new Color[costumCnt];
            m_FxTypeList = new CFxManager.eFxType[costumCnt];
        }

        for (int i = 0; i < costumCnt; i++)
        {
            m_ResName[i] = file.File.ReadString();
            m_FxTypeList[i] = CFxManager.eFxType.NONE;
            m_CostumesIdx[i] = 0;
            m_CostumesColor[i] = Color.white;
        }



        int clipCnt = file.File.ReadInt32();//액션 개수
        // ETC assets above version 2 carry an index of one name and one size per clip; it is read
        // and discarded here so the stream reaches the clip data.
        if (m_LoadType == LoadType.ETC && m_LoadVersion > 2)
        {
            for (int i = 0; i < clipCnt; i++){
                file.File.ReadString();
                file.File.ReadInt32();
            }                
        }

        // Only the first clip in the stream is constructed, whatever the clip count says.
        CAniClip aclip = new CAniClip(this.gameObject.transform, file.File, this);
        m_Actions.Add(aclip.Name, aclip);

        aclip.InitFrameAndChild();

        if (m_CurActionName.Length == 0)
            m_CurActionName = aclip.Name;
        else
            aclip.Visible(false);

        file.Close();
    }

    /// <summary>
    /// Same header layout as LoadCMDataForInstall, but builds object records for ETC assets, honors
    /// m_LoadClipName and reads every selected clip. Repeated calls on one instance add the same
    /// keys again to m_Actions and m_GameObjects, which throws.
    /// </summary>
    void LoadCMData(Object obj)
    {
        if (obj == null)
            return;

		m_bIsInstalled = false;

        CFile file = new CFile(obj);

        m_LoadVersion = file.File.ReadInt16();

        byte m_LoadTypeNum = file.File.ReadByte();
        if (m_LoadTypeNum == 1)
        {
            m_LoadType = LoadType.ETC;
            // With includeInactive true this returns the root as well as hidden children; two
            // transforms with the same name make the Add below throw.
            Transform[] transforms = this.gameObject.GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < transforms.Length; i++)
            {
                CGameObjectForCalInAniclipData cgo = new CGameObjectForCalInAniclipData();
                cgo.m_GameObject = transforms[i].gameObject;
				cgo.m_SpriteRenderer = transforms[i].gameObject.GetComponent<SpriteRenderer>();
				
				if (cgo.m_SpriteRenderer != null)
					cgo.m_SpriteRenderer.enabled = false;

                m_GameObjects.Add(transforms[i].name, cgo);
            }
        }
        else
        {
            // Non-ETC assets get no records; only the first child is hidden.
            if(this.gameObject.transform.childCount > 0)
				this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }

		// Provisional value: true when the ETC branch found more than one object, and set true
		// again below as soon as one clip is read.
		m_bIsInstalled = m_GameObjects.Keys.Count > 1;

		m_ResParentDirectName = file.File.ReadString();
		int costumCnt = file.File.ReadInt32();
		if (costumCnt > 0)
		{
			m_ResName = new string[costumCnt];
			m_CostumesIdx = new int[costumCnt]; //m_ResName이랑 개수가 같다
			m_CostumesColor = new Color[costumCnt];
			m_FxTypeList = new CFxManager.eFxType[costumCnt];
		}

		for (int i = 0; i < costumCnt; i++)
		{
			m_ResName[i] = file.File.ReadString();
			m_CostumesIdx[i] = 0;
			m_CostumesColor[i] = Color.white;
			m_FxTypeList[i] = CFxManager.eFxType.NONE;
		}



		int clipCnt = file.File.ReadInt32();//액션 개수

		int clipStartIdx = 0;
		int bytesToSkip = 0;
		bool bIsFindedClipIdx = false;

		// Example: clips A (10 bytes), B (20), C (30) with m_LoadClipName "B". A adds 10 to
		// bytesToSkip; B sets clipStartIdx 1 and stops the summing; C adds nothing. ReadBytes(10)
		// then passes A's data and the loop reads only B.
		if (m_LoadType == LoadType.ETC && m_LoadVersion > 2)
		{
			for (int i = 0; i < clipCnt; i++)
			{
				string n = file.File.ReadString();
				if (n == m_LoadClipName)
				{
					clipStartIdx = i;
					bIsFindedClipIdx = true;
				}

				int size = file.File.ReadInt32();

				if(!bIsFindedClipIdx)
					bytesToSkip += size;
			}
			// When the given name is found, only that one clip is read, because the loop runs from
			// clipStartIdx to clipStartIdx + 1; otherwise every clip is read.
			if (bIsFindedClipIdx)
			{
				file.File.ReadBytes(bytesToSkip);
				clipCnt = clipStartIdx + 1;
			}
		}
		// Each CAniClip constructor consumes its own bytes from the stream, so clips must be built
		// in file order.
		for (int i = clipStartIdx; i < clipCnt; i++)
		{
			CAniClip aclip = new CAniClip(this.gameObject.transform, file.File, this);
			m_ActionKeys.Add(aclip.Name);
			m_Actions.Add(aclip.Name, aclip);

			if (m_CurActionName.Length == 0)
				m_CurActionName = aclip.Name;
			else
				aclip.Visible(false);

			m_bIsInstalled = true;
		}

        // PreInstall sets this back to true immediately after this call.
        m_bIsMakeSpriteOk = false;
		file.Close();
    }

    /// <summary>
    /// Position of the current action in dictionary enumeration order, or -1 when the name is not a
    /// key.
    /// </summary>
    public int GetPlayAniClipIdx()
    {
        int cnt = 0;
        foreach (var clip in m_Actions)
        {
            if (clip.Key == m_CurActionName)
                return cnt;
            cnt++;
        }
        return -1;
    }

	/// <summary>
	/// Index overloads look up the name in m_ActionKeys; a bare null callback is ambiguous between
	/// the GameObject and string overloads, so omit it or cast it.
	/// </summary>
	public void Play(int idx, RepeatType rtype, System.Action<GameObject> delegateForEndAniName)
	{
		Play(m_ActionKeys[idx], rtype, delegateForEndAniName);
	}

    public void Play(int idx, RepeatType rtype = RepeatType.REPEAT_FOREAVER, System.Action<string> delegateForEndAniName=null)
    {
        Play(m_ActionKeys[idx], rtype, delegateForEndAniName);
    }

    /// <summary>
    /// Changes only the frame time; m_FramePerSecond is untouched, so SetSpeedMakeDefault and
    /// PreInstall restore the previous rate.
    /// </summary>
    public void SetSpeedInSupervisor(float sfp)
    {
        m_SecondPerFrame = sfp;
    }

    public void SetSpeedInSupervisor(int fps)
    {
        // An fps of 0 gives infinity, so Update's division yields 0 and the frame never advances.
        m_SecondPerFrame = 1f / (float)fps;
    }

	/// <summary>
	/// Only data is forwarded; when TriggerEnter is null the hit is dropped.
	/// </summary>
	public void AttackTriggerEnter(AttackTriggerEnterValues obj, CDamagedObjAndEffType data, string name1)
	{
		if (TriggerEnter != null)
			TriggerEnter(data);
	}

    /// <summary>
    /// Rewinds and keeps playing, firing both end callbacks on every loop.
    /// </summary>
    private void RepeatForeaver()
    {
        m_CurFrame = 0f;
        if (m_Actions[m_CurActionName].m_AniEndDelegate != null)
            m_Actions[m_CurActionName].m_AniEndDelegate(m_Actions[m_CurActionName].Name);
        if (m_Actions[m_CurActionName].m_AniEndCallback != null)
            m_Actions[m_CurActionName].m_AniEndCallback(this.gameObject);

        m_ListForCollisionCheck.Clear();


    }

    private void StopGoToFirst()
    {
        m_CurFrame = 0f;
        // Poses the clip at frame 0 now; Update then also passes frame 0 to the clip after this
        // returns.
        m_Actions[m_CurActionName].m_Item.Calculation(0);
        m_bIsPlaying = false;
        if (m_Actions[m_CurActionName].m_AniEndDelegate != null)
            m_Actions[m_CurActionName].m_AniEndDelegate(m_Actions[m_CurActionName].Name);
        if (m_Actions[m_CurActionName].m_AniEndCallback != null)
            m_Actions[m_CurActionName].m_AniEndCallback(this.gameObject);
    }


    /// <summary>
    /// Holds on m_MaxFrame, which Update then passes to the clip as the final pose.
    /// </summary>
    private void NoneOrStop()
    {            
        m_CurFrame = m_MaxFrame;
        m_bIsPlaying = false;
        if (m_Actions[m_CurActionName].m_AniEndDelegate != null)
            m_Actions[m_CurActionName].m_AniEndDelegate(m_Actions[m_CurActionName].Name);
        if (m_Actions[m_CurActionName].m_AniEndCallback != null)
            m_Actions[m_CurActionName].m_AniEndCallback(this.gameObject);
    }

    void Awake()
    {
    }

    /// <summary>
    /// Loads the animation asset from a Resources path and sets the sprite path before running
    /// PreInstall.
    /// </summary>
    public void PreInstallEX(string aniFileFullName, string respath, int layer = -1, string sortingLayerName = "", int sortingOrder = 0, string loadClipName = "", bool bIsRemoveChangeMap = true)
    {
        SetData(aniFileFullName);
        m_ResPathName = respath;
        PreInstall(layer, sortingLayerName, sortingOrder, loadClipName, bIsRemoveChangeMap);
    }

    /// <summary>
    /// Full setup: recompute frame time, fetch sprites for resPath, read the asset, start the first
    /// action if m_bIsPlayWithStart, register with CAnimationManager and apply layer and sorting.
    /// m_bIsStartCalled stops Init and Start from running it again.
    /// </summary>
    public void PreInstall(int layer=-1, string sortingLayerName="", int sortingOrder = 0, string loadClipName = "", bool bIsRemoveChangeMap = true)
    {
        m_SecondPerFrame = 1f / m_FramePerSecond;
        m_bIsRemoveChangeMap = bIsRemoveChangeMap;
        m_LoadClipName = loadClipName;

        m_UID = m_CreateNumberMaker++;
        m_Res = CAniResManager.GetSpriteDic(resPath, m_bIsRemoveChangeMap);
        m_SprInImgDir = m_Res.m_Items;

        // Cleared so LoadCMData makes the first clip it reads current.
        m_CurActionName = string.Empty;
         
        LoadCMData(m_AniData);
        m_bIsMakeSpriteOk = true;


        if ( sortingLayerName.Length != 0)
            m_SortingLayerName = sortingLayerName;

        if (layer >= 0)
            m_LayerIdx = layer;


        // The chosen name is saved and m_CurActionName cleared so Play cannot take its
        // already-playing early return for it.
        string backAniPlayName = m_CurActionName;
        m_CurActionName = string.Empty;
        if (m_bIsPlayWithStart)
            Play(backAniPlayName, RepeatType.REPEAT_FOREAVER);

        CAnimationManager.Instance.Add(this);
        m_bIsStartCalled = true;
                
		// Without installed clips, layer and sorting go straight to every child renderer and
		// transform; otherwise through the Set methods. SetLayer gets the raw argument, so a layer
		// of -1 ends up as layer 0.
		if (!m_bIsInstalled)
		{
			Transform[] transforms = this.gameObject.GetComponentsInChildren<Transform>(true);
			for (int i = 0; i < transforms.Length; i++)
				transforms[i].gameObject.layer = m_LayerIdx;

			SpriteRenderer[] rens = this.gameObject.GetComponentsInChildren<SpriteRenderer>(true);

			for (int i = 0; i < rens.Length; i++)
			{
				rens[i].sortingLayerName = m_SortingLayerName;
				rens[i].sortingOrder = sortingOrder;
			}
		}
		else
		{
			SetSortingLayer(m_SortingLayerName);
			SetOrder(sortingOrder);
			SetLayer(layer);
		}
	}

    /// <summary>
    /// Runs PreInstall with the stored inspector values, at most once, whether Start or a caller
    /// gets here first.
    /// </summary>
    public void Init()
    {
        if (m_bIsStartCalled)
            return;

        PreInstall(m_LayerIdx, m_SortingLayerName, m_SortingOrder, m_LoadClipName, m_bIsRemoveChangeMap);
    }

    void Start()
    {
        Init();
    }

    /// <summary>
    /// Example at 30 fps with deltaTime 0.05: m_CurFrame goes 2.9 to 4.4, the whole frame 2 to 4,
    /// so ticks and the clip see 4 and frame 3 is skipped. When the frame stays at 2, nothing else
    /// runs.
    /// </summary>
    void Update()
    {
        if (m_bIsPlaying == false)
            return;

        float curFrameBefore = (int)m_CurFrame;
        m_CurFrame += Time.deltaTime / m_SecondPerFrame;
        int curFrame = (int)m_CurFrame;

        if (curFrame == curFrameBefore) 
            return;//프레임이 바뀌지 않았다.

        for (int i = 0; i < m_DelegateList.Count; i++)//딜리게이트 콜백
            m_DelegateList[i].Tick(curFrame);

        // With m_MaxFrame 10 this fires on reaching frame 10 or later; any fractional overshoot is
        // discarded by the handlers.
        if (curFrame >= m_MaxFrame)//프레임이 넘어간 처리
        {
            switch (m_RepeatType)
            {
                case RepeatType.REPEAT_FOREAVER:
                    RepeatForeaver();
                    break;
               
                case RepeatType.STOP_GOTO_FIRST:
                    StopGoToFirst();
                break;

                default:
                    NoneOrStop();
                    break;
            }
            // Re-read because the handlers reset m_CurFrame; an end callback that calls Play also
            // changes m_CurActionName, so the next line updates the new clip.
            curFrame = (int)m_CurFrame;
        }

        m_Actions[m_CurActionName].Update(curFrame);
    }



    public void OnDestroy()
    {
    }

    public void SetLayer(string layerName)
    {
        // NameToLayer returns -1 for unknown names, which SetLayer clamps to layer 0.
        SetLayer(LayerMask.NameToLayer(layerName));
    }

    public void SetLayer(int layerIdx)
    {
        m_LayerIdx = layerIdx;
        if (m_LayerIdx < 0)
            m_LayerIdx = 0;

        // With clips loaded only m_GameObjects records change, and those exist only for ETC
        // assets; otherwise every child transform is set.
        if (m_Actions.Count > 0)
        {
            foreach (var item in m_GameObjects)
                item.Value.m_GameObject.layer = m_LayerIdx;
        }
        else
        {
            Transform[] transforms = this.gameObject.GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < transforms.Length; i++)
                transforms[i].gameObject.layer = m_LayerIdx;
        }
    }

	public void SetSortingLayer(string sortinLayerName)
    {
        m_SortingLayerName = sortinLayerName;
        if (m_Actions.Count > 0)
        {
            foreach (var item in m_GameObjects)
            {
				if(item.Value.m_SpriteRenderer != null)
					item.Value.m_SpriteRenderer.sortingLayerName = sortinLayerName;
            }
        }
        else
        {
            // Without includeInactive, renderers on inactive children are skipped here.
            SpriteRenderer[] rens = this.gameObject.GetComponentsInChildren<SpriteRenderer>();

			for (int i = 0; i < rens.Length; i++)
			{
				rens[i].sortingLayerName = sortinLayerName;
			}
        }
    }


    /// <summary>
    /// Stores the color only; unlike SetColor it does not refresh the current clip.
    /// </summary>
    public void SetCostumeColor(int partidx, Color col)
    {
        m_CostumesColor[partidx] = col;
    }

    /// <summary>
    /// Every clip gets the new costume, then the current clip is recolored.
    /// </summary>
    public void SetCostume(int partsidx, int idx)
    {
        m_CostumesIdx[partsidx] = idx;

        foreach (var item in m_Actions)
            item.Value.SetCostume(partsidx, idx);

        SetColorSelf();
    }


    public void SetCostumeColor(string partName, Color col)
    {
        m_CostumesColor[GetCostumeIdxByName(partName)] = col;
    }

    public void SetCostume(string partName, int idx)
    {
        int partType = GetCostumeIdxByName(partName);
        SetCostume(partType, idx);
    }


    public void SetDirection(Direction dir)
    {
        // Returns early on an unchanged direction, so the first call with RIGHT leaves the
        // transform as it is.
        if (dir == m_Direction)
            return;
        m_Direction = dir;
        // LEFT mirrors by turning 180 degrees about y; RIGHT and CNT both face 0.
        if (dir == Direction.LEFT)
        {
            m_LocalEulerAngles.y = 180f;
            this.gameObject.transform.localEulerAngles = m_LocalEulerAngles;
        }
        else
        {
            m_LocalEulerAngles.y = 0;
            this.gameObject.transform.localEulerAngles = m_LocalEulerAngles;
        }
    }



    public void SetFxExceptPart(string partName, CFxManager.eFxType fxType, bool savepartdata = true)
    {
        int partsidx = GetCostumeIdxByName(partName);
        SetFxExceptPart(partsidx, fxType, savepartdata);

    }

    /// <summary>
    /// Example with three parts, partsidx 1 and effect X: the stored list becomes X, NONE, X;
    /// partsidx -1 matches no part, so all three become X. With savepartdata false only the clips
    /// change.
    /// </summary>
    public void SetFxExceptPart(int partsidx, CFxManager.eFxType fxType, bool savepartdata = true)
    {
        if(savepartdata)
        {
            for(int i = 0;i < m_FxTypeList.Length;i++)
            {
                if (partsidx == i)
                    m_FxTypeList[i] = CFxManager.eFxType.NONE;
                else
                    m_FxTypeList[i] = fxType;
            }
        }

        foreach (var item in m_Actions)
            item.Value.SetFxExceptPart(partsidx, fxType);
    }

    public void SetFx(string partName, CFxManager.eFxType fxType, bool savepartdata = true)
    {
        int partsidx = GetCostumeIdxByName(partName);
        SetFx(partsidx, fxType,savepartdata);

    }

    public void SetFx(int partsidx, CFxManager.eFxType fxType, bool savepartdata = true)
    {
        if (savepartdata)
        {
            // A negative index applies the effect to every part.
            if (partsidx >= 0)
                m_FxTypeList[partsidx] = fxType;
            else
            {
                for (int i = 0; i < m_FxTypeList.Length; i++)
                    m_FxTypeList[i] = fxType;
            }
        }


        foreach (var item in m_Actions)
            item.Value.SetFx(partsidx, fxType);
    }


    /// <summary>
    /// All parts get the color, but only the current clip is refreshed; other clips update when
    /// they next apply colors.
    /// </summary>
    public void SetColor(Color col)
    {

        for (int i = 0; i < m_CostumesColor.Length; i++)
            m_CostumesColor[i] = col;

        m_Actions[m_CurActionName].SetColor();
    }

    public void SetColor(byte r, byte g, byte b, byte alpha = 255)
    {
        // Bytes map to 0..1 by dividing by 255, e.g. 128 becomes about 0.502.
        float fr = (float)r / 255.0f;
        float fg = (float)g / 255.0f;
        float fb = (float)b / 255.0f;        
        float fa = (float)alpha / 255.0f;

        for (int i = 0; i < m_CostumesColor.Length; i++)
        {
            m_CostumesColor[i].r = fr;
            m_CostumesColor[i].g = fg;
            m_CostumesColor[i].b = fb;
            m_CostumesColor[i].a = fa;
        }
        m_Actions[m_CurActionName].SetColor();
        
    }

    void SetColorSelf()
    {
        m_Actions[m_CurActionName].SetColor();
    }

    public void SetColor(float r, float g, float b, float alpha)
    {
        for (int i = 0; i < m_CostumesColor.Length; i++)
        {
            m_CostumesColor[i].r = r;
            m_CostumesColor[i].g = g;
            m_CostumesColor[i].b = b;
            m_CostumesColor[i].a = alpha;
        }
        m_Actions[m_CurActionName].SetColor();
    }

    public void SetColor(int partType, float r, float g, float b, float a = 1f)
    {
        // A negative index, such as -1 from GetCostumeIdxByName, is ignored.
        if (partType < 0)
            return;

        m_CostumesColor[partType].r = r;
        m_CostumesColor[partType].g = g;
        m_CostumesColor[partType].b = b;
        m_CostumesColor[partType].a = a;
        m_Actions[m_CurActionName].SetColor();
    }

    public void SetColor(int partType, byte r, byte g, byte b, byte a = 255)
    {
        if (partType < 0)
            return;

        m_CostumesColor[partType].r = (float)r / 255.0f;
        m_CostumesColor[partType].g = (float)g / 255.0f;
        m_CostumesColor[partType].b = (float)b / 255.0f;
        m_CostumesColor[partType].a = (float)a / 255.0f;
        m_Actions[m_CurActionName].SetColor();
    }

    public void SetColor(string partName, byte r, byte g, byte b, byte alpha = 255)
    {
        // An unknown part name changes nothing.
        for (int i = 0;i < m_ResName.Length;i++)
        {
            if (partName == m_ResName[i])
            {
                SetColor(i, r, g, b, alpha);
                break;
            }
        }
    }

    /// <summary>
    /// A stopped action always restarts because its name is cleared first; a playing action with
    /// the same repeat mode and callback continues without rewinding. For an unknown name the
    /// repeat mode has already changed when the lookup fails and the call returns.
    /// </summary>
    public void Play(string actionName, RepeatType rtype, System.Action<GameObject> callback)
    {
        if (m_bIsPlaying == false)
            m_CurActionName = string.Empty;
        if (m_CurActionName == actionName && m_RepeatType == rtype && callback == m_Actions[actionName].m_AniEndCallback)
            return;

        m_RepeatType = rtype;
        m_ListForCollisionCheck.Clear();


        try
        {
            if (m_Actions[actionName].m_AniEndCallback != callback)
                m_Actions[actionName].m_AniEndCallback = callback;
        }
        catch
        {
            Debug.Log(actionName);
            return;
        }


        m_bIsPlaying = true;
        m_CurFrame = 0;
        try
        {
            m_MaxFrame = m_Actions[actionName].m_MaxKeyFrameCnt;
        }
        catch
        {
            Debug.Log(actionName);
        }

        // InitFrameAndChild resets the clip so playback starts from its first frame.
        if (m_CurActionName != actionName)
            m_CurActionName = actionName;
        m_Actions[m_CurActionName].InitFrameAndChild();
        m_bIsPlaying = true;
    }

    /// <summary>
    /// Stores a name-taking end delegate; a GameObject callback set by the other overload stays
    /// attached and still fires at the end.
    /// </summary>
    public void Play(string actionName, RepeatType rtype = RepeatType.REPEAT_FOREAVER, System.Action<string> delegateForEndAniName = null)
    {
        if (m_bIsPlaying == false)
            m_CurActionName = string.Empty;
        if (m_CurActionName == actionName && m_RepeatType == rtype && delegateForEndAniName == m_Actions[actionName].m_AniEndDelegate)
            return;

        


        m_RepeatType = rtype;
        m_ListForCollisionCheck.Clear();
        try
        {
            if (m_Actions[actionName].m_AniEndDelegate != delegateForEndAniName)
                m_Actions[actionName].m_AniEndDelegate = delegateForEndAniName;
        }
        catch
        {
            Debug.Log(base.name);
            return;
        }



        m_bIsPlaying = true;
        m_CurFrame = 0;
        try
        {
            m_MaxFrame = m_Actions[actionName].m_MaxKeyFrameCnt;
        }
        catch
        {
            Debug.Log(actionName);
        }

        if (m_CurActionName != actionName)
            m_CurActionName = actionName;
        m_Actions[m_CurActionName].InitFrameAndChild();
        m_bIsPlaying = true;
    }

    /// <summary>
    /// Keeps m_CurFrame, so Resume continues from the same frame, while the next Play rewinds
    /// because nothing is playing.
    /// </summary>
    public void Stop()
    {
        m_bIsPlaying = false;
    }

    public void Pause(float time)
    {
        m_bIsPlaying = false;
    }

    public void Pause()
    {
        m_bIsPlaying = false;
    }

    public void Resume()
    {
        if (m_bIsPlaying)
            return;
        m_bIsPlaying = true;
    }


    /// <summary>
    /// Restores the rate from m_FramePerSecond, which SetSpeed(int) has overwritten if it was
    /// called.
    /// </summary>
    public void SetSpeedMakeDefault()
    {
        SetSpeed(m_FramePerSecond);
    }

    public void SetSpeed(int fps)
    {
        m_SecondPerFrame = 1f / fps;
        m_FramePerSecond = fps;
    }

    /// <summary>
    /// Private; an int argument picks the public overload, which also updates m_FramePerSecond.
    /// </summary>
    void SetSpeed(float oneFrameTime)
    {
        m_SecondPerFrame = oneFrameTime;
    }

    /// <summary>
    /// The order is scaled by 100 as a base; e.g. 3 gives 300. Without clips each renderer keeps
    /// its last two digits, so 205 becomes 305.
    /// </summary>
    public void SetOrder(int idx)
    {
        m_SortingOrder = idx;
        idx *= 100;
        if (m_Actions.Count > 0)
        {
            foreach (var item in m_Actions)
            {
                item.Value.SetOrder(idx);
            }
        }
        else
        {
            SpriteRenderer[] rens = this.gameObject.GetComponentsInChildren<SpriteRenderer>();

                int tempidx = 0;
                for(int i = 0 ;i < rens.Length ; i++)
                {
                    tempidx = rens[i].sortingOrder % 100;
                    rens[i].sortingOrder = (idx + tempidx);
                }
            
        }
    }

    public enum Direction
    {
        LEFT,
        RIGHT,
        CNT
    }

    /// <summary>
    /// The loaders only ever switch to ETC, from a load-type byte of 1.
    /// </summary>
    public enum LoadType
    {
        HERO,
        ETC,
        PARTS
    }

    public void SetData(string str)
    {
      // Resources.Load returns null for a missing asset, after which LoadCMData returns at once
      // and Install returns false.
      m_AniData = Resources.Load(str);
    }

}
