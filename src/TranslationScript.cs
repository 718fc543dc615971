using UnityEngine;

/// <summary>
/// Shows the text of m_sTextID on this object's SpriteText, again at each language change.
/// </summary>
public class TranslationScript : MonoBehaviour
{
	public string m_sTextID;

	void Start()
	{
		LangManager.GetInstance().AddLanguageChangedDelegate(UpdateText);
		UpdateText();
	}

	void OnDestroy()
	{
		LangManager.GetInstance().RemoveLanguageChangedDelegate(UpdateText);
	}

	void UpdateText()
	{
		SpriteText text = GetComponent<SpriteText>();
		if (text != null)
		{
			LangManager.GetInstance().SetText(text, LangManager.GetInstance().GetString(m_sTextID));
		}
	}
}
