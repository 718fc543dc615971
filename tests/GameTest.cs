using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The tests share the engine stand-in's static state: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with a clean save folder and no game state; levels are the player's own.
/// </summary>
public abstract class GameTest
{
	static GameTest()
	{
		Levels.Register();
	}

	protected GameTest()
	{
		Environment.SetEnvironmentVariable(Application.PERSISTENT_DATA_VARIABLE, Directory.CreateTempSubdirectory().FullName);
		Reload();
		Services.Store.SetBoughtForTest(GameSingleton.PREMIUM_PRODUCT_ID, false);
		Services.Achievements.Reported.Clear();
		Host.Log.Clear();
		Host.bQuit = false;
	}

	protected static GameSingleton Game
	{
		get { return GameSingleton.Instance; }
	}

	/// <summary>
	/// The next use of the game reads it back from the save.
	/// </summary>
	protected static void Reload()
	{
		typeof(GameSingleton).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	protected static void Play(string sLevel, params string[] commands)
	{
		Host.LoadLevel(sLevel);
		Host.Step(Player.FRAMES_AFTER_COMMAND);
		Run(commands);
	}

	protected static void Run(params string[] commands)
	{
		foreach (string sCommand in commands)
			Player.Run(sCommand);
	}

	protected static T Get<T>(string sField)
	{
		return (T)Player.Find(sField);
	}

	/// <summary>
	/// The level's first component of that type, shown or not.
	/// </summary>
	protected static T Script<T>() where T : Component
	{
		foreach (GameObject go in Host.Objects)
		{
			if (go.GetComponent<T>() != null)
				return go.GetComponent<T>();
		}
		return null;
	}

	protected static object Private(object target, string sField)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo field = t.GetField(sField, BindingFlags.NonPublic | BindingFlags.Instance);
			if (field != null)
				return field.GetValue(target);
		}
		return null;
	}

	/// <summary>
	/// The one error allowed is the language manager's: its list is left undecoded.
	/// </summary>
	protected static void AssertNoError()
	{
		Assert.DoesNotContain(Host.Log, sLine => sLine.StartsWith("Error") && !sLine.Contains("Langs.txt"));
	}

	protected static PackedSprite NewPackedSprite(string sName, Transform parent)
	{
		PackedSprite sprite = new GameObject(sName).AddComponent<PackedSprite>();
		sprite.transform.parent = parent;
		sprite.animations = new UVAnimation[] { NewAnim("A"), NewAnim("B") };
		return sprite;
	}

	static UVAnimation NewAnim(string sName)
	{
		UVAnimation anim = new UVAnimation();
		anim.name = sName;
		anim.frameCount = 4;
		anim.framerate = 8.0f;
		return anim;
	}
}
