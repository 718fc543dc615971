using System;
using System.Xml.Serialization;

/// <summary>
/// One save slot's war: sides, difficulties, multi mode, help and map events, and how far it went.
/// </summary>
[Serializable]
public class MapInfo
{
	[XmlAttribute]
	public GameDifficulty NorthDifficulty = GameDifficulty.GDiff_Normal;
	[XmlAttribute]
	public GameDifficulty SouthDifficulty = GameDifficulty.GDiff_Normal;
	[XmlAttribute]
	public ControllerMode NorthCtrl = ControllerMode.Ctrl_P1;
	[XmlAttribute]
	public ControllerMode SouthCtrl = ControllerMode.Ctrl_IA;
	[XmlAttribute]
	public MultiMode m_MultiMode = MultiMode.Solo;
	/// <summary>
	/// One bit a help page; 0x3f shows them all.
	/// </summary>
	[XmlAttribute]
	public int nShowHelpMask = 0x3f;
	/// <summary>
	/// One bit a MapEventInfo: attacks, weather and reinforcements on, battles not automatic.
	/// </summary>
	[XmlAttribute]
	public int nEventMask = (1 << (int)MapEventInfo.Me_Attack) | (1 << (int)MapEventInfo.Me_Weather) | (1 << (int)MapEventInfo.Me_Renfort);
	[XmlAttribute]
	public bool bIsSavedGame;
	/// <summary>
	/// Months of war played in this slot.
	/// </summary>
	[XmlAttribute]
	public int nWarTime;

	public GameDifficulty GetDifficulty(ARMY_SIDE As)
	{
		return As == ARMY_SIDE.AS_North ? NorthDifficulty : SouthDifficulty;
	}

	public void SetDifficulty(ARMY_SIDE As, GameDifficulty Difficulty)
	{
		if (As == ARMY_SIDE.AS_North)
			NorthDifficulty = Difficulty;
		else
			SouthDifficulty = Difficulty;
	}

	public bool IsEnvironmentInfoEnable(MapEventInfo Event)
	{
		return (nEventMask & (1 << (int)Event)) != 0;
	}

	public void SetEnvironmentInfo(MapEventInfo Event, bool bEnable)
	{
		if (bEnable)
			nEventMask |= (1 << (int)Event);
		else
			nEventMask &= ~(1 << (int)Event);
	}

	public MultiMode GetMultiMode()
	{
		return m_MultiMode;
	}

	public void SetMultiMode(MultiMode Mode)
	{
		m_MultiMode = Mode;
	}

	/// <summary>
	/// Battles are played as mini-games unless they are automatic.
	/// </summary>
	public bool IsMiniGamesPlay()
	{
		return !IsEnvironmentInfoEnable(MapEventInfo.Me_Automatic);
	}

	/// <summary>
	/// Swaps a side between its player (P1 for North, P2 for South) and the computer.
	/// </summary>
	public void ToogleControl(ARMY_SIDE As)
	{
		if (As == ARMY_SIDE.AS_North)
			NorthCtrl = NorthCtrl == ControllerMode.Ctrl_IA ? ControllerMode.Ctrl_P1 : ControllerMode.Ctrl_IA;
		else
			SouthCtrl = SouthCtrl == ControllerMode.Ctrl_IA ? ControllerMode.Ctrl_P2 : ControllerMode.Ctrl_IA;
	}
}
