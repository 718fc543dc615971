using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The game's state across scenes: the save, the scene context, the configuration and the shared
/// assets. Built on first use from the save file, or fresh when there is none.
/// </summary>
public class GameSingleton
{
	public const string SAVE_FILE = "Save.xml";
	public const string PREMIUM_PRODUCT_ID = "premium";

	static GameSingleton m_instance = null;

	public SaveData saveData;
	public GameContext gameContext = new GameContext();
	public GameConfig gameConfig = new GameConfig();
	public GameSetting m_GameSetting = new GameSetting();
	public AssetHolder AssetHolder = new AssetHolder();
	/// <summary>
	/// The scene the Loading scene goes on to.
	/// </summary>
	public string sNextScene;

	InfoPopup m_InfoPopup;

	public static GameSingleton Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new GameSingleton();
				m_instance.Load();
			}
			return m_instance;
		}
	}

	static string SavePath
	{
		get { return Path.Combine(Application.persistentDataPath, SAVE_FILE); }
	}

	void Load()
	{
		saveData = new SaveData();
		if (File.Exists(SavePath))
		{
			using (FileStream stream = File.OpenRead(SavePath))
				saveData = (SaveData)new XmlSerializer(typeof(SaveData)).Deserialize(stream);
		}
	}

	public void Save()
	{
		using (FileStream stream = File.Create(SavePath))
			new XmlSerializer(typeof(SaveData)).Serialize(stream, saveData);
	}

	/// <summary>
	/// Goes through the Loading scene, which reads sNextScene.
	/// </summary>
	public void LoadScene(string sScene)
	{
		sNextScene = sScene;
		Application.LoadLevel("Loading");
	}

	public MapInfo GetMapInfo()
	{
		return GetMapInfo(saveData.m_OptionsInfo.nSelectedProfile);
	}

	public MapInfo GetMapInfo(int nSlot)
	{
		return saveData.m_MapInfoArray[nSlot];
	}

	public bool IsSavedGame()
	{
		return GetMapInfo().bIsSavedGame;
	}

	public int GetWarTime()
	{
		return GetMapInfo().nWarTime;
	}

	public void SetNewGame()
	{
		saveData.m_MapInfoArray[saveData.m_OptionsInfo.nSelectedProfile] = new MapInfo();
		Save();
	}

	public ControllerMode GetArmyController(ARMY_SIDE As)
	{
		return As == ARMY_SIDE.AS_North ? GetMapInfo().NorthCtrl : GetMapInfo().SouthCtrl;
	}

	public void AddAchievement(GameCenterAchievement GC_Ach, int nAdd)
	{
		saveData.m_AchievementInfo.AddAchievement(GC_Ach, nAdd);
	}

	public void SetAchWin(string sLabel)
	{
		Services.Achievements.Report(sLabel);
	}

	/// <summary>
	/// Applies the saved screen mode.
	/// </summary>
	public void ManageResolution(bool bApply)
	{
		if (bApply)
			SuperCamera.CheckResolution(saveData.m_OptionsInfo.bFullScreen);
	}

	public void SetMusicVolume(float fVolume)
	{
		saveData.m_OptionsInfo.fMusicVolume = fVolume;
		if (gameContext.m_AmbianceSource != null)
			gameContext.m_AmbianceSource.volume = fVolume;
	}

	/// <summary>
	/// The current scene's InfoPopup: found while it is still shown, then kept while the scene lasts.
	/// </summary>
	InfoPopup GetInfoPopup()
	{
		if (m_InfoPopup == null)
			m_InfoPopup = Object.FindObjectOfType(typeof(InfoPopup)) as InfoPopup;
		return m_InfoPopup;
	}

	public void SetInfoPopupZ(float fZ)
	{
		InfoPopup popup = GetInfoPopup();
		if (popup != null)
		{
			Vector3 vPos = popup.transform.localPosition;
			vPos.z = fZ;
			popup.transform.localPosition = vPos;
		}
	}

	public void ShowInfoText(bool bShow, DelegateOnInfoBtnPress dlg, string sText, bool bIsTextId)
	{
		InfoPopup popup = GetInfoPopup();
		if (popup == null)
			return;
		if (bShow)
		{
			popup.OnInfoPopDlg = dlg;
			if (bIsTextId)
				popup.SetTextId(sText);
			else
				popup.SetText(sText);
		}
		popup.ShowHide(bShow);
	}

	public MultiMode GetMaxMultiModeAvailable()
	{
		return MultiMode.Online;
	}

	/// <summary>
	/// Freemium until the premium product is bought in the store.
	/// </summary>
	public static bool IsFreemiumVersion()
	{
		return !Services.Store.IsBought(PREMIUM_PRODUCT_ID);
	}

	public void OpenInAppPopup(bool bPremium)
	{
		if (bPremium)
			Services.Store.RequestPurchase(PREMIUM_PRODUCT_ID);
	}
}
