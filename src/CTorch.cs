/*
 * A level torch that lights its particle when the hero is within CConstValues.TorchRange of its x
 * position and puts it out when the hero leaves. Init must run first, to place the torch and cache
 * the ParticleSystem.
 */
using UnityEngine;

public class CTorch : MonoBehaviour
{

    public GameObject m_TorchObj;
    ParticleSystem m_Torch;

    [HideInInspector]
    public Vector2 m_CurPos = Vector2.zero;
    [HideInInspector]
    public bool m_bIsHeroInMyArea = false;
    [HideInInspector]
    public int MakeIdx = -1;
    
    public GameObject m_Wood;

    public void Init()
    {
        transform.localPosition = m_CurPos;
        m_Torch = m_TorchObj.GetComponent<ParticleSystem>();
    }
    
    void Start()
    {
    }

    /// <summary>
    /// The check fires only on transitions between in and out of range. It sets bIsHeroTorch true
    /// on entry and false on exit, and leaves the caller's flag unchanged on frames where the state
    /// stays the same.
    /// </summary>
    public bool CalHeroInMyArea( float x , ref bool bIsHeroTorch )
    {
        bool bIsInMyArea = Mathf.Abs(m_CurPos.x - x) < CConstValues.TorchRange;

        if (m_bIsHeroInMyArea == false && bIsInMyArea)
        {
            // In low mode the particle is not started, but the hero is still flagged as being in
            // the torch area.
            if (CGameInfo.Instance.m_GameOptions[ (int)CGameInfo.eOption.LOWMODE ] == false)
                m_Torch.Play();
                
            bIsHeroTorch = true;
        }

        if (m_bIsHeroInMyArea == true && bIsInMyArea == false)
        {
            m_Torch.Stop();
            bIsHeroTorch = false;
        }

        m_bIsHeroInMyArea = bIsInMyArea;

        return m_bIsHeroInMyArea;
    }

    public void CheckInCameraAndAnimationPlayOrStop(float sx, float ex)
    {
        
    }
}
