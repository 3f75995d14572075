/*
 * Turns collider overlaps into hit reports: an attack-area collider entering a non-attack collider
 * under another root sends the target root and the attacker's effect type to its own root's
 * AttackTriggerEnter.
 */
using UnityEngine;
public class AttackTriggerEnterValues
{
	public int atackerID;
	public int defenderID;
	public int attackerAttackID;
}
public class CAniClipDataCalculator : MonoBehaviour
{
	public CAniClipData		m_AniClipData;
	
	private void OnTriggerEnter2D(Collider2D other)
	{
		CAniClipDataCalculator otherCalc = other.gameObject.GetComponent<CAniClipDataCalculator>();

		if (otherCalc == null)
			return;

		if (m_AniClipData.m_Root == otherCalc.m_AniClipData.m_Root)
			return;
                
		// Both overlapping objects get this call, but only the attack side passes, so one overlap
		// yields at most one report.
		if (m_AniClipData.m_bIsAttackArea && !otherCalc.m_AniClipData.m_bIsAttackArea)
		{
			if (m_AniClipData.m_Root.TriggerEnter != null)
			{
				CDamagedObjAndEffType data = new CDamagedObjAndEffType();

				data.Data = otherCalc.m_AniClipData.m_Root;
				data.EffectType = m_AniClipData.m_ColliderEffectType;

				AttackTriggerEnterValues obj = new AttackTriggerEnterValues();
				obj.atackerID = m_AniClipData.m_UID;
				obj.defenderID = otherCalc.m_AniClipData.m_Root.m_UID;
				obj.attackerAttackID = m_AniClipData.m_ColliderID;

				m_AniClipData.m_Root.AttackTriggerEnter(obj, data, otherCalc.m_AniClipData.m_Root.name);
			}
		}
	}
}
