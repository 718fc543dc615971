using UnityEngine;

/// <summary>
/// An on/off button: a press flips its state and hands the new state to its delegate.
/// </summary>
public class ToggleButtons : MonoBehaviour
{
	public delegate void OnButtonValidateDelegate(int nState);

	public const int STATE_OFF = 0;
	public const int STATE_ON = 1;

	int m_nState = STATE_OFF;
	OnButtonValidateDelegate m_ValidateDelegate;

	public void SetButtonValidateDelegate(OnButtonValidateDelegate del)
	{
		m_ValidateDelegate = del;
	}

	public void SetButtonState(int nState)
	{
		m_nState = nState;
	}

	public int GetState()
	{
		return m_nState;
	}

	/// <summary>
	/// The press message of the toggle's button.
	/// </summary>
	void OnPress()
	{
		m_nState = m_nState == STATE_ON ? STATE_OFF : STATE_ON;
		if (m_ValidateDelegate != null)
			m_ValidateDelegate(m_nState);
	}
}
