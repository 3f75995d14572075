/*
 * Base for per-frame effect movement; Tick does nothing unless overridden.
 */
using UnityEngine;

public class CEffectAiBase  {
	protected CObjectBase m_Target;
	protected CObjectBase m_ParentObj;

	public CEffectAiBase(CObjectBase obj){
		m_ParentObj = obj;
	}

	public virtual void Tick(){
	}
}
