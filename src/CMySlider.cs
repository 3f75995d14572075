/*
 * Exposes a slider-like Value that reads and writes the fill amount of a filled Image, which Unity
 * clamps to the 0 to 1 range.
 */
using UnityEngine;
using UnityEngine.UI;

public class CMySlider : MonoBehaviour
{
    public Image m_Handle;

    public float Value
    {
        get
        {
            return m_Handle.fillAmount;
        }
        set
        {
            m_Handle.fillAmount = value;
        }
    }

    void Start()
    {
    }


}
