/*
 * A party member that trails the leader. Tick keeps it gapWithHero units behind the hero passed
 * in, and SetData stores its info and costume, placing it behind the leader on the first call.
 */
using UnityEngine;

public class CFellow : CHero
{

    protected CFellowInfo m_Info;

    // Use this for initialization
    new void Start()
    {
        m_ObjType = eObjType.FELLOW;

        // Any action other than running is set to NONE, which stops the animation.
        if (Action != eAction.RUN)
            Action = eAction.NONE;
    }

    public override void Tick(CHero hero)
    {
        if (m_Action == eAction.DIE)
            return;

        for (int i = 0; i < m_CalList.Count; i++)
            m_CalList[i].Tick();

        if (m_Info == null)
            return;

        float aTargetX = 0;

        //카메라의 움직임과 영웅의 움직임만큼
        aTargetX = hero.xPos - gapWithHero;

        // 그리고 자신의 속도(영웅이 가속일땐 계속 따라간다)
        float itThisFrameSpeed = aTargetX - m_CurPos.x;
        // Same follow rule as CHero.Tick but driven by the SPEED stat: a fellow 50 units ahead of
        // its slot moves (speed − 50) × deltaTime left this frame.
        double aMoveSpeed = (CGameInfo.Instance.GetStat(CGameInfo.eStatType.SPEED) + itThisFrameSpeed) * Time.deltaTime;

        xPos -= (float)aMoveSpeed;

        if (xPos < hero.xPos - gapWithHero)
        {
            xPos = hero.xPos - gapWithHero;
            Direction = eDirection.RIGHT;
            hero.m_bIsSwiching = false;
            m_bIsSwiching = false;
        }
        else if (m_bIsSwiching)
        {
            Direction = eDirection.LEFT;
        }
        m_Hpbar.Pos = 0;
    }

    public override void SetData(CFellowInfo info)
    {
        // Only the first assignment moves the fellow; later calls swap info and costume in place.
        if (m_Info == null)
        {
            xPos = CPartyManager.Instance.GetLeader().xPos - gapWithHero;
            Direction = eDirection.RIGHT;
        }

        m_Info = info;

        for (int i = 0; i < 4; i++)
            m_Anim.SetCostume(i, info.m_Idx);

    }

    public override void SuperPotionUse()
    {
        base.SuperPotionUse();
        if (m_Info == null)
            return;
    }
}
