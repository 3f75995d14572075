/*
 * Keeps a set of layered cameras following the hero horizontally, with eased motion and parallax.
 * The singleton is found by the scene object name "CameraManager" on the first Instance access,
 * which runs SetUP once to size the view from the screen aspect and put every camera at 0. Each
 * Tick turns the hero's x into a goal position and eases the current position toward it.
 * CalCamerasPos then moves each layer camera to that position times its layer fraction. Pos sets
 * only the goal, while StartPos and Init move the cameras at once.
 */
using UnityEngine;

public class CCameraManager : MonoBehaviour
{
    public enum eCamType
    {
        E_BGB,
        E_BGF,
        E_BG,
        E_MAIN,
        E_FRONT,

        E_EFFECT,
        E_UI,

        E_MAX
    }

    public GameObject[] m_CameraObjects;
    private Camera[] m_Camaras;

    public GameObject[] m_CamParentObjects;
    private static CCameraManager m_Instance = null;
    private static float m_CamWidth;
    private static float m_CamHeight = 1280;
    private float m_Goalpos;
    private float m_CurPos;
    private Vector2 posValue;

    private float m_MoveDivideValue;
    private float m_CamMeGapWhenShowLeft;

    /// <summary>
    /// Fractions are indexed in eCamType order, so entry 2 is the E_BG fraction.
    /// </summary>
    private float[] per = 
    {
        CConstValues.BGBMovePer,
        CConstValues.BGFMovePer,
        CConstValues.BGMovePer,
        1,
        CConstValues.FrontMovePer,
        1,
        1,
    };


    //카메라 리턴
    public float GetLeftByType(eCamType camtype)
    {
        // Scales the current position by the layer fraction; with the position at 1000, E_BG gives
        // 500 and E_FRONT gives 1200.
        return m_CurPos * per[(int)camtype];
    }

    //카메라 L      
    public float Left
    {
        get { return m_CurPos; }
    }
    //카메라 R
    public float Right
    {
        // The view spans from Left to Left plus CamWidth because SetUP offsets the camera parents
        // by half a width.
        get { return m_CurPos + CamWidth; }
    }

    public float CamWidth
    {
        get { return m_CamWidth; }
    }

    //카메라 위치	
    public float Pos
    {
        get { return m_CurPos; }
        // Only the target changes here; Tick moves the visible position toward it over later
        // frames.
        set { m_Goalpos = value; }
    }



    public int StartPos
    {
        set
        {
            m_Goalpos = value;
            // Setting current and goal together skips easing, so the cameras jump straight to the
            // value.
            m_CurPos = value;
            CalCamerasPos();
        }
    }

    public static CCameraManager Instance
    {
        get
        {
            // The first access searches the scene and runs SetUP; later accesses reuse the stored
            // instance.
            if (m_Instance == null)
            {
                m_Instance = GameObject.Find("CameraManager").GetComponent<CCameraManager>();
                m_Instance.SetUP();
            }

            return m_Instance;
        }
    }

    // Use this for initialization
    private void Start()
    {

    }

    public void Tick(CHero hero)
    {
        // Keeps the hero 35 percent of a screen width in from the left edge; a width of 720 puts
        // the goal 252 units left of the hero.
        Pos = hero.xPos - m_CamMeGapWhenShowLeft;

        float del = (m_Goalpos - m_CurPos);

        // Returning here also skips CalCamerasPos, so a camera at rest is not touched.
        if (del == 0)
            return;

        // Within 8 units the position snaps to the goal, so the easing does not creep forever on
        // tiny remainders.
        if (Mathf.Abs(del) < 8f)
        {
            m_CurPos = m_Goalpos;
        }
        else
        {
            // The divisor starts at 8 minus the StartMove value and shrinks toward 1 as
            // m_MoveDivideValue grows by 5 per second, capped at 7. At 100 units away the step is
            // 12.5 with divisor 8 and the full 100 with divisor 1. Only StartMove lowers the value
            // again.
            m_CurPos += (del / (8 - m_MoveDivideValue));

            m_MoveDivideValue += Time.deltaTime * 5f;
            if (m_MoveDivideValue >= 7)
                m_MoveDivideValue = 7;
        }

        CalCamerasPos();
    }

    private void CalCamerasPos()
    {
        // The clamp keeps every layer from showing anything left of x 0.
        if (m_CurPos < 0)
            m_CurPos = 0;

        // E_UI is never moved here, so the UI camera stays where Init or the scene left it.
        posValue.x = m_CurPos;
        m_CameraObjects[(int)eCamType.E_MAIN].transform.localPosition = posValue;
        m_CameraObjects[(int)eCamType.E_EFFECT].transform.localPosition = posValue;


        posValue.x = m_CurPos * CConstValues.BGBMovePer;
        m_CameraObjects[(int)eCamType.E_BGB].transform.localPosition = posValue;

        posValue.x = m_CurPos * CConstValues.BGMovePer;
        m_CameraObjects[(int)eCamType.E_BG].transform.localPosition = posValue;

        posValue.x = m_CurPos * CConstValues.BGFMovePer;
        m_CameraObjects[(int)eCamType.E_BGF].transform.localPosition = posValue;

        posValue.x = m_CurPos * CConstValues.FrontMovePer;
        m_CameraObjects[(int)eCamType.E_FRONT].transform.localPosition = posValue;

        calObjectInMyArea();
    }

    private void calObjectInMyArea()
    {
    }

    public void StartMove(int divide = 0)
    {
        // Negative starting values are raised to 0, so the divisor in Tick never exceeds 8.
        if (divide < 0)
            divide = 0;

        m_MoveDivideValue = divide;
    }

    //초기화		
    private void SetUP()
    {
        // The width is the fixed height 1280 times the screen aspect; a 720 by 1280 screen gives
        // 720. Cameras are gathered in m_CameraObjects order.
        m_Camaras = new Camera[m_CameraObjects.Length];

        //넓이, 높이 비율
        float aspect = (float)Screen.width / (float)Screen.height;

        //가로 넓이
        m_CamWidth = m_CamHeight * aspect;


        for (int i = 0; i < m_CameraObjects.Length; i++)
            m_Camaras[i] = m_CameraObjects[i].GetComponent<Camera>();

        // Each parent is offset by half a width, so a child camera's local x equals the left edge
        // of its view.
        for (int i = 0; i < m_CamParentObjects.Length; i++)
            m_CamParentObjects[i].transform.localPosition = new Vector3(m_CamWidth / 2, 0);

        m_CamMeGapWhenShowLeft = m_CamWidth * 0.35f;

        // Goes through the StartPos setter, which positions every layer at 0.
        StartPos = 0;
    }

    //카메라 중지
    public void Stop()
    {

    }

    //게임 처음시작.
    public void NewGame()
    {
        Init();
    }

    //초반에 위치로 되돌려줌.
    public void Init()
    {
        m_Goalpos = 0;
        m_CurPos = 0;

        posValue = Vector2.zero;
        // This relies on m_Camaras from SetUP, so Init works only after Instance has been read
        // once.
        for (int i = 0; i < m_Camaras.Length; i++)
        {
            m_Camaras[i].transform.localPosition = posValue;
        }
    }

    //온, 오프
    public void OnToggle(bool bischecked)
    {
    }
}
