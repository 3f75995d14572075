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
		CAniClipDataCalculator carg = other.gameObject.GetComponent<CAniClipDataCalculator>();

		if (carg == null)
			return;

		// Parts of the same character share m_Root, so a character never hits itself.
		if (m_AniClipData.m_Root == carg.m_AniClipData.m_Root)
			return;
                
		// Only an attack area touching a non-attack area reports a hit; two attack areas or two
		// body areas do nothing.
		if (m_AniClipData.m_bIsAttackArea && !carg.m_AniClipData.m_bIsAttackArea)
		{
			if (m_AniClipData.m_Root.TriggerEnter != null)
			{
				CDamagedObjAndEffType data = new CDamagedObjAndEffType();

				data.Data = carg.m_AniClipData.m_Root;
				data.EffectType = m_AniClipData.m_ColliderEffectType;

				AttackTriggerEnterValues obj = new AttackTriggerEnterValues();
				obj.atackerID = m_AniClipData.m_UID;
				obj.defenderID = carg.m_AniClipData.m_Root.m_UID;
				obj.attackerAttackID = m_AniClipData.m_ColliderID;

				m_AniClipData.m_Root.AttackTriggerEnter(obj, data, carg.m_AniClipData.m_Root.name);
			}
		}
	}
}
