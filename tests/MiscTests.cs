/*
 * Covers small pieces that need no scene: map controllers for a human and a computer player, the
 * movie binding in the editor, and the common menu's sound effects, whose volume comes from the
 * saved options.
 */
using UnityEngine;
using Xunit;

public class MiscTests : GameTest
{
	/// <summary>
	/// Subclass that sets the controller to computer mode and exposes the protected last-input
	/// time, which starts at -1 until it is reset.
	/// </summary>
	class ComputerController : MapController
	{
		public ComputerController()
		{
			m_CtrlMode = ControllerMode.Ctrl_IA;
		}

		public float LastInputTime
		{
			get { return m_LastInputTime; }
		}
	}

	[Fact]
	public void ControllersMoviesAndMenuSounds()
	{
		MapController player = new MapController();
		Assert.False(player.IsIA());
		Assert.False(player.IsActionPress());
		Assert.Equal(Vector2.zero, player.GetInputPosition());
		ComputerController computer = new ComputerController();
		Assert.True(computer.IsIA());
		Assert.Equal(-1.0f, computer.LastInputTime);
		Host.Step(1);
		computer.ReSetLastInputTime();
		Assert.Equal(Time.time, computer.LastInputTime);

		// In the editor no native movie call is made.
		MovieBinding.PlayMovie("intro", 0);
		Assert.False(MovieBinding.IsMoviePlaying());
		Assert.False(MovieBinding.DestroyMovie());

		MNU_Common menu = new GameObject("Menu").AddComponent<MNU_Common>();
		Assert.False(menu.IsPlayingSfx());
		menu.m_audioSrc = menu.gameObject.AddComponent<AudioSource>();
		menu.m_audioArray = new AudioClip[] { AudioClip.Create("ok", 4410, 1, 44100, false), AudioClip.Create("back", 4410, 1, 44100, false) };
		Game.saveData.m_OptionsInfo.fSfxVolume = 0.3f;
		// Index 5 lies past the two clips, so nothing is played.
		menu.PlaySfx(5);
		Assert.False(menu.IsPlayingSfx());
		// PlaySfx plays without assigning the source's clip, while PlayOnlySfx assigns the clip it
		// plays.
		menu.PlaySfx(1);
		Assert.True(menu.IsPlayingSfx());
		Assert.Equal(0.3f, menu.m_audioSrc.volume);
		Assert.Null(menu.m_audioSrc.clip);
		menu.PlayOnlySfx(0);
		Assert.Equal("ok", menu.m_audioSrc.clip.name);
	}
}
