/*
 * Base for heroes, pets, enemies and other animated actors. It holds position, HP with a linked HP
 * bar, facing and action. Init must run first: it creates the damage-effect helper, caches the
 * CAniClipManager, and routes that component's trigger callback to ColliderEnterTrigger, which
 * subclasses override. The Direction, Clear and HP setters all rely on those references.
 */
using System;
using UnityEngine;

// Base class for the objects and characters in this game
public class CObjectBase : MonoBehaviour
{
    public enum eObjType { OBJ, HERO, FELLOW, ENEMY, EFFECT, MAX };

    public enum eAction  // the list of the action that the character is suppose to use
    {
        NONE = -1,
        IDLE,
        RUN,
        DIE,
        STUN,
        WIN,
        FLY
    };

    public enum eState
    {
        NONE,
        ENTRANCE,
        ONGAME,
        DIE,
        EXIT,
        VICTORY,
        FINDENEMY,
    }

    public enum eDirection { LEFT, RIGHT };

    protected eState m_State = eState.NONE;
    public CObjDamageEffect m_DamagedEffect;

    [HideInInspector]
    public CAniClipManager m_Anim;

    eDirection m_Direction = eDirection.LEFT;
    protected eAction m_Action;
    
    protected Vector2 m_CurPos;

    protected long m_MaxHP;
    [HideInInspector]
    protected long m_Hp = 1000;

    public eObjType m_ObjType = eObjType.OBJ;
    
    public int MoveSpeed
    {
        get { return 400; }
    }

    /// <summary>
    /// Clamps the value to 0..m_MaxHP before storing it and pushing it to the HP bar. Setting 1500
    /// with a max of 1000 stores 1000, and -5 stores 0.
    /// </summary>
    public virtual long HP
    {
        get { return m_Hp; }
        set
        {
            if (value < 0)
                value = 0;

            if (value >= m_MaxHP)
                value = m_MaxHP;

            m_Hp = value;

            m_Hpbar.HP = value;
        }
    }

    /// <summary>
    /// Setting the maximum also refills HP to full, without going through the HP clamp.
    /// </summary>
    public long MaxHP
    {
        get { return m_MaxHP; }
        
        set
        {
            m_MaxHP = value;
            m_Hp = value;
            m_Hpbar.MaxHP = value;
        }
    }

    public virtual eAction Action
    {
        get { return m_Action; }
        set
        {
            m_Action = value;
        }
    }

    public Vector2 vPos
    {
        get { return m_CurPos; }
        set
        {
            m_CurPos = value;
            transform.localPosition = m_CurPos;
        }
    }

    public virtual float yPos
    {
        get { return m_CurPos.y; }

        // This stores y only. The transform moves on the next vPos or xPos write.
        set
        {
            m_CurPos.y = value;
        }
    }

    public virtual float xPos
    {
        get { return m_CurPos.x; }
        
        set
        {
            m_CurPos.x = value;
            transform.localPosition = m_CurPos;
        }
    }

    public eDirection Direction
    {
        get { return m_Direction; }
        set
        {
            m_Direction = value;
            // The cast relies on LEFT and RIGHT having the same integer values as
            // CAniClipManager.Direction.
            m_Anim.SetDirection((CAniClipManager.Direction)((int)value));
        }
    }

    virtual public void Init()
    {
        m_DamagedEffect = new CObjDamageEffect(this);
        m_Anim = GetComponent<CAniClipManager>();
        m_Anim.TriggerEnter = new Action<CDamagedObjAndEffType>(ColliderEnterTrigger);
    }

    public void Clear()
    {
        m_Anim.Stop();
        // Moves the object off-screen through xPos, which also updates its transform.
        xPos = -10000f;
    }

    public CHpBar m_Hpbar;

    public virtual void ColliderEnterTrigger( CDamagedObjAndEffType arg  )
    {
        Debug.Log("cobjbase::CollisionCallback");
    }
}
