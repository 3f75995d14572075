/*
 * Moves a missile in a straight line, speeding up every frame, and clears its effect once it
 * passes 200 units beyond the camera's right edge.
 */
using UnityEngine;

public class CEffectAIMissile : CEffectAiBase {

	float m_Speed;
	protected Vector2 m_Start = Vector2.zero;
	Vector2 m_Direction = Vector2.zero;
	Vector2 m_Pos = Vector2.zero;

	public CEffectAIMissile(CObjectBase obj, Vector2 dir, float speed, Vector2 start )
	:base(obj){
		m_Start = start;
		m_Direction = dir;
		m_Speed = speed;
        m_ParentObj.vPos = start;
	}

	public override void Tick () {
        m_Pos = m_ParentObj.vPos;
        m_Pos.x += m_Direction.x * Time.deltaTime * m_Speed;
        m_Pos.y += m_Direction.y * Time.deltaTime * m_Speed;
        if (m_Pos.x > CCameraManager.Instance.Right + 200)
        {
            m_ParentObj.GetComponent<CEffectBase>().ClearEffect();
            return;
		}
		// Speed grows by a factor of (1 + deltaTime) each frame, which is about 2.7 times per
		// second.
		m_Speed += m_Speed * Time.deltaTime;
        m_ParentObj.vPos = m_Pos;
	}
}
