using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The player: it does the engine's part. It starts at the level named first on the command line
/// (Title when none), runs the other arguments as commands, then prints the level's state.
///   OnPlayButton        sends that message to the level's script (its buttons' handlers)
///   tap:m_playBtn       taps the button, toggle or hidden gag a field holds ("tap:m_BtnArray[1]")
///   slide:m_bgmSlider=0.5  moves a slider
///   step:30             steps frames
/// </summary>
public static class Player
{
	/// <summary>
	/// Frames stepped after each command: enough to go through the Loading level.
	/// </summary>
	public const int FRAMES_AFTER_COMMAND = 3;

	public static void Main(string[] args)
	{
		Levels.Register();
		int nFirst = args.Length > 0 && Levels.Names.Contains(args[0]) ? 1 : 0;
		Host.LoadLevel(nFirst == 1 ? args[0] : "Title");
		Host.Step(FRAMES_AFTER_COMMAND);
		for (int i = nFirst; i < args.Length && !Host.bQuit; i++)
			Run(args[i]);
		PrintState();
	}

	public static void Run(string sCommand)
	{
		Console.WriteLine("> " + sCommand);
		string[] parts = sCommand.Split(':', 2);
		// As in the engine, an exception from the game's input handling is logged and play goes on.
		try
		{
			switch (parts[0])
			{
			case "step":
				Host.Step(int.Parse(parts[1]));
				return;
			case "tap":
				Tap(parts[1]);
				break;
			case "slide":
				UISlider slider = Find(parts[1].Split('=')[0]) as UISlider;
				if (slider != null)
					slider.Value = float.Parse(parts[1].Split('=')[1], CultureInfo.InvariantCulture);
				else
					Console.WriteLine("No slider " + parts[1]);
				break;
			default:
				Levels.Main.gameObject.SendMessage(sCommand);
				break;
			}
		}
		catch (Exception e)
		{
			Debug.LogError(e);
		}
		Host.Step(FRAMES_AFTER_COMMAND);
	}

	/// <summary>
	/// A button is tapped; a toggle or hidden gag gets its button's press message.
	/// </summary>
	static void Tap(string sField)
	{
		Component target = Find(sField) as Component;
		if (target is UIButton)
		{
			if (!((UIButton)target).Tap())
				Console.WriteLine(sField + " is hidden or disabled");
		}
		else if (target != null && target.gameObject.active)
			target.gameObject.SendMessage("OnPress");
		else
			Console.WriteLine("No " + sField + " shown");
	}

	/// <summary>
	/// What the field of that name holds ("name[i]" for an entry), on the first script of the level
	/// that has one.
	/// </summary>
	public static object Find(string sField)
	{
		string[] parts = sField.TrimEnd(']').Split('[');
		foreach (GameObject go in Host.Objects)
		{
			foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
			{
				System.Reflection.FieldInfo field = script.GetType().GetField(parts[0], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
				object value = field != null ? field.GetValue(script) : null;
				if (value != null && parts.Length > 1)
					value = ((Array)value).GetValue(int.Parse(parts[1]));
				if (value != null)
					return value;
			}
		}
		return null;
	}

	/// <summary>
	/// The current level, then each shown object with its texts, animations, toggles, sliders and
	/// sounds.
	/// </summary>
	public static void PrintState()
	{
		Console.WriteLine("== Level " + Host.CurrentLevel + (Host.bQuit ? " (quit)" : string.Empty));
		foreach (GameObject go in Host.Objects)
		{
			if (!go.active)
				continue;
			string sLine = go.name;
			for (Transform parent = go.transform.parent; parent != null; parent = parent.parent)
				sLine = parent.gameObject.name + "/" + sLine;
			foreach (Component c in go.GetComponents<Component>())
			{
				if (c is SpriteText)
					sLine += " text=\"" + ((SpriteText)c).Text + "\"";
				else if (c is PackedSprite && ((PackedSprite)c).GetCurAnim() != null)
					sLine += " anim=" + ((PackedSprite)c).GetCurAnim().name + (((PackedSprite)c).IsAnimating() ? " (playing)" : string.Empty);
				else if (c is ToggleButtons)
					sLine += ((ToggleButtons)c).GetState() == ToggleButtons.STATE_ON ? " ON" : " OFF";
				else if (c is UISlider)
					sLine += " value=" + ((UISlider)c).Value.ToString("0.00", CultureInfo.InvariantCulture);
				else if (c is UIButton && !((UIButton)c).controlIsEnabled)
					sLine += " disabled";
				else if (c is TranslationScript)
					sLine += " textId=" + ((TranslationScript)c).m_sTextID;
				else if (c is AudioSource && ((AudioSource)c).playedClip != null)
					sLine += " plays=" + ((AudioSource)c).playedClip.name + (((AudioSource)c).isPlaying ? string.Empty : " (ended)")
						+ " volume=" + ((AudioSource)c).volume.ToString("0.00", CultureInfo.InvariantCulture);
			}
			Console.WriteLine(sLine);
		}
	}
}
