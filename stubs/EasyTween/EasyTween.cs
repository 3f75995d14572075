// Stand-in for the EasyTween uGUI tween component: nothing moves on screen. Each OpenCloseObjectAnimation
// flips IsOpen and starts an animation of Duration seconds, counted in Update with Time.deltaTime (or
// ended within the call when Duration <= 0). When it ends, OpenEnd or CloseEnd runs (by the new state),
// then AnimationEnd. These hooks stand for the inspector events a scene wires to the game's handlers,
// e.g. tween.OpenEnd = noti.OnDownEndCallback; tween.CloseEnd = noti.OnUpEndCallback.
using System;
using UnityEngine;

public class EasyTween : MonoBehaviour
{
	public float Duration = 0.3f;
	public bool IsOpen;
	public bool IsAnimating;
	public Action OpenEnd;
	public Action CloseEnd;
	public Action AnimationEnd;
	/// <summary>Position the tween moves to; SetPosX sets its x, GetPos returns it.</summary>
	public Vector2 Position;
	float m_Remaining;

	public void OpenCloseObjectAnimation()
	{
		IsOpen = !IsOpen;
		IsAnimating = true;
		m_Remaining = Duration;
		if (Duration <= 0f)
			End();
	}

	public void SetPosX(float x)
	{
		Position = new Vector2(x, Position.y);
	}

	public Vector2 GetPos()
	{
		return Position;
	}

	void Update()
	{
		if (!IsAnimating)
			return;
		m_Remaining -= Time.deltaTime;
		if (m_Remaining <= 0f)
			End();
	}

	void End()
	{
		IsAnimating = false;
		Action end = IsOpen ? OpenEnd : CloseEnd;
		if (end != null)
			end();
		if (AnimationEnd != null)
			AnimationEnd();
	}
}
