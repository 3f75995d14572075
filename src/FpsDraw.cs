using UnityEngine;

public class FpsDraw : MonoBehaviour
{
    int fps;
    int cnt;
    float tmp;

    // Use this for initialization  
    void Start()
    {
        Screen.fullScreen = true;
    }


    // Update is called once per frame  
    void Update()
    {
        tmp += Time.deltaTime;
        cnt++;
        if (tmp >= 1.0f)
        {
            fps = cnt;
            cnt = 0;
            // Subtracting one second keeps the leftover time, so each count spans a whole second.
            tmp--;
        }
    }

    void OnGUI()
    {
        GUI.Label(new Rect(0, 0, 300, 30), "fps = " + fps);
    }
}
