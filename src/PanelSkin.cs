using UnityEngine;

/// <summary>
/// The frame behind a popup: Skin fits its background sprite to the size.
/// </summary>
public class PanelSkin : MonoBehaviour
{
	public Sprite m_Background;
	Vector3 m_vSize;
	bool m_bSizeSet;

	/// <summary>
	/// The size last set, or the background's own size as the scene made it.
	/// </summary>
	public Vector3 GetSize()
	{
		if (!m_bSizeSet && m_Background != null)
			return new Vector3(m_Background.width, m_Background.height, 0);
		return m_vSize;
	}

	public void SetSize(Vector3 vSize)
	{
		m_vSize = vSize;
		m_bSizeSet = true;
	}

	public void Skin()
	{
		if (m_Background != null)
		{
			m_Background.width = m_vSize.x;
			m_Background.height = m_vSize.y;
		}
	}
}
