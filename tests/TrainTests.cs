/*
 * Builds train wagons and checks how enemy windows are picked and where wagons sit. Each wagon
 * with windows picks ATT_Engine.m_nEnemyByWagonMax distinct windows, returned in order along the
 * wagon. Wagons without windows give none, and a wagon never gives more windows than it has. The
 * static maximum is shared, so it is restored after being changed.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TrainTests : GameTest
{
	/// <summary>
	/// Adds the PackedSprite first, since the wagon is set up on the same object, then inits it at
	/// the given x with the type as an int.
	/// </summary>
	static ATT_Wagon NewWagon(float fPosX, ATT_Wagon.WAGON_TYPE Type)
	{
		GameObject go = new GameObject("Wagon");
		go.AddComponent<PackedSprite>();
		ATT_Wagon wagon = go.AddComponent<ATT_Wagon>();
		wagon.Init(fPosX, 2, (int)Type);
		return wagon;
	}

	[Fact]
	public void WagonPicksDistinctWindowsLeftToRight()
	{
		ATT_Wagon wagon = NewWagon(300, ATT_Wagon.WAGON_TYPE.WT_PASSENGERS);
		Assert.Equal(10, wagon.GetWindowCount());
		List<int> picked = new List<int>();
		for (int i = 0; i < ATT_Engine.m_nEnemyByWagonMax; i++)
			picked.Add(wagon.GetWindow(i).m_nNumInWagon);
		// The picked window numbers hold no duplicates, and sorting them changes nothing, so
		// GetWindow already returns them left to right.
		Assert.Equal(ATT_Engine.m_nEnemyByWagonMax, new HashSet<int>(picked).Count);
		picked.Sort();
		for (int i = 0; i < picked.Count; i++)
			Assert.Equal(picked[i], wagon.GetWindow(i).m_nNumInWagon);
		Assert.Null(wagon.GetWindow(ATT_Engine.m_nEnemyByWagonMax));
		// Windows are moved down by 135 pixels from their place on the wagon.
		Assert.Contains(wagon.GetWindow(0).m_v2Position.y, new float[] { 15.0f, 45.0f });

		// The sprite's offset is kept from the screen's centre.
		Assert.Equal(300.0f, wagon.GetX());
		wagon.SetPosX(50);
		// SetPosX(50) on a wagon at 300 gives 350, and the y stays 384.
		Assert.Equal(350.0f, wagon.GetX());
		Assert.Equal(384.0f, wagon.GetY());

		ATT_Wagon loco = NewWagon(0, ATT_Wagon.WAGON_TYPE.WT_LOCO);
		Assert.Null(loco.GetWindow(0));
		Assert.True(NewWagon(0, ATT_Wagon.WAGON_TYPE.WT_COAL).IsWagonWithoutWindows());

		// Never more windows picked than the wagon has.
		ATT_Engine.m_nEnemyByWagonMax = 10;
		try
		{
			ATT_Wagon cattle = NewWagon(0, ATT_Wagon.WAGON_TYPE.WT_CATTLE);
			Assert.NotNull(cattle.GetWindow(3));
			Assert.Null(cattle.GetWindow(4));
		}
		finally
		{
			ATT_Engine.m_nEnemyByWagonMax = 3;
		}
	}
}
