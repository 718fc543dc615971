using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// Helpers shared by the scripts: XML reading, the layout's screen scaling, texts and resources.
/// </summary>
public class Tools
{
	/// <summary>
	/// The screen the layout was made for.
	/// </summary>
	public const float LAYOUT_WIDTH = 1024.0f;
	public const float LAYOUT_HEIGHT = 768.0f;

	static string[] m_sForceTextIds = new string[] { "str_settings_weaks", "str_settings_normals", "str_settings_strongs" };

	/// <summary>
	/// The attribute of the current element, or nDefault when it is missing.
	/// </summary>
	public static int GetXmlIntAttribute(ref XmlReader xr, string sName, int nDefault)
	{
		string sValue = xr.GetAttribute(sName);
		return sValue == null ? nDefault : int.Parse(sValue, CultureInfo.InvariantCulture);
	}

	public static float GetXmlFloatAttribute(ref XmlReader xr, string sName, float fDefault)
	{
		string sValue = xr.GetAttribute(sName);
		return sValue == null ? fDefault : float.Parse(sValue, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// "true" or "1" in any case; a missing value gives bDefault.
	/// </summary>
	public static bool ReadBool(string sValue, bool bDefault)
	{
		if (string.IsNullOrEmpty(sValue))
			return bDefault;
		return sValue == "1" || sValue.ToLower() == "true";
	}

	/// <summary>
	/// Reads forward to the next start element of that name, in any case; false at the end.
	/// </summary>
	public static bool FindStartElement(string sName, ref XmlReader xr)
	{
		while (xr.Read())
		{
			if (xr.NodeType == XmlNodeType.Element && xr.Name.ToUpper() == sName.ToUpper())
				return true;
		}
		return false;
	}

	public static Vector3 ReadVector3FromXml(ref XmlReader xr)
	{
		return new Vector3(GetXmlFloatAttribute(ref xr, "x", 0.0f), GetXmlFloatAttribute(ref xr, "y", 0.0f), GetXmlFloatAttribute(ref xr, "z", 0.0f));
	}

	/// <summary>
	/// Widths are scaled by the screen's aspect over the layout's; 1 on a 4:3 screen.
	/// </summary>
	static float GetWidthScale()
	{
		return (GetSuperCameraScreenWidth() / GetSuperCameraScreenHeight()) / (LAYOUT_WIDTH / LAYOUT_HEIGHT);
	}

	public static int ConvertWidthToIPhoneResolution(int nWidth)
	{
		return Mathf.RoundToInt(nWidth * GetWidthScale());
	}

	public static Vector3 ConvertToIPhoneResolution(Vector3 vPos)
	{
		vPos.x *= GetWidthScale();
		return vPos;
	}

	public static float GetSuperCameraScreenWidth()
	{
		return SuperCamera.ScreenSize.width;
	}

	public static float GetSuperCameraScreenHeight()
	{
		return SuperCamera.ScreenSize.height;
	}

	/// <summary>
	/// nDate counts months from January 1861: element 0 is the month's text, element 1 the year.
	/// </summary>
	public static string[] GetMonthYearTextOfDate(int nDate)
	{
		string sMonth = LangManager.GetInstance().GetString("str_month_" + (nDate % 12));
		return new string[] { sMonth, (1861 + nDate / 12).ToString() };
	}

	public static string GetForceTextFromDifficulty(GameDifficulty Difficulty)
	{
		return LangManager.GetInstance().GetString(m_sForceTextIds[(int)Difficulty]);
	}

	public static void SetParentCamera(GameObject go, GameObject Cam)
	{
		go.transform.parent = Cam.transform;
	}

	/// <summary>
	/// Shows a texture from Resources on the sprite, sized as Country.LoadTexture sizes it.
	/// </summary>
	public static void SetSpriteLoadedTexture(Sprite sprite, string sTexture)
	{
		Texture2D texture = Resources.Load(sTexture) as Texture2D;
		if (texture != null)
		{
			sprite.height = texture.height;
			sprite.width = ConvertWidthToIPhoneResolution(texture.width);
			sprite.gameObject.renderer.material.mainTexture = texture;
			sprite.SetUVs(new Rect(0.0f, 0.0f, 1.0f, 1.0f));
		}
	}

	/// <summary>
	/// The text of a Resources text asset; bSuccess tells whether it was found.
	/// </summary>
	public static string LoadTextFile(string sPath, string sExtension, ref bool bSuccess)
	{
		TextAsset asset = Resources.Load(sPath) as TextAsset;
		bSuccess = asset != null;
		return bSuccess ? asset.text : null;
	}

	/// <summary>
	/// The encrypted resources are not decoded here: this gives null, and the caller goes on without
	/// them.
	/// </summary>
	public static string LoadEncryptedTextFile(string sPath)
	{
		return null;
	}
}
