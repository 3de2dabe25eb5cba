// Stands in for the shooter kit's slow-motion pickup.
using UnityEngine;

/// <summary>
/// Once stopTime is set, time runs at SlomoTimeScale for Duration seconds of game time, then at
/// normal speed again and stopTime is cleared. Clearing stopTime earlier ends the slow motion and
/// leaves Time.timeScale to whoever cleared it (the pause sets its own).
/// </summary>
public class vp_SlomoPickup : MonoBehaviour
{
	public float SlomoTimeScale = 0.2f;
	public float Duration = 8.0f;
	public bool stopTime;
	float m_Remaining;
	bool m_Slowing;

	void Update()
	{
		if (stopTime && !m_Slowing)
		{
			m_Slowing = true;
			m_Remaining = Duration;
		}
		if (!m_Slowing)
			return;
		if (!stopTime)
		{
			m_Slowing = false;
			return;
		}
		Time.timeScale = SlomoTimeScale;
		m_Remaining -= Time.deltaTime;
		if (m_Remaining <= 0)
		{
			Time.timeScale = 1.0f;
			stopTime = false;
			m_Slowing = false;
		}
	}
}
