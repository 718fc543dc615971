/*
 * Plays the Title scene with the profile slots, play menu, success screen, options, quit and store
 * button. A chosen slot sets the selected profile, disables its own button and lays out the saved
 * game's date, players and mode. Play offers New or Continue; New asks for confirmation when a
 * save exists and clears it. Continue goes to the map and resets the start date.
 */
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
	[Fact]
	public void ChosenSlotShowsItsGame()
	{
		// Slot 1 holds a saved local game with North run by the computer, while slot 0 has no
		// save, so the title first shows "..." and no Continue.
		MapInfo slot = Game.GetMapInfo(1);
		slot.bIsSavedGame = true;
		slot.NorthCtrl = ControllerMode.Ctrl_IA;
		slot.SetMultiMode(MultiMode.Local);
		Play("Title");
		// The computer label's position is moved before the slot is chosen, so the layout can be
		// checked against its height.
		Get<SpriteText>("m_cpuLabel").transform.localPosition = new Vector3(0, -50, 0);
		Assert.False(Get<UIButton>("m_continueBtn").gameObject.active);
		Assert.Equal("...", Get<SpriteText>("m_dateLabel").Text);

		Run("tap:m_profile2Btn");
		Assert.Equal(1, Game.saveData.m_OptionsInfo.nSelectedProfile);
		Assert.False(Get<UIButton>("m_profile2Btn").controlIsEnabled);
		Assert.True(Get<UIButton>("m_profile1Btn").controlIsEnabled);
		Assert.True(Get<UIButton>("m_continueBtn").gameObject.active);
		Assert.True(Get<PackedSprite>("m_player1Sprite").gameObject.active);
		SpriteText date = Get<SpriteText>("m_dateLabel");
		Assert.Equal(SpriteText.Anchor_Pos.Middle_Left, date.Anchor);
		// After choosing the slot, the date label is anchored middle-left at x -40.
		Assert.Equal(-40.0f, date.transform.localPosition.x);
		// The computer plays North, so North's row goes to the computer's height.
		Assert.Equal(-50.0f, Get<SpriteText>("m_difficultyPlayer1Label").transform.localPosition.y);
		Assert.Equal(0.0f, Get<SpriteText>("m_difficultyPlayer2Label").transform.localPosition.y);
		Assert.True(Get<PackedSprite>("m_MultiSpritesArray[1]").gameObject.active);
		Assert.False(Get<PackedSprite>("m_MultiSpritesArray[0]").gameObject.active);
		AssertNoError();
	}

	[Fact]
	public void PlayNewWithConfirmAndContinue()
	{
		Play("Title", "OnPlayButton");
		Assert.True(Get<UIPanel>("m_popupPanel").gameObject.active);
		Run("tap:m_newBtn");
		Assert.Equal("Settings", Host.CurrentLevel);

		// With a save present, New goes through a confirm panel; cancelling it returns to the play
		// popup.
		Game.GetMapInfo().bIsSavedGame = true;
		Play("Title", "OnPlayButton", "tap:m_newBtn");
		Assert.True(Get<UIPanel>("m_confirmPanel").gameObject.active);
		Assert.False(Get<UIPanel>("m_popupPanel").gameObject.active);
		Run("OnConfirmCancelButton");
		Assert.False(Get<UIPanel>("m_confirmPanel").gameObject.active);
		Assert.True(Get<UIPanel>("m_popupPanel").gameObject.active);
		// Confirming starts a new game, so the slot no longer counts as saved when Settings opens.
		Run("tap:m_newBtn", "OnConfirmValidateButton");
		Assert.Equal("Settings", Host.CurrentLevel);
		Assert.False(Game.IsSavedGame());

		Game.GetMapInfo().bIsSavedGame = true;
		// Continue resets the start date of 2 to 0 and keeps the saved game.
		Game.gameContext.m_nStartDate = 2;
		Play("Title", "OnPlayButton", "tap:m_continueBtn");
		Assert.Equal("Map", Host.CurrentLevel);
		Assert.Equal(0, Game.gameContext.m_nStartDate);
		Assert.True(Game.IsSavedGame());
		AssertNoError();
	}

	[Fact]
	public void SuccessAndBack()
	{
		Play("Title", "OnSuccessButton");
		Assert.Equal("Success", Host.CurrentLevel);
		Run("OnBackButton");
		Assert.Equal("Title", Host.CurrentLevel);
		AssertNoError();
	}

	[Fact]
	public void OptionsFromTitleComeBackToItAndQuitEnds()
	{
		Play("Title", "OnOptionsButton");
		Assert.Equal("Options", Host.CurrentLevel);
		Run("OnBackButton");
		Assert.Equal("Title", Host.CurrentLevel);
		Assert.False(Host.bQuit);
		Run("OnQuitButton");
		Assert.True(Host.bQuit);
		AssertNoError();
	}

	[Fact]
	public void FreemiumButtonAsksTheStoreAndHidesOncePremiumIsBought()
	{
		Play("Title", "tap:m_FreemiumBtn");
		Assert.Contains("Store: premium not paid", Host.Log);
		Assert.True(Get<UIButton>("m_FreemiumBtn").gameObject.active);
		// Marking the premium product as bought hides the button within one frame, without another
		// tap.
		Services.Store.SetBoughtForTest(GameSingleton.PREMIUM_PRODUCT_ID, true);
		Host.Step(1);
		Assert.False(Get<UIButton>("m_FreemiumBtn").gameObject.active);
	}
}
