/*
 * Sums damage reported through AddDamage. About once per second in Update, it writes the total to
 * m_Text as a DPS figure with a k, m or b suffix, then resets the sum.
 */
using UnityEngine;
using UnityEngine.UI;
public class CDpsManager : MonoBehaviour
{
    static CDpsManager m_Instance;
    public Text m_Text;

    long m_Damage;
    float m_Time;

    public static CDpsManager Instance
    {
        get
        {
            // Looked up lazily by the GameObject named dpsManager on first access.
            if (m_Instance == null)
            {
                m_Instance = GameObject.Find("dpsManager").GetComponent<CDpsManager>();
            }
            return m_Instance;
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        m_Time += Time.deltaTime;
        if(m_Time >= 1)
        {
            // Subtracting one second keeps the leftover fraction, so frame time past the boundary
            // counts toward the next second.
            m_Time -= 1;
            
            if(m_Damage < 1000)
            {
                m_Text.text = "DPS : " + m_Damage;
            }
            else if(m_Damage < 1000000)
            {
                // Integer division truncates, so 2,345,678 shows as "2m" and 999,999 as "999k".
                m_Text.text = "DPS : " + m_Damage / 1000 + "k";
            }
            else if(m_Damage < 1000000000)
            {
                m_Text.text = "DPS : " + m_Damage / 1000000 + "m";
            }
            else
            {
                m_Text.text = "DPS : " + m_Damage / 1000000000 + "b";
            }
            m_Damage = 0;
        }
    }

    public void AddDamage(long damage)
    {
        m_Damage += damage;
    }
}
