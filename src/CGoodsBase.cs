/*
 * Base for dropped goods; used as is, it is a coin. Create launches the item. Update runs
 * NormalCalculation while bouncing; the landing that brings the bounce count to 3 calls
 * NormalNextStep, which switches to MoveToHeroCalculation. On reaching the leader,
 * MoveToHeroNextStep calls Reset and PlusGoods. Subclasses override these hooks to change the
 * reward, and m_DamageCalTime is the shared timer for both the bounce arc and the homing speed-up.
 */
using UnityEngine;

public class CGoodsBase : MonoBehaviour
{
    /// <summary>
    /// Base bounce height. Create scales it by a random 1 to 1.6 into m_DamageUpHeight.
    /// </summary>
    public readonly int m_ConstBoundHeight = 300;

    public bool m_bIsCreated;
    public int m_Amount;

    protected float m_OrginPosy;
    protected float m_Speed;
    protected int m_BoundNum;
    protected bool m_bIsCheckeHero;
    /// <summary>
    /// When true, homing runs instead of bouncing, because Update checks this flag first.
    /// </summary>
    public bool m_bIsGoToHero;
    protected bool m_bIsBounding;
    protected bool m_bIsCheckHero;
    protected int m_DamagedUpHeight = 300;
    protected float m_DamageUpHeight;
    protected float m_DamageCalTime;
    protected Vector2 m_CurPos;
    SpriteRenderer m_Sprite;
    Vector2 m_HidePos;

    void Start()
    {
        Init();

        // Reset moves items here, level with the ground line but far off-screen.
        m_HidePos = new Vector2( -10000f , CGameManager.AnchorPosY);
    }

    void Update()
    {
        if(m_bIsGoToHero){
            MoveToHeroCalculation();
            return;
        }
    
        if (m_bIsBounding)
        {
            NormalCalculation();
        }
    }

    /// <summary>
    /// Parks the item off-screen at x -10000 and caches the SpriteRenderer. Create tints m_Sprite,
    /// so Init must run before Create.
    /// </summary>
    public void Init()
    {
        m_CurPos = new Vector2( -10000f , 0f );
        transform.localPosition = m_CurPos;

        m_Sprite = GetComponent<SpriteRenderer>();
    }

    public void Reset()
    {
        m_CurPos = m_HidePos;
        transform.localPosition = m_CurPos;
        m_bIsBounding = false;
        m_bIsCheckeHero = false;
        m_bIsGoToHero = false;
    }

    public void CheckInCameraAndAnimationPlayOrStop(float sx, float ex)
    {
        
    }

    protected virtual void MakeAniIdle()
    {
    }

    /// <summary>
    /// unitPos selects both size and tint. unitPos % 3 picks scale 1, 1.2 or 1.5, and (unitPos / 3)
    /// % 6 picks the colour. For unitPos 7 that gives scale 1.2 and green; for unitPos 20 it gives
    /// scale 1.5 and white, because 6 % 6 wraps back to 0.
    /// </summary>
    public void Create(Vector2 pos, int money, int speed, int unitPos)
    {

        Color[] colorsetForNpc = { Color.white, Color.yellow, Color.green, Color.blue, Color.red, Color.cyan };
        m_Amount = money;
        m_CurPos = pos;
        transform.localPosition = m_CurPos;
        m_Speed = speed * Random.Range(0.5f, 0.7f);
        m_DamageUpHeight = (int)(m_ConstBoundHeight * Random.Range(1f, 1.6f));
        m_bIsBounding = true;
        m_DamageCalTime = 0f;
        
        
        int graphicTense = unitPos % 3;
        if (graphicTense == 0)
        {
            gameObject.transform.localScale = Vector2.one;
        }
        else if (graphicTense == 1)
        {
            gameObject.transform.localScale = new Vector3(1.2f, 1.2f);
        }
        else gameObject.transform.localScale = new Vector3(1.5f, 1.5f);

        Color color = colorsetForNpc[(unitPos / 3) % colorsetForNpc.Length];
        m_Sprite.color = color;
        m_BoundNum = 1;
    }

    /// <summary>
    /// For the first 0.3 s of each arc, y rises at h*(0.2 - t)*13/bounces. With h 300 at t=0 that
    /// is 780 per second, and the rate turns negative after 0.2 s. After 0.3 s the item falls 500
    /// per second to the ground line, and each bounce is lower because of the divisor.
    /// </summary>
    void NormalCalculation()
    {
        if (m_DamageCalTime < 0.3)
        {
            m_CurPos.y += m_DamageUpHeight * Time.deltaTime * (0.2f - m_DamageCalTime) * 13 / m_BoundNum;
        }
        else
        {
            m_CurPos.y -= 500 * Time.deltaTime;
            // Landing clamps the item to the ground, restarts the arc timer, and halves the
            // horizontal drift.
            if (m_CurPos.y < CGameManager.AnchorPosY)
            {
                MakeAniIdle();
                m_DamageCalTime = 0f;
                m_bIsCheckHero = true;
                m_CurPos.y = CGameManager.AnchorPosY;
                m_BoundNum++;
                m_Speed /= 2f;
                if (m_BoundNum >= 3)
                {
                    NormalNextStep();
                }
            }
        }
        float x = m_CurPos.x;
        x += m_Speed * Time.deltaTime;
        m_CurPos.x = x;
        m_DamageCalTime += Time.deltaTime;
        transform.localPosition = m_CurPos;
    }

    virtual protected void NormalNextStep()
    {
        m_bIsBounding = false;
        m_bIsGoToHero = true;
        m_Speed = 0f;
    }

    void MoveToHeroCalculation()
    {
        // which means one of the hero in a team 
        int minGap = 30;
        CHero hero = CPartyManager.Instance.GetLeader();
        // Adding the leader's movement this frame aims at where the leader is about to be, not
        // where it was.
        float distx = hero.xPos - m_CurPos.x + hero.MoveThisFrame;
        float disty = hero.vPos.y - m_CurPos.y;

        // Collection triggers once the item is within 30 units of the leader on both axes.
        if (Mathf.Abs(distx) < minGap && Mathf.Abs(disty) < minGap)
        {
            MoveToHeroNextStep();
            PlaySound();
        }
        else
        {
            const float division = 5;
            // Each frame closes 1/(5 - t) of the gap, and t grows 10 per second from near zero,
            // because the last landing cleared it. At first a fifth of the gap closes each frame;
            // after 0.3 s (t=3) half of it does, so the item speeds up as it nears.
            float sdiv = division - m_DamageCalTime;

            // each distance divide by the same time 
            m_CurPos.x += distx / sdiv;
            m_CurPos.y += disty / sdiv;
            
            // this is the math for fill the distance a little bit by a little bit
            transform.localPosition = m_CurPos;
            m_DamageCalTime += Time.deltaTime * 10f;
        }
    }

    public virtual void PlaySound()
    {
    }

    virtual protected void MoveToHeroNextStep()
    {
        m_bIsGoToHero = false;
        m_DamageCalTime = 0f;

        Reset();
        PlusGoods();
    }

    virtual protected void PlusGoods()
    {
        CSoundManager.Instance.PlayEffect(CSoundManager.eEfSndType.EST_COIN);
        CGoodsManager.Instance.RemoveCoin(this);
    }
}
