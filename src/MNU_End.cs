/*
 * Shows the end-of-war screen for the player's side, choosing win or loss art, a localized title
 * with the month count and difficulty grade, and scene animations. Start copies the win flag into
 * m_bIsWin once, and achievement updates, background choice and the spawned sprites all branch on
 * it. Update then advances each spawned animation every frame. The skip button starts a new game
 * and loads the title scene.
 */
using UnityEngine;

public class MNU_End : MonoBehaviour 
{
	public Sprite				BkgSprite;
	public Sprite				FgSprite;
	public PackedSprite			BirdSprite;
	public SuperSprite			NorthLoser;
	public SuperSprite			SouthLoser;
	public PackedSprite			NorthCav;
	public PackedSprite			NorthInfFg;
	public PackedSprite			NorthInfBkg;
	public PackedSprite			SouthCav;
	public PackedSprite			SouthInfFg;
	public PackedSprite			SouthInfBkg;
	public UIActionBtn			SkipButton;
	public SpriteText			ST_Title;
	public Camera				MainCamera;

	private bool					m_bIsWin;
	/// <summary>
	/// Null until Start builds it, which is why Update checks it. It holds 12 marching sprites
	/// after a win, or one loser plus 10 birds after a loss.
	/// </summary>
	private AnimatedSprite[]		m_ASArray;

	// Use this for initialization
	void Start ()
	{
		GameSingleton.Instance.ManageResolution(true);

		AssetHolder	assetHolder = GameSingleton.Instance.AssetHolder;
		GameContext	gameContext	= GameSingleton.Instance.gameContext;

		m_bIsWin = gameContext.m_EndInfo.bIsWin;

		CheckAchievement(m_bIsWin);

		if (m_bIsWin)
		{
			gameContext.PlayAmbiance(assetHolder.GameAmbArray[4]);
		}
		else
		{
			gameContext.PlayAmbiance(assetHolder.GameAmbArray[2]);
		}
		
		SetBkg();

		InitAnimatedSpriteArray();

		if (SkipButton != null)
		{
			SkipButton.SetValueChangedDelegate(OnSkipPress);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (m_ASArray != null)
		{
			foreach (AnimatedSprite anim in m_ASArray)
			{
				if (anim != null)
				{
					anim.UpdateAnim();
				}
			}
		}
	}

	private void SetBkg()
	{
		MapInfo			mapInfo		= GameSingleton.Instance.GetMapInfo();
		GameContext		gameContext = GameSingleton.Instance.gameContext;
		// "N" or "S" is spliced into texture names: a North win loads "BKG_Win_N_Back" and
		// "BKG_Win_N_Front", while a South loss loads only "BKG_Lose_S".
		string			sSide		= gameContext.m_EndInfo.ArmySide == ARMY_SIDE.AS_North ? "N" : "S";
		LangManager		langMgr		= LangManager.GetInstance();
		int				nTurn		= GameSingleton.Instance.GetWarTime();
		string			sMessage	= string.Empty;
		GameDifficulty	difficulty	= gameContext.m_EndInfo.ArmySide == ARMY_SIDE.AS_North ? mapInfo.NorthDifficulty : mapInfo.SouthDifficulty;

		if (m_bIsWin)
		{
			if (BkgSprite != null)
			{
				string	back = "BKG_Win_" + sSide + "_Back";
				Tools.SetSpriteLoadedTexture(BkgSprite, back);
			}

			if (FgSprite != null)
			{
				string	front = "BKG_Win_" + sSide + "_Front";
				Tools.SetSpriteLoadedTexture(FgSprite, front);
			}

			if (gameContext.m_EndInfo.ArmySide == ARMY_SIDE.AS_North)
			{
				sMessage = langMgr.GetString("str_end_north_win");
			}
			else
			{
				sMessage = langMgr.GetString("str_end_south_win");
			}
		}
		else
		{
			if (BkgSprite != null)
			{
				string	back = "BKG_Lose_" + sSide;
				Tools.SetSpriteLoadedTexture(BkgSprite, back);
			}

			if (FgSprite != null)
			{
				// A loss has only one background texture, so the foreground sprite is hidden
				// rather than left showing win art.
				FgSprite.gameObject.SetActiveRecursively(false);
			}

			if (gameContext.m_EndInfo.ArmySide == ARMY_SIDE.AS_North)
			{
				sMessage = langMgr.GetString("str_end_north_lose");
			}
			else
			{
				sMessage = langMgr.GetString("str_end_south_lose");
			}
		}

		sMessage = sMessage.Replace("%MONTHS%", nTurn.ToString());

		string	sGrade	= string.Empty;

		// Any difficulty outside these three cases leaves the grade empty, so %GRADE% is simply
		// removed from the message.
		switch (difficulty)
		{
		case GameDifficulty.GDiff_Easy:
			sGrade = langMgr.GetString("str_grade_easy");
			break;

		case GameDifficulty.GDiff_Normal:
			sGrade = langMgr.GetString("str_grade_medium");
			break;

		case GameDifficulty.GDiff_Hard:
			sGrade = langMgr.GetString("str_grade_hard");
			break;
		}

		sMessage = sMessage.Replace("%GRADE%", sGrade);

		if (ST_Title != null)
		{
			LangManager.GetInstance().SetText(ST_Title, sMessage);
		}
	}

	private void InitAnimatedSpriteArray()
	{
		GameContext		gameContext = GameSingleton.Instance.gameContext;
		ARMY_SIDE		ArmySide	= gameContext.m_EndInfo.ArmySide;

		// One key is reused for every sprite, so a field not set in a branch keeps its value from
		// the previous iteration.
		AnimKey		key = new AnimKey();

		key.bVisible	= true;
		key.fStartScale	= 1.0f;
		key.fEndScale	= 1.0f;
		key.mapAudio	= MapAudio.Aud_Count;

		if (m_bIsWin)
		{
			int	nAnimCount = 12;

			m_ASArray = new AnimatedSprite[nAnimCount];

			for (int i = 0; i < nAnimCount; ++i)
			{
				m_ASArray[i] = new AnimatedSprite();

				// i % 3 cycles cavalry, foreground infantry and background infantry, giving four
				// of each among the 12. Base durations of 20, 40 and 50 vary by up to 5 either
				// way, so background infantry runs 45 to 55.
				switch (i % 3)
				{
				case 0:
					m_ASArray[i].m_Ps		=	Instantiate(ArmySide == ARMY_SIDE.AS_North ? NorthCav : SouthCav) as PackedSprite;
					key.fDuration			=	20.0f + Random.Range(-5.0f, 5.0f);
					break;

				case 1:
					m_ASArray[i].m_Ps		=	Instantiate(ArmySide == ARMY_SIDE.AS_North ? NorthInfFg : SouthInfFg) as PackedSprite;
					key.fDuration			=	40.0f + Random.Range(-5.0f, 5.0f);
					break;

				case 2:
					m_ASArray[i].m_Ps		=	Instantiate(ArmySide == ARMY_SIDE.AS_North ? NorthInfBkg : SouthInfBkg) as PackedSprite;
					key.fDuration			=	50.0f + Random.Range(-5.0f, 5.0f);
					break;
				}

				if (MainCamera != null)
				{
					m_ASArray[i].m_Ps.transform.parent = MainCamera.transform;
				}

				key.nAnimId				= 0;
				key.vStart				= m_ASArray[i].m_Ps.transform.position;
				key.vEnd				= m_ASArray[i].m_Ps.transform.position;
				// Each sprite starts off-screen left, between x -1400 and -800, and ends right,
				// between 800 and 1400. Its prefab y and z are kept.
				key.vStart.x			= -800.0f + Random.Range(-600.0f, 0.0f);
				key.vEnd.x				=  800.0f + Random.Range(0.0f, 600.0f);
				m_ASArray[i].AddKeyFrame(key);
				m_ASArray[i].PlayAnim(true);
			}
		}
		else
		{
			int		nBirdCount	= 10;
			int		nAnimCount	= 1 + nBirdCount;

			m_ASArray = new AnimatedSprite[nAnimCount];

			m_ASArray[0] = new AnimatedSprite();
			m_ASArray[0].m_Ss		=	Instantiate(ArmySide == ARMY_SIDE.AS_North ? NorthLoser : SouthLoser) as SuperSprite;

			if (MainCamera != null)
			{
				m_ASArray[0].m_Ss.transform.parent = MainCamera.transform;
			}

			// The loser gets a single key whose start and end are the same position, so it plays
			// in place for 10.0.
			key.fDuration			=	10.0f;
			key.nAnimId				= 0;
			key.vStart				= m_ASArray[0].m_Ss.transform.position;
			key.vEnd				= m_ASArray[0].m_Ss.transform.position;

			m_ASArray[0].AddKeyFrame(key);
			m_ASArray[0].PlayAnim(true);

			for (int i = 0; i < nBirdCount; ++i)
			{
				m_ASArray[1 + i] = new AnimatedSprite();
				m_ASArray[1 + i].m_Ps	=	Instantiate(BirdSprite) as PackedSprite;

				if (MainCamera != null)
				{
					m_ASArray[1 + i].m_Ps.transform.parent = MainCamera.transform;
				}
				
				Vector3		pos = m_ASArray[1 + i].m_Ps.transform.position;

				pos.x		= Random.Range(-512.0f, 0.0f);
				pos.y		= Random.Range(0.0f, 384.0f);

				// Each bird gets five legs inside x -512..0 and y 0..384, and each leg's end
				// becomes the next leg's start.
				for (int j = 0; j < 5; ++j)
				{
					key.vStart = pos;

					pos.x		= Random.Range(-512.0f, 0.0f);
					pos.y		= Random.Range(0.0f, 384.0f);

					key.vEnd	= pos;
					// Animation 0 is used when the leg rises, and 1 when it falls or stays level.
					key.nAnimId	= key.vEnd.y > key.vStart.y ? 0 : 1;

					Vector2	v	= key.vEnd - key.vStart;

					// Duration grows with distance at 100 units per time unit: a leg from (-400,
					// 0) to (-100, 400) is 500 long and lasts 5.0. The difference becomes a
					// Vector2, so z is ignored.
					key.fDuration	= v.magnitude / 100.0f;
					m_ASArray[1 + i].AddKeyFrame(key);
				}

				// Setting the first leg's start to where the last leg ends makes the path close on
				// itself.
				m_ASArray[1 + i].m_KeyArray[0].vStart = pos;
				m_ASArray[1 + i].PlayAnim(true);
			}
		}
	}

	private void OnSkipPress(IUIObject obj)
	{
		GameSingleton game = GameSingleton.Instance;

		game.SetNewGame();
		game.LoadScene("Title");
	}

	/// <summary>
	/// Win achievements are added only on a win. The hard-win streak is updated on every call: +1
	/// for a hard win, and -1 for a loss or an easier win.
	/// </summary>
	private void CheckAchievement(bool bWin)
	{
		GameSingleton	game		= GameSingleton.Instance;
		GameContext		gameContext	= game.gameContext;
		MapInfo			mapInfo		= game.GetMapInfo();
		ARMY_SIDE		ArmySide	= gameContext.m_EndInfo.ArmySide;
		// The winner's own difficulty, as SetBkg uses for the grade.
		GameDifficulty	Difficulty	= ArmySide == ARMY_SIDE.AS_North ? mapInfo.NorthDifficulty : mapInfo.SouthDifficulty;
		bool			bHard		= Difficulty == GameDifficulty.GDiff_Hard;

		if (bWin)
		{
			game.AddAchievement(GameCenterAchievement.GC_GameWon, 1);

			if (bHard)
			{
				game.AddAchievement(GameCenterAchievement.GC_HardGameWon, 1);
			}

			if (ArmySide == ARMY_SIDE.AS_North)
			{
				game.AddAchievement(GameCenterAchievement.GC_NorthGameWon, 1);
			}
			else
			{
				game.AddAchievement(GameCenterAchievement.GC_SoutGameWon, 1);
			}
			
			// Side and difficulty are packed into one value, with North at 0 and South at 3 plus
			// the difficulty's integer. For example, South with a difficulty casting to 1 sends 4.
			int	nVal = ArmySide == ARMY_SIDE.AS_North ? 0 : 3;
			
			nVal += (int) Difficulty;

			game.AddAchievement(GameCenterAchievement.GC_DifficultyWon, nVal);
		}

		game.AddAchievement(GameCenterAchievement.GC_HardGameWonRow, bWin && bHard ? 1 : -1);
	}
}
