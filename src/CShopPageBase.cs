/*
 * Base for shop tabs: SetVisible shows a tab by moving it to x = 0, turning its raycaster on and
 * redrawing it, or hides it at x = -10000 with its raycaster off.
 */
using UnityEngine;
using UnityEngine.UI;
public class CShopPageBase : MonoBehaviour
{

    public GraphicRaycaster m_Controller;
    void Start()
    {
    }
    public virtual void Init()
    {   
    }
    public virtual void Invalidate()
    {
    }
    public virtual void CalPrice()
    {
    }
    public void SetVisible(bool bisvisible)
    {
        m_Controller.enabled = bisvisible;
        
        if(bisvisible)
        {
            transform.localPosition = new Vector3(0, transform.localPosition.y);
            Invalidate();
        }
        else
        {
            transform.localPosition = new Vector3(-10000, transform.localPosition.y);
        }
    }

}
