/*
 * Checks animation keys read from XML as an AnimatedSprite plays them, loops them and reports
 * callbacks step by step, and checks AnimateBkg scrolling either a sprite's lower-left pixel or
 * one clip's start.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

public class AnimTests : GameTest
{
	static AnimKey ReadKey(string sXml)
	{
		XmlReader xr = XmlReader.Create(new StringReader(sXml));
		// Read moves onto the KEY element so that ReadFromXml starts on its attributes.
		xr.Read();
		AnimKey key = new AnimKey();
		key.ReadFromXml(ref xr);
		return key;
	}

	[Fact]
	public void KeysFromXmlPlayLoopAndCallBack()
	{
		AnimKey move = ReadKey("<KEY vStartX='0' vStartY='10' vEndX='100' fDuration='2' fEndScale='2' Flipped='true'/>");
		// The XML gives no vEndY, so the end is expected to take the start's 10.
		Assert.Equal(10.0f, move.vEnd.y);
		Assert.Equal(0, move.nAnimId);
		Assert.Equal(MapAudio.Aud_Count, move.mapAudio);
		AnimKey call = ReadKey("<KEY nAnimId='1' vStartX='100' vStartY='10' fDuration='1' PlayCbk='1' Visible='0' mapAudio='Aud_Btn'/>");
		Assert.Equal(MapAudio.Aud_Btn, call.mapAudio);
		Assert.False(call.bVisible);

		AnimatedSprite anim = new AnimatedSprite();
		anim.m_Ps = NewPackedSprite("Sprite", null);
		anim.AddKeyFrame(move);
		anim.AddKeyFrame(call);
		anim.PlayAnim(false);
		Host.Step(15);
		Assert.Equal(AnimReturn.Anim_Play, anim.UpdateAnim());
		// The numbers fit 30 steps a second: 15 steps are 0.5 s of the 2 s key, so x is 100 × 0.25
		// = 25 and the scale is 1 + (2 − 1) × 0.25 = 1.25, negated by Flipped.
		Assert.Equal(25.0f, anim.m_Ps.transform.localPosition.x, 1);
		Assert.Equal(-1.25f, anim.m_Ps.transform.localScale.x, 2);
		Host.Step(46);
		// After 61 steps, about 2.03 s, the second key has begun, and its PlayCbk, Visible and
		// nAnimId take effect.
		Assert.Equal(AnimReturn.Anim_Callback, anim.UpdateAnim());
		Assert.False(anim.m_Ps.gameObject.active);
		Assert.Equal(1, anim.m_Ps.CurAnimIndex);
		Host.Step(31);
		Assert.Equal(AnimReturn.Anim_End, anim.UpdateAnim());
		Assert.False(anim.m_bIsPlaying);

		anim.PlayAnim(true);
		Host.Step(61);
		Assert.Equal(AnimReturn.Anim_Callback, anim.UpdateAnim());
		Host.Step(31);
		// Played with looping on, passing the 3 s end wraps back to key 0 instead of ending.
		Assert.Equal(AnimReturn.Anim_Play, anim.UpdateAnim());
		Assert.True(anim.m_bIsPlaying);
		Assert.Equal(0, anim.m_nCurrentKey);

		// A key without a duration lands on its end at once.
		AnimatedSprite jump = new AnimatedSprite();
		jump.m_Ps = NewPackedSprite("Jump", null);
		jump.AddKeyFrame(ReadKey("<KEY vEndX='40'/>"));
		jump.PlayAnim(false);
		Assert.Equal(40.0f, jump.m_Ps.transform.localPosition.x);
		Assert.False(jump.m_bIsPlaying);
	}

	[Fact]
	public void BackgroundScrollsItsSpriteOrItsClip()
	{
		Sprite sprite = new GameObject("Bkg").AddComponent<Sprite>();
		sprite.SetLowerLeftPixel(10, 20);
		AnimateBkg bkg = sprite.gameObject.AddComponent<AnimateBkg>();
		bkg.m_sprite = sprite;
		bkg.m_v2OffsetBySecond = new Vector2(30, 0);
		Host.Step(60);
		// 60 steps at 30 a second scroll 60 pixels from 10, and the range lets the summed per-step
		// offsets fall just short.
		Assert.InRange(sprite.lowerLeftPixel.x, 69, 70);
		Assert.Equal(20.0f, sprite.lowerLeftPixel.y);

		UVAnimation_Multi multi = new UVAnimation_Multi();
		multi.clips = new UVAnimation_Auto[] { new UVAnimation_Auto() };
		sprite.animations = new UVAnimation_Multi[] { multi };
		sprite.SetLowerLeftPixel(5, 0);
		bkg.m_nNumClipToAnim = 0;
		bkg.m_v2OffsetBySecond = new Vector2(0, 60);
		bkg.ResetAccumulatedTime();
		Host.Step(30);
		Assert.Equal(5.0f, multi.clips[0].start.x);
		Assert.Equal(60.0f, multi.clips[0].start.y, 2);

		bkg.m_v2OffsetBySecond = Vector2.zero;
		Host.Step(30);
		Assert.Equal(60.0f, multi.clips[0].start.y, 2);
	}
}
