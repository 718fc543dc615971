using UnityEngine;

/// <summary>
/// Scrolls the credits up while started, and calls its end delegate once they have scrolled by.
/// </summary>
public class CreditsScript : MonoBehaviour
{
	public delegate void OnEndDelegate();

	/// <summary>
	/// Pixels per second.
	/// </summary>
	public float m_fSpeed = 100.0f;
	/// <summary>
	/// How far the credits scroll before they end.
	/// </summary>
	public float m_fHeight = 800.0f;

	OnEndDelegate m_EndDelegate;
	bool m_bScrolling;
	float m_fScrolled;

	public void SetEndDelegate(OnEndDelegate del)
	{
		m_EndDelegate = del;
	}

	public void StartScrolling()
	{
		m_bScrolling = true;
	}

	/// <summary>
	/// Stops and goes back to the start.
	/// </summary>
	public void StopScrolling()
	{
		m_bScrolling = false;
		Vector3 vPos = transform.localPosition;
		vPos.y -= m_fScrolled;
		transform.localPosition = vPos;
		m_fScrolled = 0;
	}

	void Update()
	{
		if (m_bScrolling)
		{
			float fStep = m_fSpeed * Time.deltaTime;
			Vector3 vPos = transform.localPosition;
			vPos.y += fStep;
			transform.localPosition = vPos;
			m_fScrolled += fStep;
			if (m_fScrolled >= m_fHeight)
			{
				m_bScrolling = false;
				if (m_EndDelegate != null)
					m_EndDelegate();
			}
		}
	}
}
