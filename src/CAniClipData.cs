/*
 * Builds and drives one node of a keyframed 2D sprite animation tree loaded from a binary stream.
 * Load reads this node's flags and keyframe tracks, creates or reuses a GameObject registered in
 * the root manager's name-keyed table, then recursively reads a nested clip and child nodes.
 * InitFrame applies frame 0 of every track, and Calculation applies the tracks for a given frame
 * to this node and then to each child. All rendering state (position, scale, Euler angles,
 * colours, image index, collider box) is cached in the shared per-name record m_GOFCIAD, so each
 * step writes to Unity only when a value changes. The public Set* methods let outside code
 * override fx, costume, sorting order and alpha on top of that cached state.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class CAniClipData
{
    /// <summary>
    /// Id returned with the last collider box applied; InitFrame and calcolliderData both update it
    /// and compare against it to detect a changed box.
    /// </summary>
    public int	m_ColliderID;
    public int m_UID;

    //애니클립 매니저
    public CAniClipManager m_Root = null;

    //애니파일 부분
    public string name = string.Empty;
    /// <summary>
    /// Keyframe tracks for this node, filled by Load and queried per frame by InitFrame and the
    /// cal* methods.
    /// </summary>
    CKeyFrameData m_KeyFrameData = new CKeyFrameData();
    /// <summary>
    /// Children evaluated after this node by Calculation: the nested clip's item and each child
    /// node read in Load.
    /// </summary>
    List<CAniClipData> m_Items = new List<CAniClipData>();

    [HideInInspector]
	public bool m_bIsAttackArea;
	[HideInInspector]
	public bool m_bisMissile;
	[HideInInspector]
    public int m_ColliderEffectType;  //충돌파티 이펙트 타입

	//유니티상에서 캘큘레이션 하기쉽게 하기위해 유니티 : 에니메이션 관련된 부분.
    CAniClipManager.CGameObjectForCalInAniclipData m_GOFCIAD = null;

    delegate void FunctionForCalcucate(int frame);

    public CAniClipData()
    {
    }

    /// <summary>
    /// Load runs before the UID is taken, so child nodes built inside Load take their numbers
    /// first; a node with one child gets n+1 while its child gets n.
    /// </summary>
    public CAniClipData( UnityEngine.Transform parent, BinaryReader fp, CAniClipManager root, CAniClip ac )
    {
        Load( parent, fp, root, ac );
        m_UID = root.uidMaker++;
    }

	/// <summary>
	/// Looks the GameObject up by name on each access, so it fails if the name is not registered in
	/// the root table.
	/// </summary>
	public UnityEngine.Transform trans
	{
		get	{
			return	m_Root.m_GameObjects[name].m_GameObject.transform;
		}
	}

    /// <summary>
    /// The sorting layer is refreshed only when showing a node that has a renderer; the active flag
    /// is toggled only when the root's load type is PARTS.
    /// </summary>
    public void Visible(bool bIsVisible)
    {
        if (m_GOFCIAD.m_SpriteRenderer != null && bIsVisible == true)
        {
            m_GOFCIAD.m_SpriteRenderer.sortingLayerName = m_Root.m_SortingLayerName;
        }

        if (m_Root.m_LoadType == CAniClipManager.LoadType.PARTS)
            m_GOFCIAD.m_GameObject.SetActive(bIsVisible);
    }
	/// <summary>
	/// Makes sure this object carries a CAniClipDataCalculator pointing back at this node, reusing
	/// or rebinding an existing one, before applying frame 0.
	/// </summary>
	public void InitFrameAndChild()
	{
        CAniClipDataCalculator cCalc = m_GOFCIAD.m_GameObject.GetComponent<CAniClipDataCalculator>();
        if (cCalc == null)
			m_GOFCIAD.m_GameObject.AddComponent<CAniClipDataCalculator>().m_AniClipData = this;
		else
		if (cCalc.m_AniClipData != this)
		{
			cCalc.m_AniClipData = this;
		}

		InitFrame();
	}
	/// <summary>
	/// Ranges are rebuilt first so every GetX(0) below reads valid data; unlike Calculation_, every
	/// track is applied here regardless of its key count.
	/// </summary>
	public void	InitFrame()	{
		m_KeyFrameData.FrameRangeData();		
		Point idx = m_KeyFrameData.GetImage( 0 );

		// A negative image x means no image at frame 0; otherwise x indexes the root's costume, fx
		// and colour tables, so it must be within their bounds.
		if (   idx.x >= 0 )
		{
			m_GOFCIAD.m_CostumeIdx = m_Root.m_CostumesIdx[ idx.x ];

			if( m_GOFCIAD.SpriteEnabled == false && m_GOFCIAD.m_CostumeIdx >= 0 )
			{
				m_GOFCIAD.SpriteEnabled = true;
				if (m_GOFCIAD.m_FxManager == null)
					m_GOFCIAD.m_FxManager = m_GOFCIAD.m_GameObject.AddComponent<CFxManager>();
				m_GOFCIAD.m_FxManager.SetFx(m_Root.m_FxTypeList[idx.x]);
			}

			// SetImage is called only when the image pair changed, so a node already showing this
			// image keeps its sprite.
			if( idx.x != m_GOFCIAD.m_ImageIdx.x || idx.y != m_GOFCIAD.m_ImageIdx.y )
			{
				m_GOFCIAD.m_ImageIdx = idx;
				SetImage( m_Root.GetImageName(  m_GOFCIAD.m_ImageIdx.x, m_GOFCIAD.m_ImageIdx.y ) );
			}
		} else {
			if( m_GOFCIAD.m_SpriteRenderer != null )
			{
				m_GOFCIAD.SpriteEnabled = false;
				m_GOFCIAD.m_ImageIdx = idx;
			}
		}
		 PointF pos = m_KeyFrameData.GetPosition(0 );
		m_GOFCIAD.m_Pos.x = pos.x;
		m_GOFCIAD.m_Pos.y = pos.y;

		m_GOFCIAD.m_GameObject.transform.localPosition = m_GOFCIAD.m_Pos;

		 PointF scale = m_KeyFrameData.GetScale( 0 );
		m_GOFCIAD.m_Scale.x = scale.x;
		m_GOFCIAD.m_Scale.y = scale.y;

		m_GOFCIAD.m_GameObject.transform.localScale = m_GOFCIAD.m_Scale;
        
		float angle = m_KeyFrameData.GetAngle( 0 );
        // Alpha keys are on a 0 to 255 scale, so a key of 128 becomes about 0.502.
        float alpha = m_KeyFrameData.GetAlpha( 0 ) / 255.0f;
		Point flip = m_KeyFrameData.GetFlip( 0 );

		int visible = m_KeyFrameData.GetVisible( 0 );
        RectangleF collider = m_KeyFrameData.GetCollider( 0, ref m_ColliderID );
        mycolor color =  m_KeyFrameData.GetColor( 0 );

        
		// A zero-width box at frame 0 turns the collider off; any other width goes through
		// calcolliderData, which compares with m_ColliderID just set by GetCollider above.
		if( collider.w == 0.0f )
		{
			if( m_GOFCIAD.m_Collider != null )
				 m_GOFCIAD.m_Collider.enabled = false;
		} else {
            calcolliderData( 0 );
		}

		 bool	bIsVisible = !(visible == 0);
		if( m_GOFCIAD.m_SpriteRenderer != null )	{
			if( m_Root.m_bIsAniObject == false )	{
                // Keeps the last two digits of the key's order and adds the root order in
                // hundreds: key 7 with root order 3 gives 307. A negative key keeps its sign under
                // C# %, so key -5 with root 3 gives 295.
                int sortingOrder = m_KeyFrameData.GetSortingOrder( 0 ) % 100 + m_Root.m_SortingOrder * 100;

				if( m_GOFCIAD.m_SOrder != sortingOrder )
				{
					m_GOFCIAD.m_SOrder = sortingOrder;
					m_GOFCIAD.m_SpriteRenderer.sortingOrder = m_GOFCIAD.m_SOrder;
				}
			}

			if( 
				m_GOFCIAD.m_SpriteRenderer.color.r != color.r ||
				m_GOFCIAD.m_SpriteRenderer.color.g != color.g ||
				m_GOFCIAD.m_SpriteRenderer.color.b != color.b ||
				m_GOFCIAD.m_SpriteRenderer.color.a != alpha )
			{
				m_GOFCIAD.m_Color.r = color.r;
				m_GOFCIAD.m_Color.g = color.g;
				m_GOFCIAD.m_Color.b = color.b;
				m_GOFCIAD.m_Color.a = alpha;

				 // The key colour reaches the renderer only when the costume tint is pure white
				 // with full alpha; a tinted costume keeps the tint set by SetImage, though
				 // m_Color still records the key values.
				 if( idx.x >= 0 && m_Root.m_CostumesColor[m_GOFCIAD.m_ImageIdx.x].r == 1.0f && 
					m_Root.m_CostumesColor[m_GOFCIAD.m_ImageIdx.x].g == 1.0f && m_Root.m_CostumesColor[m_GOFCIAD.m_ImageIdx.x].b == 1.0f && 
					m_Root.m_CostumesColor[m_GOFCIAD.m_ImageIdx.x].a == 1.0f )
					m_GOFCIAD.m_SpriteRenderer.color = m_GOFCIAD.m_Color;
			}
		}

         // Set when any Euler component changes, so localEulerAngles is written once for rotation
         // and both flips together.
         bool bflag = false;

        if( m_GOFCIAD.m_Angle.z != angle )
        {
            m_GOFCIAD.m_Angle.z = angle;
            bflag = true;
        }

		// A horizontal flip is done as a 180 degree turn about Y and a vertical flip as 180 about
		// X, leaving Z for the keyed rotation.
		if( flip.x != 0 )	{
			if( m_GOFCIAD.m_Angle.y == 0.0f )
			{
				m_GOFCIAD.m_Angle.y = 180.0f;
                bflag = true;
			}
		}
        else {
			if( m_GOFCIAD.m_Angle.y != 0.0f )
			{
				m_GOFCIAD.m_Angle.y = 0.0f;
                bflag = true;
			}
		}

		if( flip.y != 0 )	{
			if( m_GOFCIAD.m_Angle.x == 0.0f )
			{
				m_GOFCIAD.m_Angle.x = 180.0f;
                bflag = true;
			}
		} else {
			if( m_GOFCIAD.m_Angle.x != 0.0f )
			{
				m_GOFCIAD.m_Angle.x = 0.0f;
                bflag = true;
			}
		}

        if( bflag == true )
            m_GOFCIAD.m_GameObject.transform.localEulerAngles = m_GOFCIAD.m_Angle;

        // SetActive is called only when the cached visibility differs, and then only if activeSelf
        // does not already match.
        if( m_GOFCIAD.m_bisVisible != bIsVisible )
        {
            if( visible == 0 )
            {
                if( m_GOFCIAD.m_GameObject.activeSelf == true )
                    m_GOFCIAD.m_GameObject.SetActive( false );
            }
            else if( m_GOFCIAD.m_GameObject.activeSelf == false )
                m_GOFCIAD.m_GameObject.SetActive( true );
        }

        m_GOFCIAD.m_bisVisible = bIsVisible;
	}

	/// <summary>
	/// Frame 0 rebuilds the key ranges, so playback is expected to pass through frame 0 before
	/// later frames are read.
	/// </summary>
	public	void	 Calculation_( int frame )	{
		if( frame == 0)	{
			m_KeyFrameData.FrameRangeData();			
		}

        // Image, flip and missile tracks run with a single key; the other tracks run only with two
        // or more keys, so a single key for them is applied once by InitFrame and never
        // re-evaluated.
        if( m_KeyFrameData.imgDataCnt >= 1 )
            calImgData( frame );

        if( m_KeyFrameData.posDataCnt > 1 )  
            calposData( frame );

		if( m_KeyFrameData.scaleDataCnt > 1 ) 
            calscaleData( frame );

		if( m_KeyFrameData.angleDataCnt > 1 ) 
            calangleData( frame );
			
        if( m_KeyFrameData.flipDataCnt >= 1 ) 
            calflipData( frame );

        if( m_KeyFrameData.orderDataCnt > 1 ) 
            calorderData( frame );
			
        if( m_KeyFrameData.alphaDataCnt > 1 ) 
            calalphaData( frame );
        if( m_KeyFrameData.visibleDataCnt > 1 ) 
            calvisibleData( frame );
		
		if( m_KeyFrameData.colorDataCnt > 1 ) 
            calcolorData( frame );


		if( m_KeyFrameData.colliderDataCnt > 1 ) 
			calcolliderData( frame );

        if( m_KeyFrameData.missileDataCnt >= 1 ) 
            calmissileData( frame );
    
    }

    /// <summary>
    /// Depth-first: this node's tracks first, then each child in load order with the same frame
    /// number.
    /// </summary>
    public	void	 Calculation( int frame )	{
		Calculation_( frame );
		foreach( CAniClipData item in m_Items )	{
			item.Calculation( frame );
		}
    }

	// 애니메이션 데이터 파트, 저장된 데이터로 불러들인다.
	public	void	 Load( UnityEngine.Transform parent, BinaryReader fp, CAniClipManager root, CAniClip ac1)	{
        // Fields are read in a fixed order that must match the file: name, effect type byte,
        // attack flag byte, missile flag byte, keyframe data, nested clip marker, child count and
        // children.
        m_Root = root;

        // Above version 4 the name is a length-prefixed string; older data stores a 16-bit number
        // whose decimal text becomes the name, e.g. 12 gives "12".
        if(root.m_LoadVersion > 4)
		name = fp.ReadString();
		else
            name = fp.ReadInt16().ToString();


        // The node registers itself in the owning clip's flat item list before its children are
        // read, so that list is in pre-order.
        ac1.m_Items.Add(this);
		//타격 이펙트인 경우
		m_ColliderEffectType = fp.ReadByte();
		// Flag bytes count as true only when exactly 1; any other value, including 2, reads as
		// false.
		m_bIsAttackArea		= fp.ReadByte() == 1;
		m_bisMissile		= fp.ReadByte() == 1;
		m_KeyFrameData.Load( fp, root.m_LoadVersion );

		// 캐릭터 엡에서 돌이갈떄는 데이터만 사용
		if( root.m_bIsInstalled == false )	{
            CAniClipManager.CGameObjectForCalInAniclipData go = new CAniClipManager.CGameObjectForCalInAniclipData();
     		GameObject tgo = new GameObject();
     		tgo.name = name;

     		CAniClipDataCalculator cCalc =  tgo.GetComponent<CAniClipDataCalculator>();
     		
            if (cCalc == null)
     			tgo.AddComponent<CAniClipDataCalculator>().m_AniClipData = this;
    		else
    		if (cCalc.m_AniClipData != this)
    		{
    			cCalc.m_AniClipData = this;
    		}

            // A renderer is added only if the image track has several keys or its first key has an
            // image, starting disabled until InitFrame or calImgData enables it.
            if (m_KeyFrameData.imgDataCnt > 1 || m_KeyFrameData.GetImage(0).x != -1)    {
                go.m_SpriteRenderer = tgo.AddComponent<SpriteRenderer>();
                go.SpriteEnabled = false;
            }

            tgo.transform.SetParent( parent );

            go.m_GameObject = tgo;
            m_Root.m_GameObjects.Add(name, go);

            // New objects start at the parent's origin with unit scale; frame data sets the real
            // values later.
            tgo.transform.localScale = Vector2.one;
            tgo.transform.localPosition = Vector2.zero;
		}
        else
        {
                
            if (m_KeyFrameData.imgDataCnt > 1 || m_KeyFrameData.GetImage(0).x != -1)
            {
                if (m_Root.m_GameObjects[name].m_SpriteRenderer == null)
                {
                    m_Root.m_GameObjects[name].m_SpriteRenderer = m_Root.m_GameObjects[name].m_GameObject.AddComponent<SpriteRenderer>();
                    m_Root.m_GameObjects[name].SpriteEnabled = false;
                }
            }
        }

        // Any collider key gets a BoxCollider2D; a newly added one becomes a trigger with a
        // non-kinematic Rigidbody2D whose gravity is zero so the body does not fall. The size
        // starts at zero until frame data sets it.
        if (m_KeyFrameData.colliderDataCnt > 0)
        {
            if( m_Root.m_GameObjects[name].m_Collider == null )
                m_Root.m_GameObjects[name].m_Collider = m_Root.m_GameObjects[name].m_GameObject.GetComponent<BoxCollider2D>();

            if (m_Root.m_GameObjects[name].m_Collider == null)
            {
                m_Root.m_GameObjects[name].m_Collider = m_Root.m_GameObjects[name].m_GameObject.AddComponent<BoxCollider2D>();
                m_Root.m_GameObjects[name].m_Collider.isTrigger = true;

                Rigidbody2D rigBody = m_Root.m_GameObjects[name].m_GameObject.AddComponent<Rigidbody2D>();
                rigBody.isKinematic = false;
                rigBody.gravityScale = 0.0f;
            }
            m_Root.m_GameObjects[name].m_Collider.size = Vector2.zero;
        }
		
		
		// A non-negative marker means a nested clip follows in the stream, parented to this
		// object; its root item becomes one of this node's children.
		Int32 cnt = fp.ReadInt32();

		// only frame data
		if(	cnt >=0 )	{
			CAniClip child = new CAniClip( m_Root.m_GameObjects[name].m_GameObject.transform, fp, root );
			m_Items.Add( child.m_Item );
		}

		// Child nodes follow, each read recursively with the same stream, so the stream position
		// after this loop is the end of the whole subtree.
		Int32 count = fp.ReadInt32();

		for(int i = 0;  i < count;  ++i)	{
			CAniClipData obj = new CAniClipData( m_Root.m_GameObjects[name].m_GameObject.transform, fp, root, ac1);
			m_Items.Add( obj );
		}

        // Bound last, after all children are read, so a child registering the same name does not
        // leave this node pointing at a stale record.
        m_GOFCIAD = m_Root.m_GameObjects[name];
        SetCalDegate();
   }

    /// <summary>
    /// Order of early exits: no costume shows nothing; a null name hides the sprite; an unchanged
    /// name leaves everything, including colour, untouched.
    /// </summary>
    public void SetImage( string imgname )   {
        if( m_GOFCIAD.m_CostumeIdx < 0 )  {
			return;
		}

        if(imgname == null )    {
            m_GOFCIAD.SpriteEnabled = false;;
            return;
        }

        if( m_GOFCIAD.m_SpriteName == imgname ) return;
		
        m_GOFCIAD.m_SpriteName = imgname;

        int idx =  m_GOFCIAD.m_ImageIdx.x;

        // Re-enabling also restores this part's fx; m_FxManager is assumed present here, as
        // InitFrame and calImgData add it when they first enable the sprite.
        if( m_GOFCIAD.SpriteEnabled == false )   {
            m_GOFCIAD.SpriteEnabled = true;
            if( idx >= 0 )
                m_GOFCIAD.m_FxManager.SetFx(m_Root.m_FxTypeList[idx]);
        }

		// The sprite is assigned only once the root reports its sprite table is ready; before that
		// only name, layer and colour are updated.
		if( m_Root.m_bIsMakeSpriteOk == true)
        	m_GOFCIAD.m_SpriteRenderer.sprite = m_Root.m_SprInImgDir[imgname];

        m_GOFCIAD.m_SpriteRenderer.sortingLayerName = m_Root.m_SortingLayerName;

        if( idx < 0 ) return;

        // Draws the costume tint with alpha equal to frame alpha times costume alpha: frame alpha
        // 0.5 and costume alpha 0.8 give 0.4.
        Color tcol = m_Root.m_CostumesColor[idx];
        m_GOFCIAD.m_ColorForCal.r = tcol.r;
        m_GOFCIAD.m_ColorForCal.g = tcol.g;
        m_GOFCIAD.m_ColorForCal.b = tcol.b;

        m_GOFCIAD.m_ColorForCal.a = m_GOFCIAD.m_Color.a * tcol.a;
        
        m_GOFCIAD.m_SpriteRenderer.color = m_GOFCIAD.m_ColorForCal;
    }

    void SetCalDegate()
    {
        
    }

    void calNothingData( int frame )	{

    }

    /// <summary>
    /// Applies the image key for a frame: no image hides the sprite, a negative costume hides it
    /// but still records the index, a changed index swaps the sprite, and an unchanged index
    /// re-enables a hidden sprite.
    /// </summary>
    void calImgData( int frame )	{

        Point idx = m_KeyFrameData.GetImage( frame );

        if( idx.x >= 0 )   {
            m_GOFCIAD.m_CostumeIdx = m_Root.m_CostumesIdx[ idx.x ];

			int previousIdx = m_GOFCIAD.m_ImageIdx.x;

			// Recording the index before returning lets a later SetCostume for this part find the
			// node by its part index.
			if( m_GOFCIAD.m_CostumeIdx < 0 )			{
        		if( m_GOFCIAD.m_SpriteRenderer != null )
        		{
        			m_GOFCIAD.SpriteEnabled = false;
        		}
        		
        		
        		m_GOFCIAD.m_ImageIdx.x = idx.x;
                m_GOFCIAD.m_ImageIdx.y = idx.y;
				
				return;
			}

            if( idx.x != m_GOFCIAD.m_ImageIdx.x || idx.y != m_GOFCIAD.m_ImageIdx.y )   {
                // The renderer and fx manager are created lazily the first time an image appears
                // on a node loaded without a renderer.
                if( m_GOFCIAD.m_SpriteRenderer == null )	{
                    if( m_GOFCIAD.m_SpriteRenderer == null )   {
                        m_GOFCIAD.m_SpriteRenderer = m_GOFCIAD.m_GameObject.AddComponent<SpriteRenderer>();
                        m_GOFCIAD.m_FxManager = m_GOFCIAD.m_GameObject.AddComponent<CFxManager>();

						if( idx.x >= 0)
							m_GOFCIAD.m_FxManager.SetFx(m_Root.m_FxTypeList[idx.x]);
                    }

                    if ( m_Root.m_bIsAniObject == false ) {
                        m_GOFCIAD.m_SOrder = m_KeyFrameData.GetSortingOrder( frame ) % 100 + m_Root.m_SortingOrder * 100;
                        m_GOFCIAD.m_SpriteRenderer.sortingOrder = m_GOFCIAD.m_SOrder;
                    }
                }

                if( m_GOFCIAD.SpriteEnabled == false )   {
                    m_GOFCIAD.SpriteEnabled = true;
                    if( m_GOFCIAD.m_FxManager == null )
                        m_GOFCIAD.m_FxManager = m_GOFCIAD.m_GameObject.AddComponent<CFxManager>();
					m_GOFCIAD.m_FxManager.SetFx(m_Root.m_FxTypeList[idx.x]);

                    if ( m_Root.m_bIsAniObject == false ) {
                        m_GOFCIAD.m_SOrder = m_KeyFrameData.GetSortingOrder( frame ) % 100 + m_Root.m_SortingOrder * 100;
                        m_GOFCIAD.m_SpriteRenderer.sortingOrder = m_GOFCIAD.m_SOrder;
                    }
                }

                m_GOFCIAD.m_ImageIdx = idx;
                SetImage( m_Root.GetImageName(  idx.x, idx.y ) );
            }
            else if(m_GOFCIAD.SpriteEnabled == false)    {
                m_GOFCIAD.SpriteEnabled = true;
                if( previousIdx >= 0 )
					m_GOFCIAD.m_FxManager.SetFx(m_Root.m_FxTypeList[previousIdx]);

                if ( m_Root.m_bIsAniObject == false ) {
                    m_GOFCIAD.m_SOrder = m_KeyFrameData.GetSortingOrder( frame ) % 100 + m_Root.m_SortingOrder * 100;
                    m_GOFCIAD.m_SpriteRenderer.sortingOrder = m_GOFCIAD.m_SOrder;
                }
            }

        	// The costume tint is reapplied every frame with an image, using the stored frame
        	// alpha times costume alpha.
        	if( idx.x >= 0 )
			{
                Color tcol = m_Root.m_CostumesColor[m_GOFCIAD.m_ImageIdx.x];
                m_GOFCIAD.m_ColorForCal.r = tcol.r;
                m_GOFCIAD.m_ColorForCal.g = tcol.g;
                m_GOFCIAD.m_ColorForCal.b = tcol.b;

                m_GOFCIAD.m_ColorForCal.a = m_GOFCIAD.m_Color.a * tcol.a;
                
                m_GOFCIAD.m_SpriteRenderer.color = m_GOFCIAD.m_ColorForCal;
			}
        }else if( m_GOFCIAD.m_SpriteRenderer != null )   {
            m_GOFCIAD.SpriteEnabled = false;
        }

        m_GOFCIAD.m_ImageIdx.x = idx.x;
        m_GOFCIAD.m_ImageIdx.y = idx.y;
    }


    /// <summary>
    /// Position, scale and angle are written to the transform only when the keyed value differs
    /// from the cache, to avoid redundant Unity calls.
    /// </summary>
    void calposData( int frame )	{
        PointF pos = m_KeyFrameData.GetPosition( frame );

        if( pos.x != m_GOFCIAD.m_Pos.x || m_GOFCIAD.m_Pos.y != pos.y )   {
            m_GOFCIAD.m_Pos.x = pos.x;
            m_GOFCIAD.m_Pos.y = pos.y;

            m_GOFCIAD.m_GameObject.transform.localPosition = m_GOFCIAD.m_Pos;
        }
    }

    void calscaleData( int frame )	{
        PointF scale = m_KeyFrameData.GetScale( frame );

        if( scale.x != m_GOFCIAD.m_Scale.x  ||   m_GOFCIAD.m_Scale.y != scale.y )   {
            m_GOFCIAD.m_Scale.x = scale.x;
            m_GOFCIAD.m_Scale.y = scale.y;

            m_GOFCIAD.m_GameObject.transform.localScale = m_GOFCIAD.m_Scale;
        }
    }

    void calangleData( int frame )	{
        float angle = m_KeyFrameData.GetAngle( frame );

        if(  angle != m_GOFCIAD.m_Angle.z )    {
            m_GOFCIAD.m_Angle.z = angle;
            m_GOFCIAD.m_GameObject.transform.localEulerAngles = m_GOFCIAD.m_Angle;
        }
    }

    /// <summary>
    /// Objects flagged m_bIsAniObject keep their sorting order; it is not driven by keys or
    /// SetOrder.
    /// </summary>
    void calorderData( int frame )
    {
        if ( m_Root.m_bIsAniObject == true ) return;

        if( m_GOFCIAD.m_SpriteRenderer != null )	{
            int sortingOrder = m_KeyFrameData.GetSortingOrder( frame ) % 100 + m_Root.m_SortingOrder * 100;

            if( m_GOFCIAD.m_SOrder != sortingOrder )
            {
                m_GOFCIAD.m_SpriteRenderer.sortingOrder = sortingOrder;
                m_GOFCIAD.m_SOrder = sortingOrder;
            }
        }
    }


    /// <summary>
    /// Key colour applies only to parts whose costume tint is white in RGB; otherwise the costume
    /// colour wins.
    /// </summary>
    void calcolorData( int frame )	{
        if( m_Root.m_GameObjects[name].m_ImageIdx.x < 0 ) return;
        if( m_Root.m_CostumesColor[m_GOFCIAD.m_ImageIdx.x].r != 1.0f || 
            m_Root.m_CostumesColor[m_GOFCIAD.m_ImageIdx.x].g != 1.0f || m_Root.m_CostumesColor[m_GOFCIAD.m_ImageIdx.x].b != 1.0f ) return;

        if( m_GOFCIAD.m_SpriteRenderer != null )	{
            mycolor color = m_KeyFrameData.GetColor( frame );

            if( m_GOFCIAD.m_Color.r != color.r ||
                m_GOFCIAD.m_Color.g != color.g ||
                m_GOFCIAD.m_Color.b != color.b )
            {
                m_GOFCIAD.m_Color.r = color.r;
                m_GOFCIAD.m_Color.g = color.g;
                m_GOFCIAD.m_Color.b = color.b;

                // The renderer gets key RGB with the alpha last sent to the renderer, while
                // m_Color.a is restored so it keeps the unmixed frame alpha used by other methods.
                float alphaBack = m_GOFCIAD.m_Color.a;
                m_GOFCIAD.m_Color.a = m_GOFCIAD.m_ColorForCal.a;
                
                m_GOFCIAD.m_SpriteRenderer.color = m_GOFCIAD.m_Color;
                m_GOFCIAD.m_Color.a = alphaBack;
            }
        }
    }
	
    /// <summary>
    /// m_Color.a stores the raw key alpha; the renderer gets alpha multiplied by costume alpha. Key
    /// 204 gives 0.8, and with costume alpha 0.5 the renderer gets 0.4.
    /// </summary>
    void calalphaData( int frame )	{
        if( m_Root.m_GameObjects[name].m_ImageIdx.x < 0 ) return;

        if( m_GOFCIAD.m_SpriteRenderer != null )	{
            float alpha = m_KeyFrameData.GetAlpha( frame ) / 255.0f;

            if( m_GOFCIAD.m_Color.a != alpha )   {
                float mixalpha = alpha * m_Root.m_CostumesColor[m_GOFCIAD.m_ImageIdx.x].a;
                m_GOFCIAD.m_Color.a = alpha;

                // A tinted costume draws its own RGB; a pure white costume draws the key colour,
                // where raw and mixed alpha are equal because costume alpha is 1.
                if( m_Root.m_CostumesColor[m_GOFCIAD.m_ImageIdx.x].r != 1.0f || m_Root.m_CostumesColor[m_GOFCIAD.m_ImageIdx.x].g != 1.0f ||
                    m_Root.m_CostumesColor[m_GOFCIAD.m_ImageIdx.x].b != 1.0f || m_Root.m_CostumesColor[m_GOFCIAD.m_ImageIdx.x].a != 1.0f )
                 {
                    m_GOFCIAD.m_ColorForCal.r = m_Root.m_CostumesColor[m_GOFCIAD.m_ImageIdx.x].r;
                    m_GOFCIAD.m_ColorForCal.g = m_Root.m_CostumesColor[m_GOFCIAD.m_ImageIdx.x].g;
                    m_GOFCIAD.m_ColorForCal.b = m_Root.m_CostumesColor[m_GOFCIAD.m_ImageIdx.x].b;
                    m_GOFCIAD.m_ColorForCal.a = mixalpha;
                    m_GOFCIAD.m_SpriteRenderer.color = m_GOFCIAD.m_ColorForCal;
                } else {
                    m_GOFCIAD.m_ColorForCal.a = m_GOFCIAD.m_Color.a;
                    m_GOFCIAD.m_SpriteRenderer.color = m_GOFCIAD.m_Color;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds both flip angles from the key each frame, so clearing a flip resets the axis to 0;
    /// Z rotation is kept.
    /// </summary>
    void calflipData( int frame )	{
        float x = 0, y = 0;

        Point flip = m_KeyFrameData.GetFlip( frame );

        if( flip.x != 0 )   
            y = 180.0f;

        if( flip.y != 0 )   
            x = 180.0f;
        
        if( x != m_GOFCIAD.m_Angle.x || y != m_GOFCIAD.m_Angle.y )   {
            m_GOFCIAD.m_Angle.x = x;
            m_GOFCIAD.m_Angle.y = y;

            m_GOFCIAD.m_GameObject.transform.localEulerAngles = m_GOFCIAD.m_Angle;
        }
    }

    /// <summary>
    /// Applies the collider key for a frame and compares it with the cached box and id so the
    /// collider is resized only when the box or id changes.
    /// </summary>
    void calcolliderData( int frame )	{
        if( m_GOFCIAD.m_Collider == null ) return;

        int id = 0;
        int add = 1;

        // Odd frames move attack areas by +1 on both world axes and even frames by -1, so the
        // object shifts back and forth by one unit each frame while the box is active.
        if( frame % 2 == 0 )
            add = -1;

        //충돌체크 영역(x, y 중점 포함)과 때린 솟트 번호
        RectangleF collider = m_KeyFrameData.GetCollider( frame, ref id );

        // Unchanged box and id: the collider is only re-enabled and, for attack areas, shifted as
        // above.
        if( collider.w == m_GOFCIAD.m_ColliderSize.x && collider.h == m_GOFCIAD.m_ColliderSize.y && 
            m_GOFCIAD.m_ColliderCenter.x == collider.x && m_GOFCIAD.m_ColliderCenter.y == collider.y &&
            m_ColliderID == id )    {

			if( m_GOFCIAD.m_Collider.enabled == false ) 
                m_GOFCIAD.m_Collider.enabled = true;

            if( m_bIsAttackArea == true )
                m_GOFCIAD.m_GameObject.transform.position = new Vector2( m_GOFCIAD.m_GameObject.transform.position.x + add, m_GOFCIAD.m_GameObject.transform.position.y + add );

            return;
        }

        m_ColliderID = id;

		// A box with zero width or zero height turns the collider off, but its size and offset are
		// still stored.
		if( collider.w != 0 && collider.h != 0 )   {
			if( m_GOFCIAD.m_Collider.enabled == false ) 
				 m_GOFCIAD.m_Collider.enabled = true;

            if( m_bIsAttackArea == true )
                m_GOFCIAD.m_GameObject.transform.position = new Vector2( m_GOFCIAD.m_GameObject.transform.position.x + add, m_GOFCIAD.m_GameObject.transform.position.y + add );
        }else {
			 m_GOFCIAD.m_Collider.enabled = false;
		}

        m_GOFCIAD.m_ColliderSize.x = collider.w;
        m_GOFCIAD.m_ColliderSize.y = collider.h;

        m_GOFCIAD.m_Collider.size = m_GOFCIAD.m_ColliderSize;

        m_GOFCIAD.m_ColliderCenter.x = collider.x;
        m_GOFCIAD.m_ColliderCenter.y = collider.y;

        m_GOFCIAD.m_Collider.offset = m_GOFCIAD.m_ColliderCenter;
    }


	/// <summary>
	/// Hiding only deactivates the object; showing again restores sprite enabling, fx and costume
	/// tint from the last recorded part index, because those could have been changed while it was
	/// inactive.
	/// </summary>
	void calvisibleData( int frame )	{
        int visible = m_KeyFrameData.GetVisible( frame );

        if( visible == 0 )   {
            if( m_GOFCIAD.m_bisVisible == true)   {
                m_GOFCIAD.m_bisVisible = false;
                m_GOFCIAD.m_GameObject.SetActive( false );
            }
        }
        else if( m_GOFCIAD.m_bisVisible == false )   {
            
            
            int previousImgIdxId = m_GOFCIAD.m_ImageIdx.x;

            if( m_GOFCIAD.m_SpriteRenderer != null )
            {
            	// The sprite is enabled only if this frame has an image, even though the object is
            	// made active regardless.
            	if( m_KeyFrameData.GetImage( frame ).x >= 0 )
            		m_GOFCIAD.SpriteEnabled = true;
            		
            	if( previousImgIdxId >= 0 )
            	{
            		if( m_GOFCIAD.m_FxManager == null )
            			m_GOFCIAD.m_FxManager = m_GOFCIAD.m_GameObject.AddComponent<CFxManager>();
            		m_GOFCIAD.m_FxManager.SetFx(m_Root.m_FxTypeList[previousImgIdxId]);
            	}
            }
            
            m_GOFCIAD.m_GameObject.SetActive(true);
            
            if( previousImgIdxId >= 0 )
            {
            	Color tcol = m_Root.m_CostumesColor[previousImgIdxId];

				m_GOFCIAD.m_FxManager.SetFx(m_Root.m_FxTypeList[previousImgIdxId]);
				
                m_GOFCIAD.m_ColorForCal.r = tcol.r;
                m_GOFCIAD.m_ColorForCal.g = tcol.g;
                m_GOFCIAD.m_ColorForCal.b = tcol.b;
                m_GOFCIAD.m_ColorForCal.a = m_GOFCIAD.m_Color.a * tcol.a;
                
                m_GOFCIAD.m_SpriteRenderer.color = m_GOFCIAD.m_ColorForCal;
            }
            
            m_GOFCIAD.m_bisVisible = true;
        }
    }



    /// <summary>
    /// Each frame whose missile key is set calls the root's callback with this object's world
    /// position and world Euler angles; with no callback set nothing happens.
    /// </summary>
    void calmissileData( int frame )	{
        bool bShoot = m_KeyFrameData.GetMissile(frame);
        

        if( bShoot == true && m_Root.MissileCallback != null)	{
            m_Root.MissileCallback(m_GOFCIAD.m_GameObject.transform.position, m_GOFCIAD.m_GameObject.transform.eulerAngles );
        }
    }

    //using External
	//sprite renderer의 sort order 조정
    public void SetOrder( int idx ) {
        // The new order is idx plus the last two digits of the current order: current 307 with idx
        // 500 gives 507, so idx is expected to already be a multiple of 100.
        if ( m_Root.m_bIsAniObject == true ) return;

        if( m_GOFCIAD.m_SpriteRenderer != null )	{
            m_GOFCIAD.m_SpriteRenderer.sortingOrder = idx + m_GOFCIAD.m_SpriteRenderer.sortingOrder % 100;
        }
    }

	//이펙트 설정
    public void SetFx( int partsIdx, CFxManager.eFxType fxType )   {
        
        
        // A partsIdx of -1 targets every node that shows an image; NONE restores the part's
        // default fx from the root's fx list.
        if( m_GOFCIAD.m_ImageIdx.x == partsIdx || partsIdx == -1 ) {

            if( m_GOFCIAD.m_ImageIdx.x != -1 ) {
                if( fxType == CFxManager.eFxType.NONE )   {
                    int partIdx = m_GOFCIAD.m_ImageIdx.x;
                    fxType = m_Root.m_FxTypeList[partIdx];
                }

                 m_GOFCIAD.m_FxManager.SetFx(  fxType );
            }
        }
    }

    /// <summary>
    /// Inverse of SetFx: targets every node that shows an image from a part other than partsIdx,
    /// with the same NONE fallback.
    /// </summary>
    public void SetFxExceptPart( int partsIdx, CFxManager.eFxType fxType )   {
        
        
        if( m_GOFCIAD.m_ImageIdx.x != partsIdx && m_GOFCIAD.m_ImageIdx.x != -1) {

            if( fxType == CFxManager.eFxType.NONE )   {
                int partIdx = m_GOFCIAD.m_ImageIdx.x;
                fxType = m_Root.m_FxTypeList[partIdx];
            }

             m_GOFCIAD.m_FxManager.SetFx(  fxType );
        }
    }


    //코스츔 설정
    public void SetCostume( int partsidx, int idx )   {
        // Nodes without a renderer are skipped; a negative partsidx matches every part. A
        // non-negative costume index shows the sprite, a negative one hides it.
        if( m_GOFCIAD.m_SpriteRenderer != null )	{
            if( m_GOFCIAD.m_ImageIdx.x == partsidx || partsidx < 0 ) {
                m_GOFCIAD.m_CostumeIdx = idx;

                if( idx >= 0 && m_GOFCIAD.SpriteEnabled == false) {
                    m_GOFCIAD.SpriteEnabled = true;
                    SetImage( m_Root.GetImageName(m_GOFCIAD.m_ImageIdx.x, m_GOFCIAD.m_ImageIdx.y) );
                }else if( idx >= 0 ) {
                    SetImage( m_Root.GetImageName(m_GOFCIAD.m_ImageIdx.x,m_GOFCIAD.m_ImageIdx.y) );
                }else if( idx < 0 )  {
                	m_GOFCIAD.SpriteEnabled = false;
                }
            }
        }
    }

    //잔상 알파 설정
    public void SetAlpha( float alpha )   {

        // Used for trails: the given alpha is multiplied by the current frame alpha, e.g. 0.5
        // times 0.8 gives 0.4, while costume alpha is not included here.
        if( m_GOFCIAD.m_SpriteRenderer != null && m_GOFCIAD.m_ImageIdx.x >= 0 )	{

            alpha = alpha *  m_GOFCIAD.m_Color.a;

            // A non-white costume keeps its RGB tint; a white one uses the current key colour.
            if( m_Root.m_CostumesColor[m_GOFCIAD.m_ImageIdx.x].r != 1.0f || m_Root.m_CostumesColor[m_GOFCIAD.m_ImageIdx.x].g != 1.0f || 
				m_Root.m_CostumesColor[m_GOFCIAD.m_ImageIdx.x].b != 1.0f )   {
                m_GOFCIAD.m_ColorForCal.r = m_Root.m_CostumesColor[m_GOFCIAD.m_ImageIdx.x].r;
                m_GOFCIAD.m_ColorForCal.g = m_Root.m_CostumesColor[m_GOFCIAD.m_ImageIdx.x].g;
                m_GOFCIAD.m_ColorForCal.b = m_Root.m_CostumesColor[m_GOFCIAD.m_ImageIdx.x].b;
                m_GOFCIAD.m_ColorForCal.a = alpha;

                m_GOFCIAD.m_SpriteRenderer.color = m_GOFCIAD.m_ColorForCal;
            }else {
                m_GOFCIAD.m_ColorForCal.r = m_GOFCIAD.m_Color.r;
                m_GOFCIAD.m_ColorForCal.g = m_GOFCIAD.m_Color.g;
                m_GOFCIAD.m_ColorForCal.b = m_GOFCIAD.m_Color.b;
                m_GOFCIAD.m_ColorForCal.a = alpha;
                
                m_GOFCIAD.m_SpriteRenderer.color = m_GOFCIAD.m_ColorForCal;
            }
        }
    }

    /// <summary>
    /// Reapplies the costume tint with frame alpha times costume alpha; any exception, such as a
    /// part index outside the colour table, is caught and logged with the index and table length
    /// instead of propagating.
    /// </summary>
    public void SetColor()
    {
		if(   m_GOFCIAD.m_ImageIdx.x >= 0)	{
			if( m_GOFCIAD.m_SpriteRenderer != null )	{
				try  {
		            Color tcol = m_Root.m_CostumesColor[m_GOFCIAD.m_ImageIdx.x];
		            m_GOFCIAD.m_ColorForCal.r = tcol.r;
		            m_GOFCIAD.m_ColorForCal.g = tcol.g;
		            m_GOFCIAD.m_ColorForCal.b = tcol.b;
		            m_GOFCIAD.m_ColorForCal.a = m_GOFCIAD.m_Color.a * tcol.a;
		            
		            m_GOFCIAD.m_SpriteRenderer.color = m_GOFCIAD.m_ColorForCal;
				}catch{
					Debug.Log( m_GOFCIAD.m_ImageIdx.x.ToString() + " " + m_Root.m_CostumesColor.Length );
				}
			}
		}
    }
    
}
