/*
 * Drops a box pickup that bounces along the ground, then homes in on the party leader and, on
 * arrival, credits one box of its type to CGameInfo. Motion comes from the inherited CGoodsBase
 * Update: Create starts the bounce, NormalNextStep switches to homing, and MoveToHeroNextStep
 * finishes the pickup.
 */
using UnityEngine;

public class CBoxObj : CGoodsBase {

    public enum eBoxType
    {
        NORMAL,
        UNIQUE
    }


    SpriteRenderer m_Renderer;
    eBoxType m_Type;

    protected override void NormalNextStep()
    {
        m_bIsBounding = false;
        m_bIsGoToHero = true;
        m_Speed = 0f;
    }
    
    /// <summary>
    /// Order: the box is credited and handed back to CGoodsManager before Reset parks it at the
    /// hide position.
    /// </summary>
    protected override void MoveToHeroNextStep()
    {
        m_bIsGoToHero = false;
        CGameInfo.Instance.AddBox(m_Type); 
        CGoodsManager.Instance.RemoveBox(this);
        Reset();
    }
    
    /// <summary>
    /// The horizontal speed is scaled by a random 0.5 to 0.7, so a speed of 400 gives 200 to 280.
    /// The bounce height is 300 times a random 1 to 1.6, which is 300 to 480.
    /// </summary>
    public void Create(Vector2 pos, int speed, eBoxType type)
    {
        m_Type = type;
        m_CurPos = pos;
        transform.localPosition = m_CurPos;
        m_Speed = speed * Random.Range(0.5f, 0.7f);
        m_DamageUpHeight = (int)(m_ConstBoundHeight * Random.Range(1f, 1.6f));
        m_bIsBounding = true;
        m_DamageCalTime = 0f;
        m_BoundNum = 1;
        if (type == eBoxType.NORMAL)
        {
           m_Renderer.sprite = Resources.Load<Sprite>("etc/normal_box");
        }
        else
        {
            m_Renderer.sprite = Resources.Load<Sprite>("etc/super_box");
        }

        m_Renderer.sortingLayerName = "box";      
        gameObject.layer = LayerMask.NameToLayer("tile");
    }

    // Use this for initialization
    void Start () {
        // m_Renderer is only set here, so Create has to run after Start or the sprite assignment
        // has no renderer.
        m_Renderer = GetComponent<SpriteRenderer>();
    }

}
