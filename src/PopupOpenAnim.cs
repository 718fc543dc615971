using UnityEngine;

/// <summary>
/// Moves a popup between its open and close positions in a short timed slide.
/// </summary>
public class PopupOpenAnim
{
	public const float MOVE_TIME = 0.3f;

	Vector3 m_vOpenPos;
	Vector3 m_vClosePos;
	Vector3 m_vFrom;
	Vector3 m_vTo;
	POPUP_ANIM_STATE m_State = POPUP_ANIM_STATE.POPST_OPEN;
	float m_fMoveStartTime = -1.0f;

	public void SetOpenPosition(Vector3 vPos)
	{
		m_vOpenPos = vPos;
	}

	public void SetClosePosition(Vector3 vPos)
	{
		m_vClosePos = vPos;
	}

	/// <summary>
	/// Starts the slide from where the popup stands to the new state's position and returns where it
	/// stands now; a popup already in that state goes on as it was.
	/// </summary>
	public Vector3 SetState(POPUP_ANIM_STATE State)
	{
		Vector3 vPos = m_State == POPUP_ANIM_STATE.POPST_OPEN ? m_vOpenPos : m_vClosePos;
		UpdatePosition(ref vPos);
		if (State != m_State)
		{
			m_vFrom = vPos;
			m_vTo = State == POPUP_ANIM_STATE.POPST_OPEN ? m_vOpenPos : m_vClosePos;
			m_fMoveStartTime = Time.time;
			m_State = State;
		}
		return vPos;
	}

	/// <summary>
	/// While sliding, gives the position for now and returns true.
	/// </summary>
	public bool UpdatePosition(ref Vector3 vPos)
	{
		if (m_fMoveStartTime < 0)
			return false;
		float fCoeff = Mathf.Min(1.0f, (Time.time - m_fMoveStartTime) / MOVE_TIME);
		vPos = new Vector3(m_vFrom.x + (m_vTo.x - m_vFrom.x) * fCoeff, m_vFrom.y + (m_vTo.y - m_vFrom.y) * fCoeff, m_vFrom.z + (m_vTo.z - m_vFrom.z) * fCoeff);
		if (fCoeff >= 1.0f)
			m_fMoveStartTime = -1.0f;
		return true;
	}
}
