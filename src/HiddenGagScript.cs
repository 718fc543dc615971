using UnityEngine;

/// <summary>
/// A hidden spot of the screen: a press calls its delegate while it is Active.
/// </summary>
public class HiddenGagScript : MonoBehaviour
{
	public delegate void OnHiddenGagDelegate();

	public bool Active = true;
	OnHiddenGagDelegate m_TriggerDelegate;

	public void SetTriggerHiddenGag(OnHiddenGagDelegate del)
	{
		m_TriggerDelegate = del;
	}

	/// <summary>
	/// The press message of the spot's button.
	/// </summary>
	void OnPress()
	{
		if (Active && m_TriggerDelegate != null)
			m_TriggerDelegate();
	}
}
