/*
 * Effect object whose motion comes from one CEffectAiBase at a time, ticked in Update. AddMissile
 * or AddGuidedMissile replaces the current AI, and touching an enemy clears the effect.
 */
using UnityEngine;

public class CEffectBase : CObjectBase {
    CEffectAiBase m_AI;
    // Use this for initialization
    void Start () {
        Init();
        m_ObjType = eObjType.EFFECT;
    }

    // Update is called once per frame
    void Update () {
        if (m_AI != null)
        {
            m_AI.Tick();
        }
    }


    public override void ColliderEnterTrigger(CDamagedObjAndEffType arg)
    {
        CObjectBase parent = arg.Data.gameObject.GetComponent<CObjectBase>();
        if (parent.m_ObjType != eObjType.ENEMY)
        {
            return;
        }

        ClearEffect();
    }

    /// <summary>
    /// The AI is dropped before the object goes back to CEffectManager, so Update stops moving it.
    /// </summary>
    public void ClearEffect()
    {
        m_AI = null;
        CEffectManager.Instance.Clear(gameObject);
    }

    public void AddMissile(Vector2 pos, Vector2 dir, float speed)
    {
        m_AI = new CEffectAIMissile(gameObject.GetComponent<CObjectBase>(), dir, speed, pos);
    }

    public void AddGuidedMissile(CObjectBase target)
    {
        m_AI = new CEffectAiGuidedMissile(gameObject.GetComponent<CObjectBase>(), target);
    }
}
