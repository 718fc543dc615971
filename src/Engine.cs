using UnityEngine;

/// <summary>
/// The map's clock: it keeps how long the last pause lasted, so timed actions can skip it.
/// </summary>
public class Engine
{
	static Engine m_instance = null;

	float m_fPauseStartTime;
	float m_fPauseTime;

	public static Engine Instance
	{
		get
		{
			if (m_instance == null)
				m_instance = new Engine();
			return m_instance;
		}
	}

	public void Pause()
	{
		m_fPauseStartTime = Time.time;
	}

	public void Resume()
	{
		m_fPauseTime = Time.time - m_fPauseStartTime;
	}

	public float GetPauseTime()
	{
		return m_fPauseTime;
	}
}
