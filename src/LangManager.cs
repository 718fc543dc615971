/*
 * Holds localized strings and per-language font assets as a lazily created singleton that survives
 * scene loads. On Awake it reads the language codes and picks the system language, then English,
 * then the first entry, letting a saved "Language" preference override that choice. It fills one
 * string dictionary per language from a semicolon-separated text table whose header row names the
 * languages, then loads font textures and descriptions from a language-dependent asset bundle.
 * Changing language clamps the index, reloads fonts when a non-Latin code is involved, notifies
 * listeners and saves the choice.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class LangManager : MonoBehaviour
{
	/// <summary>
	/// Index into m_langNames, m_langId and m_texts, which share one order. It is static, so every
	/// LangManager sees the same choice.
	/// </summary>
	static int m_nCurrentLanguage = 0;	
	static LangManager m_instance = null;
	/// <summary>
	/// Static guard that lets a later Awake skip rebuilding the string tables.
	/// </summary>
	public static bool m_bIsInitialized = false;	
	private static bool m_bIsInitializing = false;
	
	LanguageChangedDelegate			m_languageDelegate = null;
		
	private static List<string>		m_langNames	= null;	
	private static List<SystemLanguage>	m_langId = null;	
	private static List<Dictionary<string, string>> m_texts = null;
	private Dictionary<string, Texture>	m_fontsTexture = null;
	private Dictionary<string, TextAsset> m_fontsText = null;
		
	/// <summary>
	/// Asset names loaded from the font bundle, and the keys of both font dictionaries; SpriteText
	/// fonts are matched by these names.
	/// </summary>
	private string[] m_sFontsName = new string[]{ "Edmunds_32", "Edmunds_48", "Eurosti_32", "InGamePopup" };
	
	/// <summary>
	/// Codes that share the plain Fonts bundle; JP, KR, CN and RU get their own bundles in
	/// InitFonts.
	/// </summary>
	private string[] latinLangs = new string[] {"EN", "FR", "SP", "GE", "IT", "NL", "PO", "SW" };

	private void AddLanguage(string sId, SystemLanguage nId)
	{
		m_langNames.Add (sId);		
		m_langId.Add (nId);
		Debug.Log("Adding language '" + sId + "' : " + nId.ToString());
	}
		
	private void InitLanguageList()
	{
		if (!m_bIsInitialized && !m_bIsInitializing)
		{
			m_langNames = new List<string>();
			m_langId	= new List<SystemLanguage>();
			
			string sLangFile = Tools.LoadEncryptedTextFile("External/Langs");
			
			if(string.IsNullOrEmpty(sLangFile))
			{
				Debug.LogError("Unable to load Langs.txt");
				return;
			}
				
			// Each line starts with a two-letter code, and only the first two characters are read.
			string[] lines = sLangFile.Split('\n');
		
			foreach(string sLine in lines)
			{
				// An empty line ends parsing, so codes after a blank line are ignored.
				if (string.IsNullOrEmpty(sLine))
					break;

				string id = sLine.Substring(0, 2);
				SystemLanguage nId;
				
				switch(id)	
				{
				// A line starting with ID is a header and is skipped.
				case "ID": continue;
				
				case "EN" : nId = SystemLanguage.English;  break;
				case "FR" : nId = SystemLanguage.French; break;
				case "GE" : nId = SystemLanguage.German; break;
				case "IT" : nId = SystemLanguage.Italian; break;
				case "SP" : nId = SystemLanguage.Spanish; break;
				case "NL" : nId = SystemLanguage.Dutch; break;
				case "PO" : nId = SystemLanguage.Portuguese; break;		
				case "SW" : nId = SystemLanguage.Swedish; break;		
				case "RU" : nId = SystemLanguage.Russian; break;		
				case "CN" : nId = SystemLanguage.Chinese; break;		
				case "JP" : nId = SystemLanguage.Japanese; break;		
				case "KR" : nId = SystemLanguage.Korean; break;
				
				default :
					// Unknown codes are logged and left out, so list indices count only recognised
					// languages.
					Debug.LogError("Unknown language : " + sLine);
					continue;
				}
							
				AddLanguage(id, nId);
			}						
		}	
	}
		
	private void Awake()
	{		
		InitLanguageList();
		
		// Falls back from the device language to English, then to index 0. A German device with no
		// GE line ends up at English's index.
		int nLang = GetLanguageIndex(Application.systemLanguage);		
		
		if (nLang < 0)	
			nLang = GetLanguageIndex(SystemLanguage.English);
		
		if (nLang < 0)
			nLang = 0;
				
		// A saved choice wins over the detected language. The check below resets an index past the
		// end of the list to 0.
		m_nCurrentLanguage = PlayerPrefs.GetInt("Language", nLang);

		if (m_nCurrentLanguage >= m_langNames.Count) m_nCurrentLanguage = 0;
		
		if (!m_bIsInitialized && !m_bIsInitializing)
		{			
			m_bIsInitializing = true;
			
			m_texts = new List<Dictionary<string, string>>();
			m_fontsTexture	= new Dictionary<string, Texture>();
			m_fontsText		= new Dictionary<string, TextAsset>();
			
			string[] lines = LoadCSV("Texts/Texts");
			// Header row, where each column is named after a language code; the match below
			// ignores case.
			string[] columns = lines[0].Split(';');
			
			for (int nLangNow = 0; nLangNow < m_langNames.Count; nLangNow++)
			{
				m_texts.Add(new Dictionary<string, string>());

				int nColumn = 0;
				while(nColumn < columns.Length)
				{
					if (m_langNames[nLangNow].ToUpper() == columns[nColumn].ToUpper())
						break;
					nColumn++;
				}
				
				// A language without a column keeps an empty dictionary, so GetString returns
				// empty strings for it.
				if (nColumn < columns.Length && !string.IsNullOrEmpty(columns[nColumn]))
					ParseCSV(lines, nColumn, m_texts[nLangNow]);
				else
				{
					Debug.LogWarning("WARNING : Can't find langage '" + m_langNames[nLangNow] + "' in texts files.");
				}
			}
			
			m_bIsInitialized = true;
			
			m_nCurrentLanguage = Mathf.Max(0, Mathf.Min(m_nCurrentLanguage, m_langNames.Count - 1));
			
			// With false passed, InitFonts has no yield, so the whole coroutine runs inside
			// StartCoroutine.
			StartCoroutine(InitFonts(false));
		}
	}
	
	void Start()
	{
	}

	private IEnumerator	InitFonts(bool bAsync)
	{		
		string sLang = string.Empty;
		
		// Only these four codes get a suffixed bundle; Japanese, for example, loads Fonts_JP,
		// while all others share Fonts.
		switch (GetCurrentLanguageName())
		{
			case "JP":
			case "KR":
			case "CN":
			case "RU":
				sLang = "_" + GetCurrentLanguageName();
				break;
			
			default:
				break;
		}
		
		string sPath = GameContext.GetAssetBundlePath("Fonts" + sLang);
		
		Debug.Log("Loading " +  sPath);
		
		WWW download = new WWW(sPath);
		
		if (bAsync)
			yield return download;

		foreach(string sFontName in m_sFontsName)
		{
			// Removing first lets a reload replace entries, since Dictionary.Add throws on an
			// existing key.
			m_fontsTexture.Remove(sFontName);
			m_fontsText.Remove(sFontName);
			
			m_fontsTexture.Add(sFontName, download.assetBundle.Load(sFontName, typeof(Texture)) as Texture);
			m_fontsText.Add(sFontName, download.assetBundle.Load(sFontName, typeof(TextAsset)) as TextAsset);
		}
		
		// Unload(false) frees the bundle but keeps the loaded textures and text assets that the
		// dictionaries hold.
		download.assetBundle.Unload(false);
		download.Dispose();
		download = null;
	}
	
	public static int	GetLanguageCount()
	{
		if (m_langNames == null)
			return 0;
		
		return m_langNames.Count;
	}
	
	private	string[]	LoadCSV(string sPath)
	{
		bool bSuccess = false;
		string[] lines = null;
		string sFile = Tools.LoadTextFile(sPath, ".txt", ref bSuccess);
		
		if (string.IsNullOrEmpty(sFile))
			Debug.LogError(sPath + " is missing !");
		else
			lines = sFile.Split('\n', '\r');
		
		return lines;
	}
		
	private void	ParseCSV(string[] sLineArray, int nColumn, Dictionary<string, string> dictionnary)
	{		
		// Starts at 1 to skip the header; column 0 is the key. A key repeated in the table makes
		// Add throw.
		for (int nLine = 1; nLine < sLineArray.Length; nLine++)	
		{			
			// Literal backslash-n sequences in the table become real line breaks.
			string sLine = sLineArray[nLine].TrimEnd('\r').Replace("\\n", "\n");
			string[] columns = sLine.Split(';');
			
			if (columns.Length > nColumn)
				dictionnary.Add(columns[0], columns[nColumn]);	
		}	
	}
	
	public void	SetText(SpriteText spriteText, string sText)
	{
		SetCurrentLangFontForSpriteText(spriteText);
		spriteText.Text = sText;
	}

	public string GetString(string sId)
	{	
		string sText = string.Empty;

		// On a missing key TryGetValue leaves null, which the check below turns into an empty
		// string.
		if (m_texts != null && m_nCurrentLanguage < m_texts.Count)
			m_texts[m_nCurrentLanguage].TryGetValue(sId, out sText);

		if (sText == null)
			return string.Empty;
		
		return sText;
	}

	public static string GetLanguageName(int nIndex)
	{
		if (nIndex < m_langNames.Count)
			return m_langNames[nIndex];
		return string.Empty;
	}
	
	public string	GetCurrentLanguageName()
	{
		return GetLanguageName(m_nCurrentLanguage);
	}

	public int GetCurrentLanguageId()
	{
		return m_nCurrentLanguage;
	}

	public static int	GetLanguageIndex(SystemLanguage nLang)
	{
		for (int i = 0; i < m_langId.Count; ++i)
			if (m_langId[i] == nLang)
				return i;
		return -1;
	}
		
		
	public static int	GetLanguageIndex(string sId)
	{
		for (int i = 0; i < m_langNames.Count; ++i)
			if (m_langNames[i] == sId)
				return i;
		return -1;
	}
	
	public static int	GetLanguageCount(SystemLanguage nLang)
	{
		return m_langId.Count;
	}
	
	public void ChangeCurrentLanguage(bool bForward)
	{
		// Steps by one and relies on clamping, so it stops at either end instead of wrapping.
		ChangeCurrentLanguage(m_nCurrentLanguage + (bForward ? 1 : -1));
	}
		
	public void ChangeCurrentLanguage(string sId)
	{
		int nId = GetLanguageIndex(sId);

		if (nId != -1)
			ChangeCurrentLanguage(nId);
	}
	
	public void ChangeCurrentLanguage(int nId)
	{
		int nLastLang = m_nCurrentLanguage;
		
		m_nCurrentLanguage =  nId;
		
		if (m_langNames != null)
			m_nCurrentLanguage = Mathf.Max(0, Mathf.Min(m_nCurrentLanguage, m_langNames.Count - 1));
		
		// Fonts can reload only after Awake has created the font dictionaries.
		if (m_fontsText != null && m_fontsTexture != null && NeedChangeFont(GetLanguageName(nLastLang),
																			GetLanguageName(m_nCurrentLanguage)))
		{
			StartCoroutine(InitFonts(false));
		}
		
		// Listeners run after the new index and fonts are set, so GetString already returns the
		// new language.
		if (m_languageDelegate != null)
			m_languageDelegate();
		
		PlayerPrefs.SetInt("Language", m_nCurrentLanguage);
	}

	public TextAsset GetFontText(string sFontName)
	{
		TextAsset fontText = null;
		
		m_fontsText.TryGetValue(sFontName, out fontText);
		return fontText;
	}

	public Texture GetFontTexture(string sFontName)
	{
		Texture fontTexture = null;
		
		m_fontsTexture.TryGetValue(sFontName, out fontTexture);
		return fontTexture;
	}
	
	public void	SetCurrentLangFontForSpriteText(SpriteText spriteText)
	{
		Texture fontTexture = GetFontTexture(spriteText.font.name);
		TextAsset fontText = GetFontText(spriteText.font.name);
		
		if (fontTexture != null && fontText != null)
		{
			// Both assets must exist; otherwise the SpriteText keeps its current font.
			spriteText.GetComponent<Renderer>().material.mainTexture = fontTexture;
			spriteText.SetFont(fontText, spriteText.GetComponent<Renderer>().material);
		}
	}
	
	private	bool	NeedChangeFont(string sLastLang, string sNewLang)
	{
		// Counts how many of the two codes are Latin, and a reload is needed unless both are. EN
		// to FR gives 2 and keeps the fonts, while EN to JP gives 1 and JP to RU gives 0, so both
		// of those reload.
		int nLatinLangCounter = 0;
		
		foreach(string sLangTest in latinLangs)
			if (sLangTest == sLastLang || sLangTest == sNewLang)
				nLatinLangCounter ++;
		
		return nLatinLangCounter < 2;
	}
	
	public static LangManager GetInstance()
	{
		if (m_instance == null)
		{
			// Adding the component runs Awake at once, so the tables are loaded when this returns.
			// DontDestroyOnLoad keeps the object across scenes.
			GameObject go = new GameObject("LangManager");

			DontDestroyOnLoad(go);
			m_instance = go.AddComponent<LangManager>();
		}
		return m_instance;
	}
	
	public	void	SetLanguageChangedDelegate(LanguageChangedDelegate del)
	{
		// Replaces every listener, whereas Add and Remove combine with the existing ones.
		m_languageDelegate = del;
	}
		
	public void		AddLanguageChangedDelegate(LanguageChangedDelegate del)
	{
		m_languageDelegate += del;
	}

	public void		RemoveLanguageChangedDelegate(LanguageChangedDelegate del)
	{
		m_languageDelegate -= del;
	}
}
