/*
 * Describes one army as counts of cavalry, infantry and artillery plus its map id, side and played
 * flag. It measures the army in strength points, where each unit type has a fixed weight. Strength
 * feeds GetArmySize, which compares it with the standard battle army from the game config, and
 * SetArmyStrength, which works out a reduced unit mix for a smaller strength.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

[Serializable]
public class ArmyInfo
{
    public const int ART_STRENGTH = 3;
    public const int CAV_STRENGTH = 2;
    public const int INF_STRENGTH = 1;

	[XmlAttribute]
	public int nCav;
    [XmlAttribute]
    public int nInf;
    [XmlAttribute]
    public int nArt;
    [XmlAttribute]
    public int nMapId;
    [XmlAttribute]
    public bool bAlreadyPlay;
    [XmlAttribute]
    public ARMY_SIDE nSide;
    public ArmyInfo() {
    }

    #region GENERATED

    public ArmyInfo(SerializationInfo info, StreamingContext ctxt) {
        nCav = (int)info.GetValue("nCav", typeof(int));
        nInf = (int)info.GetValue("nInf", typeof(int));
        nArt = (int)info.GetValue("nArt", typeof(int));
        nMapId = (int)info.GetValue("nMapId", typeof(int));
        bAlreadyPlay = (bool)info.GetValue("bAlreadyPlay", typeof(bool));
        nSide = (ARMY_SIDE)(int)info.GetValue("nSide", typeof(ARMY_SIDE));
    }

    public void GetObjectData(SerializationInfo info, StreamingContext ctxt) {
        info.AddValue("nCav", nCav);
        info.AddValue("nInf", nInf);
        info.AddValue("nArt", nArt);
        info.AddValue("nMapId", nMapId);
        info.AddValue("bAlreadyPlay", bAlreadyPlay);
        info.AddValue("nSide", nSide);
    }

    #endregion

    #region DEBUG_MEMBER
    public void DebugPrint(){
		Debug.Log("### nCav : "+nCav.ToString() + " ## nInf : "+nInf.ToString()+" ## nArt : "+nArt.ToString());
		Debug.Log("### nMapId : "+nMapId.ToString()+" ## bAlreadyPlay : "+bAlreadyPlay.ToString()+ " ## nSide : "+nSide.ToString());
	}
	#endregion
	/// <summary>
	/// Every numeric attribute must be present and parseable, or int.Parse throws. nSide accepts an
	/// ARMY_SIDE name or its number as text.
	/// </summary>
	public void ReadDataFromXml(ref XmlReader xr){
		nCav = int.Parse(xr.GetAttribute("nCav"));
		nInf = int.Parse(xr.GetAttribute("nInf"));
		nArt = int.Parse(xr.GetAttribute("nArt"));
		nMapId = int.Parse(xr.GetAttribute("nMapId"));
		bAlreadyPlay = Tools.ReadBool(xr.GetAttribute("bAlreadyPlay"),false);
		nSide = (ARMY_SIDE)System.Enum.Parse(typeof(ARMY_SIDE),xr.GetAttribute("nSide"));
	}
	/// <summary>
	/// Adds only the unit counts, so map id, side and played flag keep this army's values.
	/// </summary>
	public void MergeArmy(ArmyInfo AI){
		nCav+=AI.nCav;
		nInf+=AI.nInf;
		nArt+=AI.nArt;
	}
	/// <summary>
	/// Maps strength to a size from 0 to 2. With a standard strength of 10, strengths 1 to 10 give
	/// 0, 11 to 20 give 1 and anything above gives 2. Strength 0 gives -1/10, which truncates to 0.
	/// A standard strength of 0 makes the division throw.
	/// </summary>
	public int GetArmySize(){
        int nArmyStrength = GetArmyStrength();
		int nStandardArmyStrength=GetStandardArmyStrength();
        int nSize = Math.Min (2, (nArmyStrength-1) / nStandardArmyStrength);
		return nSize;
	}
	public int GetSoldiersCount(){
		return nCav + nInf + nArt;
	}
    public int GetArmyStrength() {
        return nCav * ArmyInfo.CAV_STRENGTH + nInf * ArmyInfo.INF_STRENGTH + nArt * ArmyInfo.ART_STRENGTH;
	}
	public int GetStandardArmyStrength(){
		GameConfig gCfg=GameSingleton.Instance.gameConfig;
		return gCfg.BattleCavUnitsCount*ArmyInfo.CAV_STRENGTH+gCfg.BattleInfUnitsCount*ArmyInfo.INF_STRENGTH+gCfg.BattleArtUnitsCount*ArmyInfo.ART_STRENGTH;
	}
	/// <summary>
	/// Returns new counts whose strength equals nStrength and leaves this army untouched. If
	/// nStrength exceeds the current strength, the current counts come back unchanged. Units are
	/// removed largest first. When a remainder is left that the remaining infantry cannot cover,
	/// one artillery or cavalry is split into infantry of equal strength and the pass repeats.
	/// Example: one artillery reduced to strength 1 becomes three infantry, then two are removed,
	/// leaving one infantry.
	/// </summary>
	public ArmyRegimentInfo SetArmyStrength(int nStrength){
		// Convert Strength in Unit count
        ArmyRegimentInfo ARI = new ArmyRegimentInfo ();
        
        if (nStrength == 0) {
            ARI.nArt = 0;
            ARI.nCav = 0;
            ARI.nInf = 0;
            return ARI;
        }
		ARI.nArt = nArt;
		ARI.nCav = nCav;
		ARI.nInf = nInf;
		int nArmyStrength = GetArmyStrength();
		int nChange = nArmyStrength-nStrength;

		int nOldChange=-1;
		if (nChange < 0)
			return ARI;
		// The loop stops once a pass removes nothing and no larger unit is left to break.
		while (nChange > 0 ) {
			if(nOldChange==nChange)
				break;
			nOldChange=nChange;
            int nQuotient;

			nQuotient = Mathf.Min (nChange / ArmyInfo.ART_STRENGTH, ARI.nArt);
			ARI.nArt -= nQuotient;
			nChange -= nQuotient*ArmyInfo.ART_STRENGTH;
			if(nChange>0){
				nQuotient=Mathf.Min(nChange/ArmyInfo.CAV_STRENGTH, ARI.nCav);
				ARI.nCav-=nQuotient;
				nChange-=nQuotient*ArmyInfo.CAV_STRENGTH;
			}
			if(nChange>0){
				nQuotient=Mathf.Min(nChange/ArmyInfo.INF_STRENGTH, ARI.nInf);
				ARI.nInf-=nQuotient;
				nChange-=nQuotient*ArmyInfo.INF_STRENGTH;
			}
			if(nChange >0){
				if(ARI.nArt > 0){
					ARI.nArt--;
					ARI.nInf+=ArmyInfo.ART_STRENGTH;
					nOldChange=-1;
				}else if(ARI.nCav > 0){
					ARI.nCav--;
					ARI.nInf+=ArmyInfo.CAV_STRENGTH;
					nOldChange=-1;
				}
			}
		}
		return ARI;
	}
	public ArmyInfo GetClone(){
		ArmyInfo CloneAI;
		CloneAI = new ArmyInfo();
		CloneAI.nCav = nCav;
		CloneAI.nInf = nInf;
		CloneAI.nArt = nArt;
		CloneAI.nMapId = nMapId;
		CloneAI.bAlreadyPlay = bAlreadyPlay;
		CloneAI.nSide = nSide;
		return CloneAI;
	}
}
