using System;

/// <summary>
/// What GameSingleton saves: the options, one MapInfo per save slot and the achievement counters.
/// </summary>
[Serializable]
public class SaveData
{
	public OptionsInfo m_OptionsInfo = new OptionsInfo();
	public MapInfo[] m_MapInfoArray = new MapInfo[] { new MapInfo(), new MapInfo(), new MapInfo() };
	/// <summary>
	/// A field, so AddAchievement changes the saved counters in place.
	/// </summary>
	public AchievementInfo m_AchievementInfo;
}
