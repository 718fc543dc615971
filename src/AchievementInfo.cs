/*
 * Holds the player's lifetime achievement counters and turns each increment into achievement
 * unlocks. AddAchievement picks one counter by the enum value, adds to it, then compares it with
 * thresholds read from GameSingleton's gameConfig and calls SetAchWin with the matching label for
 * every threshold met. The serialization constructor and GetObjectData store the same ten values
 * under the same keys, while the XmlAttribute fields give the XML form.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

[Serializable]
public struct AchievementInfo
{
    [XmlAttribute]
    public int nGameWon;
    [XmlAttribute]
    public int nHardGameWon;
    [XmlAttribute]
    public int nSoutGameWon;
    [XmlAttribute]
    public int nNorthGameWon;
	[XmlAttribute]
	public int nDifficultyWon;
	[XmlAttribute]
	public int nHardGameWonRow;
	[XmlAttribute]
	public int nBattleWon;
	[XmlAttribute]
	public int nCapturedStateCount;
	[XmlAttribute]
	public int nCapturedFortCount;
	[XmlAttribute]
	public int nTrainAttackCount;

	#region GENERATED
	/// <summary>
	/// Reads each counter back by the key GetObjectData wrote. The keys are not the field names
	/// (nSoutGameWon uses "SouthGameWon", nDifficultyWon uses "DifficultyMaskWon"), so renaming a
	/// key on only one side breaks loading.
	/// </summary>
	public AchievementInfo(SerializationInfo info, StreamingContext ctxt) {
		nGameWon = (int)info.GetValue("GameWon", typeof(int));
		nHardGameWon = (int)info.GetValue("HardGameWon", typeof(int));
		nSoutGameWon = (int)info.GetValue("SouthGameWon", typeof(int));
		nNorthGameWon = (int)info.GetValue("NorthGameWon", typeof(int));
		nDifficultyWon = (int)info.GetValue("DifficultyMaskWon", typeof(int));
		nHardGameWonRow = (int)info.GetValue("HardGameWonRow", typeof(int));
		nBattleWon = (int)info.GetValue("BattleWon", typeof(int));
		nCapturedStateCount = (int)info.GetValue("StateCaptured", typeof(int));
		nCapturedFortCount = (int)info.GetValue("FortCaptured", typeof(int));
		nTrainAttackCount = (int)info.GetValue("TrainAttack", typeof(int));
	}
	public void GetObjectData(SerializationInfo info, StreamingContext ctxt) {
		info.AddValue("GameWon", nGameWon);
		info.AddValue("HardGameWon", nHardGameWon);
		info.AddValue("SouthGameWon", nSoutGameWon);
		info.AddValue("NorthGameWon", nNorthGameWon);
		info.AddValue("DifficultyMaskWon", nDifficultyWon);
		info.AddValue("HardGameWonRow", nHardGameWonRow);
		info.AddValue("BattleWon", nBattleWon);
		info.AddValue("StateCaptured", nCapturedStateCount);
		info.AddValue("FortCaptured", nCapturedFortCount);
		info.AddValue("TrainAttack", nTrainAttackCount);
	}
	#endregion
	/// <summary>
	/// This changes the struct itself, so the new count persists only if the method is called on
	/// the stored value rather than on a copy. SetAchWin is called for every threshold the count
	/// has reached, not only the one just crossed: with Ach_Win values 1, 10 and 50 and a count
	/// going from 9 to 10, both the first and second labels are sent.
	/// </summary>
	public void AddAchievement(GameCenterAchievement GC_Ach, int nAdd){
		GameSingleton gs = GameSingleton.Instance;
		GameConfig gCfg=gs.gameConfig;
		switch(GC_Ach){
		case GameCenterAchievement.GC_GameWon:
			nGameWon+=nAdd;
			if(nGameWon >= gCfg.Ach_Win_00.Value)
				gs.SetAchWin(gCfg.Ach_Win_00.Label);
			if(nGameWon >= gCfg.Ach_Win_01.Value)
				gs.SetAchWin(gCfg.Ach_Win_01.Label);
			if(nGameWon >= gCfg.Ach_Win_02.Value)
				gs.SetAchWin(gCfg.Ach_Win_02.Label);
			break;
		case GameCenterAchievement.GC_HardGameWon:
			nHardGameWon+=nAdd;
			if(nHardGameWon >= gCfg.Ach_HardWin.Value)
				gs.SetAchWin(gCfg.Ach_HardWin.Label);
			break;
		case GameCenterAchievement.GC_SoutGameWon:
			nSoutGameWon+=nAdd;
			if(nSoutGameWon >= gCfg.Ach_SouthWin.Value)
				gs.SetAchWin(gCfg.Ach_SouthWin.Label);
			break;
		case GameCenterAchievement.GC_NorthGameWon:
			nNorthGameWon+=nAdd;
			if(nNorthGameWon >= gCfg.Ach_NorthWin.Value)
				gs.SetAchWin(gCfg.Ach_NorthWin.Label);
			break;
		case GameCenterAchievement.GC_DifficultyWon:
			// Here nAdd is a bit index, not an amount: nAdd 2 sets bit value 4, and repeating a
			// win at the same index changes nothing. The unlock needs the mask to equal the
			// configured value exactly, so any extra bit outside it blocks the match.
			nDifficultyWon |= (1<<nAdd);
			if(nDifficultyWon == gCfg.Ach_AllCharacter.Value)
				gs.SetAchWin(gCfg.Ach_AllCharacter.Label);
			break;
		case GameCenterAchievement.GC_HardGameWonRow:
			// An nAdd of -1 resets the streak to zero instead of subtracting, and the threshold
			// check below still runs after the reset.
			if(nAdd == -1)
				nHardGameWonRow = 0;
			else
				nHardGameWonRow+=nAdd;
			if(nHardGameWonRow >= gCfg.Ach_HardWinRow.Value)
				gs.SetAchWin(gCfg.Ach_HardWinRow.Label);
			break;
		case GameCenterAchievement.GC_BattleWon:
			nBattleWon+=nAdd;
			if(nBattleWon >= gCfg.Ach_Battle_00.Value){
				gs.SetAchWin(gCfg.Ach_Battle_00.Label);
			}
			if(nBattleWon >= gCfg.Ach_Battle_01.Value){
				gs.SetAchWin(gCfg.Ach_Battle_01.Label);
			}
			if(nBattleWon >= gCfg.Ach_Battle_02.Value){
				gs.SetAchWin(gCfg.Ach_Battle_02.Label);
			}
			break;
		case GameCenterAchievement.GC_CapturedStateCount:
			nCapturedStateCount+=nAdd;
			if(nCapturedStateCount >= gCfg.Ach_Conquerer_00.Value){
				gs.SetAchWin(gCfg.Ach_Conquerer_00.Label);
			}
			if(nCapturedStateCount >= gCfg.Ach_Conquerer_01.Value){
				gs.SetAchWin(gCfg.Ach_Conquerer_01.Label);
			}
			if(nCapturedStateCount >= gCfg.Ach_Conquerer_02.Value){
				gs.SetAchWin(gCfg.Ach_Conquerer_02.Label);
			}
			break;
		case GameCenterAchievement.GC_CapturedFortCount:
			nCapturedFortCount+=nAdd;
			if(nCapturedFortCount >= gCfg.Ach_Fort_00.Value){
				gs.SetAchWin(gCfg.Ach_Fort_00.Label);
			}
			if(nCapturedFortCount >= gCfg.Ach_Fort_01.Value){
				gs.SetAchWin(gCfg.Ach_Fort_01.Label);
			}
			if(nCapturedFortCount >= gCfg.Ach_Fort_02.Value){
				gs.SetAchWin(gCfg.Ach_Fort_02.Label);
			}
			break;
		case GameCenterAchievement.GC_TrainAttackCount:
			nTrainAttackCount+=nAdd;
			if(nTrainAttackCount >= gCfg.Ach_Train_00.Value){
				gs.SetAchWin(gCfg.Ach_Train_00.Label);
			}
			if(nTrainAttackCount >= gCfg.Ach_Train_01.Value){
				gs.SetAchWin(gCfg.Ach_Train_01.Label);
			}
			if(nTrainAttackCount >= gCfg.Ach_Train_02.Value){
				gs.SetAchWin(gCfg.Ach_Train_02.Label);
			}
			break;
		}
	}
}
