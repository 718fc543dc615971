// Stand-in for the GUI library (EZ GUI API): text, buttons, sliders and panels. Nothing is drawn;
// the host taps a button through UIButton.Tap and moves a slider through UISlider.Value.
using System;
using UnityEngine;

public interface IUIObject
{
}

public delegate void EZValueChangedDelegate(IUIObject obj);

/// <summary>
/// Text measured with a plain fixed character width: half the character size.
/// </summary>
public class SpriteText : SpriteRoot
{
	public enum Alignment_Type { Left, Center, Right }
	public enum Anchor_Pos { Middle_Left, Middle_Center }

	public TextAsset font;
	public float characterSize = 20.0f;
	public float maxWidth;
	public bool pixelPerfect;
	public Anchor_Pos Anchor = Anchor_Pos.Middle_Center;
	public Alignment_Type alignment;
	string m_sText = string.Empty;

	public string Text
	{
		get { return m_sText; }
		set { m_sText = value ?? string.Empty; }
	}

	public void SetFont(TextAsset newFont, Material fontMaterial)
	{
		font = newFont;
	}

	public void SetAlignment(Alignment_Type newAlignment)
	{
		alignment = newAlignment;
	}

	public float TotalWidth
	{
		get
		{
			float fWidth = 0;
			foreach (string sLine in m_sText.Split('\n'))
				fWidth = Math.Max(fWidth, sLine.Length * characterSize * 0.5f);
			return fWidth;
		}
	}

	/// <summary>
	/// Lines wider than maxWidth (when set) wrap onto more lines.
	/// </summary>
	public int GetDisplayLineCount()
	{
		int nLines = 0;
		foreach (string sLine in m_sText.Split('\n'))
		{
			float fWidth = sLine.Length * characterSize * 0.5f;
			nLines += (maxWidth > 0 && fWidth > maxWidth) ? (int)Math.Ceiling(fWidth / maxWidth) : 1;
		}
		return nLines;
	}
}

public class UIButton : MonoBehaviour, IUIObject
{
	public enum CONTROL_STATE { NORMAL, DISABLED }

	public float width;
	public float height;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = string.Empty;

	CONTROL_STATE m_State;
	EZValueChangedDelegate m_ChangeDelegate;

	public bool controlIsEnabled
	{
		get { return m_State != CONTROL_STATE.DISABLED; }
		set { m_State = value ? CONTROL_STATE.NORMAL : CONTROL_STATE.DISABLED; }
	}

	public void SetControlState(CONTROL_STATE state)
	{
		m_State = state;
	}

	public void SetValueChangedDelegate(EZValueChangedDelegate del)
	{
		m_ChangeDelegate = del;
	}

	/// <summary>
	/// The host's tap. A shown, enabled button calls its delegate, then the method it invokes on
	/// its script; returns false when the tap is not taken.
	/// </summary>
	public bool Tap()
	{
		if (!gameObject.active || !controlIsEnabled)
			return false;
		if (m_ChangeDelegate != null)
			m_ChangeDelegate(this);
		if (scriptWithMethodToInvoke != null && methodToInvoke != string.Empty)
			scriptWithMethodToInvoke.gameObject.SendMessage(methodToInvoke);
		return true;
	}
}

public class UIActionBtn : UIButton
{
}

/// <summary>
/// Value is kept within 0..1; each time it is set, the method on the slider's script is invoked.
/// The slider starts at its defaultValue.
/// </summary>
public class UISlider : MonoBehaviour
{
	public float defaultValue;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = string.Empty;
	float m_fValue;

	void Start()
	{
		Value = defaultValue;
	}

	public float Value
	{
		get { return m_fValue; }
		set
		{
			m_fValue = Math.Clamp(value, 0.0f, 1.0f);
			if (scriptWithMethodToInvoke != null && methodToInvoke != string.Empty)
				scriptWithMethodToInvoke.gameObject.SendMessage(methodToInvoke);
		}
	}
}

/// <summary>
/// BringIn shows the panel and Dismiss hides it.
/// </summary>
public class UIPanel : MonoBehaviour
{
	public void BringIn()
	{
		gameObject.SetActiveRecursively(true);
	}

	public void Dismiss()
	{
		gameObject.SetActiveRecursively(false);
	}
}
