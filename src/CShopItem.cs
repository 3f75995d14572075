/*
 * Hides a cash-shop entry once its one-time product, spider or clip, is owned; it only ever
 * deactivates the entry, and GEMANDRUNE entries are never hidden.
 */
using UnityEngine;
using UnityEngine.UI;
public class CShopItem : MonoBehaviour
{
    public enum eType
    {
        SPIDER = 0,
        CLIP,
        GEMANDRUNE,
    }
    public eType m_Type;
    void Start()
    {

    }
    public void Init()
    {
        Invalidate();
    }
    public void Invalidate()
    {
        if(m_Type == eType.SPIDER)
        {
            if(CGameInfo.Instance.m_bIsHaveAutoSpider == true)
            {
                gameObject.SetActive(false);
            }
        }
        else if(m_Type == eType.CLIP)
        {
            if(CGameInfo.Instance.m_bIsHaveClip == true)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
