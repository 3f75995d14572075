/*
 * One tile of a looping scrolled background. Writing posX wraps the tile ahead once it has moved a
 * full width past the left edge. For example, with width 512 and 3 tiles, x -520 becomes 3*512 -
 * 520 = 1016.
 */
using UnityEngine;

public class CMapObject : MonoBehaviour {

    Vector2 m_StartPos = Vector2.zero;
    Vector2 m_CurPos = Vector2.zero;
    int m_SpriteWidth;
    int m_ObjCount;

    public float posX
    {
        get { return m_CurPos.x; }
        set
        {
            m_CurPos.x = value;
            if (m_CurPos.x<= -m_SpriteWidth)
            {
                m_CurPos.x = m_SpriteWidth * m_ObjCount + m_CurPos.x;
            }

            transform.position = m_CurPos;
        }
    }

    public void Create(Vector2 pos, int width, int objcount)
    {
        // The start position is kept so that Reset can return the tile to it.
        m_StartPos = pos;
        m_SpriteWidth = width;
        m_CurPos = pos;
        transform.position = pos;
        m_ObjCount = objcount;
    }

    public void Reset()
    {
        m_CurPos = m_StartPos;
        transform.position = m_CurPos;
    }
}
