/*
 * Animates the alpha of a black overlay Image each frame to fade the view in or out, then moves
 * the overlay off-screen and calls an optional callback. Show seeds the alpha and mode, Update
 * steps the alpha, and Hide ends the run by resetting the mode so Update goes idle.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CFadeInAndOutManager : MonoBehaviour {
    static public CFadeInAndOutManager Instance {
        get {
            // Looked up lazily by GameObject name on first access and cached in the static field.
            if(m_Instance == null){
                m_Instance = GameObject.Find("FadeInAndOutManager").GetComponent<CFadeInAndOutManager>();
            }
            return m_Instance;
        }
    }

    Color m_Color = Color.black;
    Vector2 m_HidePos = new Vector2(-10000, 0);
    public Image m_ImgObj;
    RectTransform m_Transform;
    
    static CFadeInAndOutManager m_Instance;

    public enum eType
    {
        NONE,
        FADEIN,
        FADEOUT,
        MAX
    }

    eType m_Type;
    Action EndCallback;

    float m_Alpha;

    void Awake()
    {
        m_Transform = m_ImgObj.GetComponent<RectTransform>();

        Hide();
    }
	
	void Start () {
        
    }

    void Hide()
    {
        m_Type = eType.NONE;
        // Parks the image far off-screen instead of deactivating it, so the overlay object stays
        // alive between fades.
        m_Transform.anchoredPosition = m_HidePos;
    }

    void Update()
    {
        if (m_Type == eType.NONE)
        {
            return;
        }

        float tempColor = 0;

        if (m_Type == eType.FADEIN)
        {
            // Counting down from 2 at 1 per second, the clamp below keeps the overlay fully opaque
            // for the first second, then it clears over the next, about 2 seconds in all.
            m_Alpha -= Time.deltaTime;

            if (m_Alpha <= 0)
            {
                Hide();

                if (EndCallback != null)
                {
                    EndCallback();
                }
            }
        }
        else if (m_Type == eType.FADEOUT)
        {
            // Rises at 2 per second from 0, so a fade-out reaches full opacity after about 0.5
            // seconds.
            m_Alpha += Time.deltaTime * 2f;

            if (m_Alpha >= 1.0f)
            {
                Hide();

                if (EndCallback != null)
                {
                    EndCallback();
                }
            }
        }
      

        tempColor = m_Alpha;

        if (tempColor > 1)
        {
            tempColor = 1.0f;
        }

        m_Color.a = tempColor;

        m_ImgObj.color = m_Color;
    }

    public void Show(Vector2 pos, Vector2 size, eType type, Action callback = null)
    {
        EndCallback = callback;
        m_Transform.sizeDelta = new Vector2(1280f, 1280f);
        m_Transform.anchoredPosition = pos;

        if (type == eType.FADEIN)
        {
            m_Alpha = 2f;
            m_Color.a = 1.0f;
            m_ImgObj.color = m_Color;
        }
        else if (type == eType.FADEOUT)
        {
            m_Color.a = 0;
            m_Alpha = 0;
            m_ImgObj.color = m_Color;
        }

        m_Type = type;
    }
}
