using UnityEngine;

public class CEffectAiGuidedMissile : CEffectAiBase {
	public float MoveSpeed = 400;
	public float RotateSpeed = 10;
	public float Tracking = 0.1f;
	/// <summary>
	/// Seeds the steering timer when the AI is created.
	/// </summary>
	private float time = Time.time;

	public CEffectAiGuidedMissile(CObjectBase obj, CObjectBase target)
        :base(obj){
		m_Target = target;
        // Rotated so local up, the direction of travel, starts pointing along +x.
        obj.transform.localEulerAngles = new Vector3(0, 0, -90);
	}

	public override void Tick () {

        m_ParentObj.transform.Translate(Vector2.up * MoveSpeed * Time.deltaTime);

		// A target that has died or been destroyed is dropped, so the missile flies on straight
		// instead of homing on the parked or reused object.
		if (m_Target != null && m_Target.Action == CObjectBase.eAction.DIE)
			m_Target = null;

		// Steers only once Tracking seconds have passed since the last reset, and a reset needs an
		// exact rotation match.
		if (m_Target != null && Time.time - time >= Tracking ) {
			Vector2 vector2Target = m_Target.transform.position - m_ParentObj.transform.position;
			// Minus 90 because the missile flies along local up, not local right.
			float angle = Mathf.Atan2 (vector2Target.y, vector2Target.x) * Mathf.Rad2Deg - 90;
			Quaternion rot = Quaternion.AngleAxis (angle, Vector3.forward);
			m_ParentObj.transform.rotation = Quaternion.Slerp (m_ParentObj.transform.rotation, rot, RotateSpeed * Time.deltaTime);
			if (m_ParentObj.transform.rotation == rot) {
				time = Time.time;
			}
		}
	}
}
