using UnityEngine;

/// <summary>
/// The frame behind a popup: Skin fits its background sprite to the size.
/// </summary>
public class PanelSkin : MonoBehaviour
{
	public Sprite m_Background;
	Vector3 m_vSize;

	public Vector3 GetSize()
	{
		return m_vSize;
	}

	public void SetSize(Vector3 vSize)
	{
		m_vSize = vSize;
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
