using UnityEngine;

/// <summary>
/// State handed from one scene to the next; not saved.
/// </summary>
public class GameContext
{
	public EndInfo m_EndInfo = new EndInfo();
	public SceneFrom m_FromScene = SceneFrom.From_Menu;
	/// <summary>
	/// Start year as an offset from 1861.
	/// </summary>
	public int m_nStartDate;
	/// <summary>
	/// The arguments of the last mini-game launch from the map, for the mini-game scene.
	/// </summary>
	public object[] m_MiniGameArgs;
	/// <summary>
	/// The one source the ambiance plays on, kept across scenes.
	/// </summary>
	public AudioSource m_AmbianceSource;

	public static string GetAssetBundlePath(string sBundleName)
	{
		return "file://" + Application.streamingAssetsPath + "/" + sBundleName;
	}

	/// <summary>
	/// Plays in a loop at the music volume; a clip that is already playing goes on.
	/// </summary>
	public void PlayAmbiance(AudioClip clip)
	{
		if (m_AmbianceSource == null)
		{
			GameObject go = new GameObject("Ambiance");
			Object.DontDestroyOnLoad(go);
			m_AmbianceSource = go.AddComponent<AudioSource>();
			m_AmbianceSource.loop = true;
		}
		m_AmbianceSource.volume = GameSingleton.Instance.saveData.m_OptionsInfo.fMusicVolume;
		if (m_AmbianceSource.clip == clip && m_AmbianceSource.isPlaying)
			return;
		m_AmbianceSource.clip = clip;
		m_AmbianceSource.Play();
	}
}
