using System;

/// <summary>
/// Unit counts of one army, as ArmyInfo.SetArmyStrength returns them.
/// </summary>
[Serializable]
public struct ArmyRegimentInfo
{
	public int nInf;
	public int nCav;
	public int nArt;
}
