/*
 * Runs the timed spider event on the UI layer. m_TimeForDown counts 120 s, then the tween brings
 * the spider in at a random x. When that animation ends, the spider dies at once if auto-spider is
 * owned. Otherwise a button is shown for 5 s before the spider animates away again. Killing it
 * plays a particle whose end either opens the KINGS popup or creates the auto-spider item.
 */
using System;
using UnityEngine;

public class CSpider : MonoBehaviour
{

    float timefordown = 120f;
    float timeforup = 5f;

    public ParticleSystem m_Spider;
    public CAniClipManager m_Anim;
    public CHeroParticle m_Particle;

    EasyTween m_Tween;
    public GameObject m_Button;

    float m_TimeForDown;
    float m_TimeForUp;

    // Use this for initialization
    void Start ()
    {
        m_Spider.Play();
        m_Anim.SetLayer("UI");
        m_Anim.SetSortingLayer("UI");
        m_Tween = GetComponent<EasyTween>();
        Clear();
    }
	
	// Update is called once per frame
    void Update()
    {
        // A timer value of zero means that timer is idle. Each timer fires once and is clamped to
        // zero.
        if (m_TimeForDown != 0)
        {
            m_TimeForDown -= Time.deltaTime;
            if (m_TimeForDown <= 0)
            {
                m_TimeForDown = 0f;
                // The spawn x stays 100 units inside each camera edge. A camera width of 1280
                // gives a range from -540 to 540.
                float camHalf = CCameraManager.Instance.CamWidth/2f;
                m_Tween.SetPosX(UnityEngine.Random.Range(-camHalf+100f, camHalf-100f));
                m_Tween.OpenCloseObjectAnimation();
            }
        }

        if (m_TimeForUp != 0)
        {
            m_TimeForUp -= Time.deltaTime;

            if (m_TimeForUp <= 0)
            {
                m_TimeForUp = 0f;
                m_Button.SetActive(false);
                m_Tween.OpenCloseObjectAnimation();
            }
        }
	}

    void SetSpiderDieAndMakeParticle()
    {
        // Clear restarts the 120 s countdown and zeroes m_TimeForUp, so the button timeout cannot
        // also fire after a kill.
        Clear();
        CSoundManager.Instance.PlayEffect(CSoundManager.eEfSndType.EST_DIEM);
        m_Particle.Create(m_Tween.GetPos());
        m_Particle.Play(ParticleEndCallback);
        m_Tween.SetPosX(-1000f);
        m_Tween.OpenCloseObjectAnimation();
    }

    //  Kings Tresure oppened by user clicking
    public void OnBtnClick()
    {
        SetSpiderDieAndMakeParticle();
    }
    //  happens when the Kings Tresure running by spider is done
    public void AniEndCallback()
    {
        if (CGameInfo.Instance.m_bIsHaveAutoSpider)
        {
            SetSpiderDieAndMakeParticle();
        }
        else 
        {
            m_Button.SetActive(true);
            m_TimeForUp = timeforup;
        }
    }

    public void Clear()
    {
        m_TimeForDown = timefordown;
        m_TimeForUp = 0;
    }

    public void UpEndCallback()
    {
        Clear();
    }

    /// <summary>
    /// Called when the death particle finishes, so the reward appears only after the effect ends.
    /// </summary>
    public void ParticleEndCallback()
    {
        if ( CGameInfo.Instance.m_bIsHaveAutoSpider == false  )
        {
            CPopupManager.Instance.Show(CPopupManager.eType.KINGS);
        }
        else
        {
            CKingsTreasure.OnMakeItemAutoSpider();
        }
    }
}
