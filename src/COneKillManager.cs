/*
 * Shows a one-kill overlay briefly. Show moves it to the origin for 0.05 seconds, Update counts
 * down the time and then hides it by moving it to x = -10000. Instance finds the object named
 * "onekillmanager".
 */
using UnityEngine;

public class COneKillManager : MonoBehaviour {
    private static COneKillManager m_Instance;

    public static COneKillManager Instance{
		get{
			if (m_Instance == null) {
				m_Instance = GameObject.Find ("onekillmanager").GetComponent<COneKillManager>();
			}
			return m_Instance;
		}
	}

	private float m_Time = 0f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(m_Time != 0){
			m_Time -= Time.deltaTime;
			if (m_Time <= 0f)
			{
				m_Time = 0f;
				Hide();
			}
		}
	}

	public void Hide(){
		transform.localPosition = new Vector3 (-10000, 0);
	}

	public void Show(){
		transform.localPosition = Vector2.zero;
		m_Time = 0.05f;
	}

	public void Init(){
		Hide();
	}
}
