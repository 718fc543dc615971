/*
 * Checks how the language manager behaves when no language list is decoded. Strings and the
 * language name come back empty, but font textures and font texts still load. Text is applied as
 * given with its font's texture, and language-change listeners fire until they are removed. The
 * test then opens the Options screen to check that it copes with zero languages.
 */
using UnityEngine;
using Xunit;

public class LangTests : GameTest
{
	[Fact]
	public void UndecodedLanguageListGivesEmptyTextsButLoadsFontsAndTellsListeners()
	{
		LangManager lang = LangManager.GetInstance();
		Assert.Equal(0, LangManager.GetLanguageCount());
		Assert.Equal(string.Empty, lang.GetString("str_profiles_inprogress"));
		Assert.Equal(string.Empty, lang.GetCurrentLanguageName());
		Assert.NotNull(lang.GetFontTexture("Edmunds_32"));
		Assert.NotNull(lang.GetFontText("InGamePopup"));

		SpriteText text = new GameObject("Text").AddComponent<SpriteText>();
		text.font = new TextAsset(string.Empty);
		text.font.name = "Eurosti_32";
		// SetText keeps the text as passed, here "1861", and picks the texture by the font asset's
		// name, so the name set above decides which texture the renderer gets.
		lang.SetText(text, "1861");
		Assert.Equal("1861", text.Text);
		Assert.Same(lang.GetFontTexture("Eurosti_32"), text.GetComponent<Renderer>().material.mainTexture);

		int nCalls = 0;
		LanguageChangedDelegate listener = delegate { nCalls++; };
		lang.AddLanguageChangedDelegate(listener);
		// Even with zero languages, the change picks id 0, saves it under the "Language" key in
		// PlayerPrefs and calls every listener once.
		lang.ChangeCurrentLanguage(true);
		Assert.Equal(1, nCalls);
		Assert.Equal(0, lang.GetCurrentLanguageId());
		Assert.Equal(0, PlayerPrefs.GetInt("Language", -1));
		lang.RemoveLanguageChangedDelegate(listener);
		lang.ChangeCurrentLanguage(false);
		Assert.Equal(1, nCalls);

		// With no language to choose, the Options screen hides its selector.
		Play("Options");
		Assert.False(Get<GameObject>("m_langGroup").active);
		AssertNoError();
	}
}
