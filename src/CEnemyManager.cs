/*
 * Hands out enemies from the list given to NewGame, one per CreateEnemy call in list order, and
 * returns null once all are used; NewGame must come first. StartTimer sets a 30-second countdown
 * that Update reduces and clamps at 0.
 */
using UnityEngine;
using System.Collections.Generic;
public class CEnemyManager : MonoBehaviour
{
    int m_CurMakedMobNumber;
    static CEnemyManager m_Instance;
    List<CEnemyBase> m_EnemyList;
    float m_RegenTime;

    public static CEnemyManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameObject.Find("EnemyManager").GetComponent<CEnemyManager>();
            }
            return m_Instance;
        }
    }

    void Update()
    {
        if (m_RegenTime > 0)
        {
            m_RegenTime -= Time.deltaTime;
            if (m_RegenTime <= 0)
            {
                m_RegenTime = 0;
            }
        }
    }

    void Clear()
    {
        m_CurMakedMobNumber = 0;
        m_EnemyList = null;
    }

    public void NewGame(List<CEnemyBase> enemylist)
    {
        m_CurMakedMobNumber = 0;
        m_EnemyList = enemylist;
    }

    public CEnemyBase CreateEnemy()
    {
        // The counter only moves forward, so each entry is handed out at most once per NewGame.
        if (m_CurMakedMobNumber >= m_EnemyList.Count) return null;
        return m_EnemyList[m_CurMakedMobNumber++];
    }

    public void StartTimer()
    {
        m_RegenTime = 30;
    }
}
