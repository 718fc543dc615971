using UnityEngine;

/// <summary>
/// The Map scene's script: the map sounds, the pause menu and the launches of the mini-games.
/// Its sounds are indexed by MapAudio.
/// </summary>
public class MapSpec : MNU_Common
{
	public MenuPopup m_MenuPopup;

	static MapSpec m_instance = null;

	void Awake()
	{
		m_instance = this;
	}

	void Start()
	{
		if (m_MenuPopup != null)
		{
			m_MenuPopup.SetMapSpec(this);
		}
	}

	/// <summary>
	/// Plays on the Map scene's instance, and does nothing in other scenes. bReplace replaces the
	/// clip on the source instead of playing over it.
	/// </summary>
	public static void PlaySfx(MapAudio Sfx, bool bReplace)
	{
		if (m_instance != null)
		{
			if (bReplace)
				m_instance.PlayOnlySfx((int)Sfx);
			else
				m_instance.PlaySfx((int)Sfx);
		}
	}

	/// <summary>
	/// The pause button: the map's clock stops and the pause menu shows.
	/// </summary>
	void OnPauseButton()
	{
		Engine.Instance.Pause();
		if (m_MenuPopup != null)
		{
			m_MenuPopup.ShowHide(true);
		}
	}

	public void Resume()
	{
		if (m_MenuPopup != null)
		{
			m_MenuPopup.ShowHide(false);
		}
		Engine.Instance.Resume();
	}

	/// <summary>
	/// Leaving the map keeps the war: the slot becomes a game in progress and is saved.
	/// </summary>
	public void CheckSaveBeforeExit()
	{
		GameSingleton gameSingleton = GameSingleton.Instance;
		gameSingleton.GetMapInfo().bIsSavedGame = true;
		gameSingleton.Save();
	}

	public void LaunchBattle(int nArmyId, int nBattleId, bool bOption, int nEnemyArmyId)
	{
		LaunchMiniGame("Battle", new object[] { nArmyId, nBattleId, bOption, nEnemyArmyId });
	}

	public void LaunchFortAttack(int nArmyId, int nFortId, int nEnemyArmyId)
	{
		LaunchMiniGame("FortAttack", new object[] { nArmyId, nFortId, nEnemyArmyId });
	}

	public void LaunchTrainAttack(bool bOption)
	{
		LaunchMiniGame("TrainAttack", new object[] { bOption });
	}

	/// <summary>
	/// The mini-game scene reads its arguments from the game context.
	/// </summary>
	void LaunchMiniGame(string sScene, object[] args)
	{
		GameSingleton gameSingleton = GameSingleton.Instance;
		gameSingleton.gameContext.m_MiniGameArgs = args;
		gameSingleton.LoadScene(sScene);
	}
}
