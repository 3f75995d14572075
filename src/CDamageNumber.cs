/*
 * Animates pooled floating combat numbers drawn as two stacked UI texts, a coloured top text and a
 * black bottom text. Create, CreateMyDamageFont or CreateGhostNumber sets up an instance and
 * raises bIsCreated. Update then picks the animation by type: a pop, hold and fade for mob damage,
 * a bouncing arc for damage taken, and no motion at all for ghost mode. EndCallback parks the
 * object far off-screen and restores full opacity, so the next setup starts from a visible colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class CDamageNumber : MonoBehaviour
{
    public enum eDamageType
    {
        NORMAL,
        CRITICAL,
        BLOODSUCKING,
        BLOCK,
        MYDAMAGE,
        THORNS,
        GHOSTMODE
    }

    public GameObject m_TopTextObj;
    public GameObject m_BotTextObj;
    public GameObject m_CriticalFontObj;
    public int m_Speed;

    private Text m_TopText;
    private Text m_BotText;
    private Vector2 m_CurPos;
    private Vector2 m_CurScale = Vector2.one;
    private bool bIsCreated;
    private float m_TimeFromCreate;
    private eDamageType m_Type;
    private Canvas m_Canvas;
    private int m_BoundNum;
    private float m_DamageCalTime;
    /// <summary>
    /// Bounce height used by CalMyDamageNumber. At t=0 on the first bounce the rise rate is
    /// 200*0.2*20 = 800 units per second.
    /// </summary>
    private int m_DamageUpHeight = 200;
    /// <summary>
    /// Ground line for the damage-taken bounce. It holds the y passed in before the random upward
    /// offset is added.
    /// </summary>
    public float Originy;

    /// <summary>
    /// Writes to both texts, so the top text and its black copy always show the same string.
    /// </summary>
    public string Number{
        set { m_TopText.text = value;
            m_BotText.text = value;
        }
    }

    private void Start()
    {
        m_TopText = m_TopTextObj.GetComponent<Text>();
        m_BotText = m_BotTextObj.GetComponent<Text>();
        m_Canvas = GetComponent<Canvas>();
        // Parks the object off-screen until a Create call positions it.
        transform.localPosition = new Vector3(-10000, -10000);
    }

    /// <summary>
    /// Timeline from creation: from 0 to 0.1 s the scale grows 30 per second, so 1 becomes about 4;
    /// from 0.1 to 0.2 s it holds; from 0.2 to 0.4 s it shrinks 10 per second, ending near 2. From
    /// 0.3 to 0.5 s the number also rises 600 per second and fades, and at 0.5 s it is released.
    /// </summary>
    private void CalMobDamageNumber()
    {
        m_TimeFromCreate += Time.deltaTime;


        if (m_TimeFromCreate < 0.1f)
        {
            m_CurScale.x += Time.deltaTime * 30f;
            m_CurScale.y += Time.deltaTime * 30f;
            transform.localScale = m_CurScale;
        }
        else if (m_TimeFromCreate < 0.2f)
            ;
        else if (m_TimeFromCreate < 0.4f)
        {
            m_CurScale.x -= Time.deltaTime * 10f;
            m_CurScale.y -= Time.deltaTime * 10f;
            transform.localScale = m_CurScale;
        }

        if (m_TimeFromCreate >= 0.3f && m_TimeFromCreate <= 0.5f)
        {
            m_CurPos.y += 600 * Time.deltaTime;
            Color color = m_TopText.color;
            // Alpha drops 3 per second but never below 0.3. Release happens at 0.5 s, so the
            // number never disappears completely.
            float value = (color.a - Time.deltaTime * 3f);
            if (value < 0.3)
            {
                value = 0.3f;
            }
            m_TopText.color = new Color(color.r, color.g, color.b, value);
            m_BotText.color = new Color(0, 0, 0, value);
        }

        if (m_TimeFromCreate >= 0.5)
        {
            EndCallback();
        }
        transform.localPosition = m_CurPos;
    }
    
    /// <summary>
    /// The vertical rate (0.2 - t)*20/bounces is positive until 0.2 s and negative from 0.2 to 0.3
    /// s. After 0.3 s the number falls at 800 per second until it crosses Originy.
    /// </summary>
    private void CalMyDamageNumber()
    {
        if (m_DamageCalTime < 0.3)
        {
            m_CurPos.y += m_DamageUpHeight * Time.deltaTime * (0.2f - m_DamageCalTime) * 20 / m_BoundNum;
        }
        else
        {
            m_CurPos.y -= 800 * Time.deltaTime;
            // On each landing the number snaps to the ground, the bounce count goes up, the
            // horizontal speed halves and the arc timer restarts. The landing that brings the
            // count to 3 ends it, so two landings happen in all.
            if (m_CurPos.y < Originy)
            {
                
                    m_CurPos.y = Originy;
                    m_BoundNum++;
                    m_Speed /= 2;
                    m_DamageCalTime = 0f;
                    if (m_BoundNum >= 3)
                    {
                        m_Speed = 0;
                        EndCallback();
                        
                    }
            }
        }
        m_DamageCalTime += Time.deltaTime;
        m_CurPos.x += m_Speed * Time.deltaTime;
        transform.localPosition = m_CurPos;   
    }

    private void Update()
    {
        if (bIsCreated == false) return; // the active objects gotta check whether if it's created or not
        // Ghost-mode numbers stay where CreateGhostNumber placed them until EndCallback is called.
        if (m_Type == eDamageType.MYDAMAGE)
        {
            CalMyDamageNumber();
        }
        else if (m_Type != eDamageType.GHOSTMODE)
            CalMobDamageNumber();
    }

    /// <summary>
    /// Sets a damage-taken number: red, on the "coins" sorting layer, scaled 1.3, and drifting
    /// sideways at speed. It starts 60 to 85 units above pos and -20 to 30 units off horizontally,
    /// while Originy keeps the unshifted y as the landing line.
    /// </summary>
    public void CreateMyDamageFont(Vector2 pos,long number,int speed)
    {
        Originy = pos.y;
        m_Type = eDamageType.MYDAMAGE;
        
        transform.localScale = new Vector2(1.3f,1.3f);

        pos.y += 70 + UnityEngine.Random.Range(-10, 15);
        pos.x += UnityEngine.Random.Range(-20, 30);

        m_CurPos = pos;

        m_Speed = speed;
        m_BoundNum = 1;
        m_TopText.text = "-" + number.ToString();
        m_BotText.text = "-" + number.ToString();
        m_TopText.color = new Color(1, 0, 0);
        m_Canvas.sortingLayerName = "coins";

        m_CriticalFontObj.SetActive(false);

        bIsCreated = true;
        
    }

    /// <summary>
    /// The fixed position (0,130) and the 1.7 scale are set only here. Update does not move ghost
    /// numbers.
    /// </summary>
    public void CreateGhostNumber(string str)
    {
        Number = str;
        m_Type = eDamageType.GHOSTMODE;

        transform.localPosition = new Vector3(0,130);
        m_CurScale = Vector2.one;
        transform.localScale = new Vector2(1.7f, 1.7f);
        m_TopText.color = new Color(1, 0, 0);
        bIsCreated = true;
    }

    /// <summary>
    /// Sets a mob-damage number at a randomly offset position. BLOODSUCKING gets a "+" prefix and
    /// only CRITICAL shows the critical badge. NORMAL is blue on the "coins" layer, and every other
    /// type draws on "effect" with its own colour. m_TimeFromCreate is zeroed here, which restarts
    /// the pop timeline.
    /// </summary>
    public void Create(Vector2 pos, long number, eDamageType type)
    {
        m_Type = type;

        pos.y += 70 + UnityEngine.Random.Range(-10, 15);
        pos.x += UnityEngine.Random.Range(-20, 30);
        m_CurPos = pos;
        transform.localPosition = pos;
        m_CurScale = Vector2.one;
        transform.localScale = m_CurScale;

        if (type == eDamageType.BLOODSUCKING)
        {
            m_TopText.text = "+" + number.ToString();
            m_BotText.text = "+" + number.ToString();
        }
        else
        {
            m_TopText.text = number.ToString();
            m_BotText.text = number.ToString();            
        }

        if (type == eDamageType.CRITICAL)
        {
            m_CriticalFontObj.SetActive(true);
        }
        else
        {
            m_CriticalFontObj.SetActive(false);
        }

        if (type == eDamageType.NORMAL)
        {
            m_TopText.color = new Color(0, 0.58f, 1);
            m_Canvas.sortingLayerName = "coins";
        }
        else
        {
            m_Canvas.sortingLayerName = "effect";
            if (type == eDamageType.CRITICAL)
            {
                // The 1.1 scale lands in m_CurScale only. The pop animation then grows from it on
                // the next frame.
                m_CurScale = new Vector2(1.1f,1.1f);
                m_TopText.color = new Color(1, 0,0);
            }
            else if (type == eDamageType.BLOODSUCKING)
            {
                m_TopText.color = new Color(0,1,0);
            }
            else if (type == eDamageType.BLOCK)
            {
                m_TopText.color = new Color(0.9f,0.9f,0.9f);
            }
            else if (type == eDamageType.THORNS)
            {
                m_TopText.color = new Color(1, 1, 0);
            }
        }

        bIsCreated = true;
        m_TimeFromCreate = 0f;
    }

    public void EndCallback()
    {
        // Releasing clears bIsCreated, which stops Update animating the object. The colour reset
        // undoes the fade, so the next reuse starts fully opaque.
        m_CurPos.x = -100000;
        m_CurPos.y = -100000;
        transform.localPosition = m_CurPos;
        bIsCreated = false;

        m_TopText.color = new Color(1, 1, 1, 1);
        m_BotText.color = new Color(0, 0, 0, 1);
    }
}
