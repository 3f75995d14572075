/*
 * Base for the special pages: SetVisible shows or hides a page, and each page overrides the empty
 * virtual hooks.
 */
using UnityEngine;
using UnityEngine.UI;

public class CSpecialPageBase : MonoBehaviour
{
    public GraphicRaycaster m_Controller;

    void Start()
    {
    }
    //페이지 명령이 바뀔때
    public void SetVisible(bool bisvisible)
    {
        // A hidden page moves off screen with its raycaster off, so it takes no input; a shown
        // page is also redrawn.
        m_Controller.enabled = bisvisible;
        if (bisvisible)
        {
            transform.localPosition = new Vector3(0.0f, transform.localPosition.y);
            Invalidate();
        }
        else
        {
            transform.localPosition = new Vector3(-10000.0f, transform.localPosition.y);
        }
    }

    public virtual void Invalidate()
    {

    }

    public virtual void CalPrice()
    {

    }

    public virtual void Init()
    {

    }

    public virtual void Tick()
    {

    }
}
