/*
 * Checks that CountryInfos reads regions from map XML, with positions widened by the screen's
 * aspect. It also checks that Country places its sprite and flag, tests touches against the
 * texture's opacity and shows its side.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

public class CountryTests : GameTest
{
	const string MAP_XML = "<MAP><COUNTRY sName='Virginia' sTexName='TestRegion' nId='3' fRailWayTime='1.5' fPlainPercent='0.5'"
		+ " RailStationX='10' RailStationY='20' nghCount='2'><M_VPOSITION x='100' y='50' z='0'/><M_VPIVOT x='1' y='2' z='3'/>"
		+ "<M_VFLAG x='110' y='60' z='-1'/><NEIGHBOURG_ARRAY><NGH nId='4'/><NGH nId='7'/></NEIGHBOURG_ARRAY><EXTRA/></COUNTRY>"
		+ "<COUNTRY sName='Ohio' sTexName='None' nId='4' fRailWayTime='2' nghCount='0'/></MAP>";

	static CountryInfos[] ReadMap()
	{
		XmlReader xr = XmlReader.Create(new StringReader(MAP_XML));
		CountryInfos[] infos = new CountryInfos[2];
		// FindStartElement moves to the next COUNTRY, and the loop stops after two or when none is
		// left.
		for (int i = 0; i < infos.Length && Tools.FindStartElement("COUNTRY", ref xr); i++)
		{
			infos[i] = new CountryInfos();
			infos[i].ReadFromXml(ref xr);
		}
		return infos;
	}

	[Fact]
	public void RegionsReadFromXml()
	{
		CountryInfos[] infos = ReadMap();
		CountryInfos virginia = infos[0];
		Assert.Equal("Virginia", virginia.m_sName);
		Assert.Equal(3, virginia.m_nId);
		Assert.Equal(1.5f, virginia.m_fRailWayTime);
		Assert.Equal(0.5f, virginia.m_fPlainPercent);
		Assert.Equal(0.0f, virginia.m_fRiverPercent);
		Assert.Equal(new Vector2(10, 20), virginia.m_vRailStation);
		Assert.Equal(new int[] { 4, 7 }, virginia.m_nNeighbourgArray);
		Assert.Equal(3.0f, virginia.m_vPivot.z);
		Assert.Equal(ARMY_SIDE.AS_Neutral, virginia.m_ArmySide);
		// Ohio is still read after Virginia's unknown EXTRA element.
		Assert.Equal("Ohio", infos[1].m_sName);

		// Positions are scaled in width by the screen's aspect over 4:3.
		Screen.width = 2048;
		try
		{
			// A width of 2048 is twice the default 1024, so the aspect doubles: x 100 becomes 200
			// while y stays 50.
			Assert.Equal(200.0f, ReadMap()[0].m_vPosition.x);
			Assert.Equal(50.0f, ReadMap()[0].m_vPosition.y);
		}
		finally
		{
			// Screen width is static and shared by every test, so it is put back even when an
			// assertion fails.
			Screen.width = 1024;
		}
	}

	[Fact]
	public void CountrySideFlagAndTouchTest()
	{
		Play("Map");
		Transform camera = GameObject.Find("Main Camera").transform;
		CountryInfos infos = ReadMap()[0];
		Country country = new Country(infos, NewPackedSprite("Flag", null), camera);
		Assert.Equal(8.0f, country.m_Sprite.width);
		Assert.Equal(new Vector3(100, 50, 0).ToString(), country.m_Sprite.transform.localPosition.ToString());
		// The flag sits relative to the region: (110, 60, −1) − (100, 50, 0) = (10, 10, −1).
		Assert.Equal(new Vector3(10, 10, -1).ToString(), country.m_PsFlag.transform.localPosition.ToString());
		// The test texture is opaque but for columns 4 and 5.
		Assert.True(country.IsInTexture(new Vector2(1, 1)));
		Assert.False(country.IsInTexture(new Vector2(4, 1)));
		Assert.True(country.IsInTexture(new Vector2(7, 1)));

		Assert.False(country.m_PsFlag.gameObject.active);
		Assert.Equal(1.0f, country.m_Sprite.color.g);
		// A neutral region hides its flag and is tinted with g 1 and alpha 0.8; a southern one
		// shows flag animation 1 and drops g to 0.
		Assert.Equal(0.8f, country.m_Sprite.color.a);
		infos.m_ArmySide = ARMY_SIDE.AS_South;
		country.UpdateCountrySide();
		Assert.True(country.m_PsFlag.gameObject.active);
		Assert.Equal(1, country.m_PsFlag.CurAnimIndex);
		Assert.Equal(0.0f, country.m_Sprite.color.g);
		country.ShowHide(false);
		Assert.False(country.m_PsFlag.gameObject.active);
		infos.m_ArmySide = ARMY_SIDE.AS_Neutral;
		country.ShowHide(true);
		// ShowHide(true) leaves a neutral region's flag hidden.
		Assert.False(country.m_PsFlag.gameObject.active);

		// Without its texture a region is never touched.
		Country missing = new Country(ReadMap()[1], null, camera);
		Assert.False(missing.IsInTexture(new Vector2(1, 1)));

		// On a screen narrower than 4:3 the sprite is 6 wide: its x 5 is texel 6.
		Screen.width = 768;
		try
		{
			Country narrow = new Country(ReadMap()[0], null, camera);
			Assert.Equal(6.0f, narrow.m_Sprite.width);
			Assert.True(narrow.IsInTexture(new Vector2(5, 1)));
			// x 4 scales to 4 / 0.75 ≈ 5.3, which is texel 5, one of the clear columns.
			Assert.False(narrow.IsInTexture(new Vector2(4, 1)));
		}
		finally
		{
			Screen.width = 1024;
		}
		AssertNoError();
	}
}
