/*
 * Exercises four map popups directly through their public methods after loading the Map scene.
 * InfoPopup is sized from its text and laid out for one or two buttons, and its OK and cancel
 * callbacks are counted. ArmyInfoPopup counts regiments and blends towards end counts.
 * ArmyGoldPopup shows gold and bonus icons and slides open and shut by state. DatePopup shows the
 * year, plays its date animation and shows whose turn it is.
 */
using UnityEngine;
using Xunit;

public class MapPopupTests : GameTest
{
	[Fact]
	public void InfoPopupOkAndYesNoLayoutsAndCallbacks()
	{
		Play("Map");
		InfoPopup popup = Script<InfoPopup>();
		Assert.False(popup.gameObject.active);
		int nOk = 0;
		int nCancel = 0;
		// Counters record which delegate each button calls, so a tap on the hidden cancel button
		// can be shown to call nothing.
		popup.OnInfoPopDlg = delegate { nOk++; };
		popup.OnCancelInfoPopDlg = delegate { nCancel++; };

		// Three lines of size 20 and two button heights of 40; 5 characters of width 10, times 1.5.
		// The frame keeps the width the scene gave it.
		popup.SetText("one\ntwo\nthree");
		// Height is 3 × 20 + 2 × 40 = 140 and the collider width is 5 × 10 × 1.5 = 75, "three"
		// being the longest line. The background keeps the 300 it already had.
		popup.ShowHide(true);
		Assert.Equal("Main Camera", popup.transform.parent.gameObject.name);
		Assert.Equal(140.0f, popup.m_BoxCollider.size.y);
		Assert.Equal(75.0f, popup.m_BoxCollider.size.x);
		Assert.Equal(-30.0f, popup.m_PopupButton.transform.localPosition.y);
		Assert.Equal(140.0f, popup.m_PanelSkin.m_Background.height);
		Assert.Equal(300.0f, popup.m_PanelSkin.m_Background.width);
		Assert.False(popup.m_CancelButton.gameObject.active);
		Run("tap:m_PopupButton", "tap:m_CancelButton");
		Assert.Equal(1, nOk);
		Assert.Equal(0, nCancel);
		Assert.Equal("m_audioArray[" + (int)MapAudio.Aud_Btn + "]", Get<AudioSource>("m_audioSrc").playedClip.name);

		// Both buttons fit: at least 2.4 button widths, each three fifths of a width off centre.
		popup.OpenYesNoPopup("yes or no");
		popup.ShowHide(true);
		Assert.Equal(PopupType.Pop_YesNo, popup.m_PopType);
		Assert.True(popup.m_CancelButton.gameObject.active);
		// The asserted values fit a button width of 120: 2.4 × 120 = 288 for the frame, and 0.6 ×
		// 120 = 72 for each button's offset to the left and to the right.
		Assert.Equal(288.0f, popup.m_BoxCollider.size.x, 3);
		Assert.Equal(288.0f, popup.m_PanelSkin.m_Background.width, 3);
		Assert.Equal(-72.0f, popup.m_PopupButton.transform.localPosition.x, 3);
		Assert.Equal(72.0f, popup.m_CancelButton.transform.localPosition.x, 3);
		Run("tap:m_CancelButton");
		Assert.Equal(1, nCancel);
		AssertNoError();
	}

	[Fact]
	public void ArmyInfoPopupCountsSidesAndBattleResult()
	{
		Play("Map");
		ArmyInfoPopup popup = Script<ArmyInfoPopup>();
		ArmyInfo army = new ArmyInfo();
		army.nInf = 10;
		army.nCav = 4;
		army.nArt = 2;
		army.nSide = ARMY_SIDE.ARM_ATK;
		// The attack side picks frame 2 for the artillery row's flag; the North side, set later,
		// gives frame 3 on the infantry row.
		popup.SetInfo(army, null);
		Assert.Equal("10", popup.m_RegInfoArray[0].St.Text);
		Assert.Equal("4", popup.m_RegInfoArray[1].St.Text);
		Assert.Equal("2", popup.m_RegInfoArray[2].St.Text);
		Assert.Equal(2, popup.m_RegInfoArray[2].Ps.CurAnimIndex);

		ArmyInfo after = new ArmyInfo();
		after.nInf = 4;
		after.nArt = 1;
		popup.SetEndInfo(after);
		// At 0.4 of the way from start to end counts, the shown value is truncated: infantry 10 -
		// 0.4 × 6 = 7.6 shows "7", cavalry 4 - 0.4 × 4 = 2.4 shows "2", artillery 2 - 0.4 × 1 =
		// 1.6 shows "1".
		popup.UpdateInfos(0.4f);
		Assert.Equal("7", popup.m_RegInfoArray[0].St.Text);
		Assert.Equal("2", popup.m_RegInfoArray[1].St.Text);
		Assert.Equal("1", popup.m_RegInfoArray[2].St.Text);

		// The result animation moves from frame 3 after four steps to frame 2 after three more,
		// and hiding the popup also hides it.
		popup.SetBattleResultAnim(2);
		Assert.True(popup.m_BattleResult.gameObject.active);
		Host.Step(4);
		popup.UpdateInfos(1.0f);
		Assert.Equal(3, popup.m_BattleResult.CurAnimIndex);
		Host.Step(3);
		popup.UpdateInfos(1.0f);
		Assert.Equal(2, popup.m_BattleResult.CurAnimIndex);
		popup.ShowHide(false);
		Assert.False(popup.m_BattleResult.gameObject.active);

		army.nSide = ARMY_SIDE.AS_North;
		popup.SetInfo(army, null);
		Assert.Equal(3, popup.m_RegInfoArray[0].Ps.CurAnimIndex);
		AssertNoError();
	}

	[Fact]
	public void ArmyGoldPopupGoldBonusesAndSlide()
	{
		Play("Map");
		ArmyGoldPopup popup = Script<ArmyGoldPopup>();
		// The first argument selects the flag frame and the second becomes the gold label with an
		// "x" after it.
		popup.SetInfos(1, 50);
		Assert.Equal("50x", popup.m_ArmyInfoArray[1].GoldLabel.Text);
		Assert.Equal(1, popup.m_ArmyInfoArray[1].PsFlag.CurAnimIndex);
		popup.SetInfos(5, 1);

		PackedSprite[] bonus = popup.m_ArmyInfoArray[0].PsBonusArray;
		Assert.All(bonus, item => Assert.False(item.gameObject.active));
		// Adding Umbrella a second time does not take a new slot, so two distinct bonuses fill
		// slots 0 and 1 and slot 2 stays hidden. Using Umbrella then moves the remaining bonus
		// down to slot 0.
		popup.AddBonus(0, ShopItemList.SI_Umbrella);
		popup.AddBonus(0, (ShopItemList)1);
		popup.AddBonus(0, ShopItemList.SI_Umbrella);
		Assert.Equal(new int[] { 0, 1 }, new int[] { bonus[0].CurAnimIndex, bonus[1].CurAnimIndex });
		Assert.False(bonus[2].gameObject.active);
		popup.UseBonus(0, ShopItemList.SI_Umbrella);
		Assert.Equal(1, bonus[0].CurAnimIndex);
		Assert.False(bonus[1].gameObject.active);

		// The close position is off the screen by the collider's height.
		GameObject go = new GameObject("GoldPopup");
		go.transform.position = new Vector3(0, 100, 0);
		GameObject frame = new GameObject("Frame");
		frame.transform.parent = go.transform;
		frame.AddComponent<BoxCollider>().size = new Vector3(10, 200, 1);
		ArmyGoldPopup sliding = go.AddComponent<ArmyGoldPopup>();
		Host.Step(1);
		// A close request leaves the position at 100 until frames run; four steps later it is
		// partway to the closed position, and fifteen steps reach the full 584.
		sliding.SetState(POPUP_ANIM_STATE.POPST_CLOSE);
		Assert.Equal(100.0f, go.transform.position.y);
		Host.Step(4);
		float fY = go.transform.position.y;
		Assert.InRange(fY, 101.0f, 583.0f);
		// Reopened in mid-slide, it turns back from where it stands.
		sliding.SetState(POPUP_ANIM_STATE.POPST_OPEN);
		Assert.Equal(fY, go.transform.position.y);
		Host.Step(1);
		Assert.InRange(go.transform.position.y, 100.0f, fY - 1.0f);
		Host.Step(10);
		Assert.Equal(100.0f, go.transform.position.y);
		sliding.SetState(POPUP_ANIM_STATE.POPST_CLOSE);
		Host.Step(15);
		Assert.Equal(584.0f, go.transform.position.y);
		AssertNoError();
	}

	[Fact]
	public void DatePopupDateAnimationAndTurn()
	{
		Play("Map");
		DatePopup popup = Script<DatePopup>();
		Assert.False(popup.m_DateAnim.gameObject.active);
		// Date index 14 shows the year 1862; index 0 is 1861, as the Settings tests show.
		popup.SetDate(14);
		Assert.Equal("1862", popup.m_StYear.Text);

		popup.SetDateAnim();
		Assert.False(popup.m_StMonth.gameObject.active);
		Assert.True(popup.m_DateAnim.gameObject.active);
		Host.Step(20);
		Assert.True(popup.m_StMonth.gameObject.active);
		Assert.False(popup.m_DateAnim.gameObject.active);

		popup.SetTurn(ARMY_SIDE.AS_North);
		Assert.Equal(3, popup.m_PsFlagTurn.GetCurAnim().GetCurPosition());
		popup.SetTurn(ARMY_SIDE.AS_South);
		Assert.Equal(0, popup.m_PsFlagTurn.GetCurAnim().GetCurPosition());
		AssertNoError();
	}
}
