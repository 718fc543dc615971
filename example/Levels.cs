using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's levels, each built as its scene would be: a "Main Camera" and the level's scripts,
/// whose public fields get objects with the right components, as the scene's inspector gives them.
/// </summary>
public static class Levels
{
	public const string MAIN_CAMERA = "Main Camera";
	/// <summary>
	/// Entries an array field gets, unless the level names more.
	/// </summary>
	public const int ARRAY_COUNT = 3;
	public const string DEFAULT_FONT = "Edmunds_32";

	/// <summary>
	/// The level's first script, which the player's messages go to.
	/// </summary>
	public static MonoBehaviour Main { get; private set; }

	public static List<string> Names = new List<string>();

	/// <summary>
	/// Each level: the scene's own values, by field name, then its scripts. A button or slider
	/// gets the method it invokes on its script, a PackedSprite its animation names, a plain field
	/// its value.
	/// </summary>
	public static void Register()
	{
		Add("Title", "m_playBtn=OnPlayButton m_successBtn=OnSuccessButton m_optionsBtn=OnOptionsButton m_quitBtn=OnQuitButton"
			+ " m_profile1Btn=OnProfile1Button m_profile2Btn=OnProfile2Button m_profile3Btn=OnProfile3Button"
			+ " m_continueBtn=OnPopupYesButton m_cancelBtn=OnPopupCrossButton m_newBtn=OnPopupNewButton m_titleSprite=FR|EN",
			typeof(MNU_Title));
		Add("Settings", "m_levelNorthPrev=OnLevelNorthPrevButton m_levelNorthNext=OnLevelNorthNextButton"
			+ " m_levelSouthPrev=OnLevelSouthPrevButton m_levelSouthNext=OnLevelSouthNextButton m_AdvancedBtn=OnAdvancedButton"
			+ " m_HelpButton[0]=OnAttacksHelpButton m_HelpButton[1]=OnWeatherHelpButton m_HelpButton[2]=OnReinforcementHelpButton"
			+ " m_HelpButton[3]=OnAutomaticHelpButton m_HelpButton[4]=OnStartDateHelpButton m_titleSprites=FR|EN"
			+ " m_northDifficultySprite=Easy|Normal|Hard m_southDifficultySprite=Easy|Normal|Hard",
			typeof(MNU_Settings), typeof(InfoPopup));
		Add("Options", "m_bgmSlider=OnMusicSlider m_sfxSlider=OnSfxSlider m_titleSprites=FR|EN m_flagSprites=FR|EN|GE|SP|IT|NL",
			typeof(MNU_Options));
		Add("Loading", "", typeof(MNU_Loading));
		Add("Success", "", typeof(MNU_Success));
		Add("End", "", typeof(MNU_End));
		Add("Map", "m_bShowAtStart=false",
			typeof(MapSpec), typeof(InfoPopup), typeof(DatePopup), typeof(ArmyInfoPopup), typeof(ArmyGoldPopup));
	}

	static void Add(string sLevel, string sValues, params Type[] scripts)
	{
		Dictionary<string, string> values = new Dictionary<string, string>();
		foreach (string sPair in sValues.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			values[sPair.Split('=')[0]] = sPair.Split('=')[1];
		Names.Add(sLevel);
		Host.RegisterLevel(sLevel, delegate
		{
			GameObject cam = new GameObject(MAIN_CAMERA);
			Camera camera = cam.AddComponent<Camera>();
			cam.AddComponent<AudioListener>();
			cam.AddComponent<AudioSource>();
			Main = null;
			foreach (Type type in scripts)
			{
				MonoBehaviour script = (MonoBehaviour)new GameObject(type.Name).AddComponent(type);
				Main = Main ?? script;
				Fill(script, script, script.transform, values, camera);
			}
		});
	}

	/// <summary>
	/// Gives each empty public field of the target what the scene would: objects for components,
	/// entries for arrays, the level's values for plain fields.
	/// </summary>
	static void Fill(object target, MonoBehaviour script, Transform parent, Dictionary<string, string> values, Camera camera)
	{
		foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = field.FieldType;
			Array array = field.GetValue(target) as Array;
			string sValue;
			if (type == typeof(Camera))
			{
				field.SetValue(target, camera);
			}
			else if (type.IsArray && (array == null || array.Length == 0) && IsSceneObject(type.GetElementType()))
			{
				Type sounds = script.GetType().GetNestedType("SOUNDS");
				int nCount = (type == typeof(AudioClip[]) && sounds != null) ? Enum.GetValues(sounds).Length : ARRAY_COUNT;
				while (values.ContainsKey(field.Name + "[" + nCount + "]"))
					nCount++;
				array = Array.CreateInstance(type.GetElementType(), nCount);
				for (int i = 0; i < nCount; i++)
					array.SetValue(Make(type.GetElementType(), field.Name + "[" + i + "]", script, parent, values, camera), i);
				field.SetValue(target, array);
			}
			else if (field.GetValue(target) == null && IsSceneObject(type))
			{
				field.SetValue(target, Make(type, field.Name, script, parent, values, camera));
			}
			else if (type.IsPrimitive && values.TryGetValue(field.Name, out sValue))
			{
				field.SetValue(target, Convert.ChangeType(sValue, type, CultureInfo.InvariantCulture));
			}
		}
	}

	static bool IsSceneObject(Type type)
	{
		if (type == typeof(GameObject) || type == typeof(AudioClip))
			return true;
		if (typeof(Component).IsAssignableFrom(type))
			return type != typeof(MonoBehaviour) && type != typeof(Transform);
		return IsGameType(type) && type.IsClass && Attribute.IsDefined(type, typeof(SerializableAttribute));
	}

	static bool IsGameType(Type type)
	{
		return type.Assembly == typeof(MNU_Common).Assembly;
	}

	/// <summary>
	/// A child object named after the field.
	/// </summary>
	static object Make(Type type, string sName, MonoBehaviour script, Transform parent, Dictionary<string, string> values, Camera camera)
	{
		string sValue;
		values.TryGetValue(sName, out sValue);
		if (type == typeof(AudioClip))
			return AudioClip.Create(sName, 4410, 1, 44100, false);
		GameObject go = new GameObject(sName);
		go.transform.parent = parent;
		if (type == typeof(GameObject))
			return go;
		if (!typeof(Component).IsAssignableFrom(type))
		{
			// A serializable class of the game's: its fields are filled as the script's are.
			object entry = Activator.CreateInstance(type);
			Fill(entry, script, go.transform, values, camera);
			return entry;
		}
		Component c = go.AddComponent(type);
		Setup(c, sName, sValue, script);
		if (IsGameType(type))
			Fill(c, (MonoBehaviour)c, go.transform, values, camera);
		return c;
	}

	static void Setup(Component c, string sName, string sValue, MonoBehaviour script)
	{
		if (c is SpriteText)
		{
			SpriteText text = (SpriteText)c;
			text.font = new TextAsset(string.Empty);
			text.font.name = DEFAULT_FONT;
			text.maxWidth = 400.0f;
		}
		else if (c is UIButton)
		{
			UIButton button = (UIButton)c;
			button.width = 120.0f;
			button.height = 40.0f;
			button.scriptWithMethodToInvoke = sValue != null ? script : null;
			button.methodToInvoke = sValue ?? string.Empty;
			if (c is UIActionBtn)
			{
				// An action button carries its label; a prefab's copies translate theirs, and the
				// prefab itself stays out of the scene.
				GameObject label = new GameObject("Label");
				label.transform.parent = c.transform;
				Setup(label.AddComponent<SpriteText>(), "Label", null, script);
				if (sName.EndsWith("Prefab"))
				{
					label.AddComponent<TranslationScript>();
					c.transform.parent = null;
					c.gameObject.SetActiveRecursively(false);
				}
			}
		}
		else if (c is UISlider)
		{
			((UISlider)c).scriptWithMethodToInvoke = script;
			((UISlider)c).methodToInvoke = sValue;
		}
		else if (c is PackedSprite)
		{
			string[] names = sValue != null ? sValue.Split('|') : new string[] { "Anim0", "Anim1", "Anim2", "Anim3", "Anim4", "Anim5" };
			UVAnimation[] anims = new UVAnimation[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				anims[i] = new UVAnimation();
				anims[i].name = names[i];
				anims[i].frameCount = 4;
				anims[i].framerate = 8.0f;
			}
			((PackedSprite)c).animations = anims;
		}
		else if (c is SuperSprite)
		{
			SuperSpriteAnim[] anims = new SuperSpriteAnim[2];
			for (int i = 0; i < anims.Length; i++)
			{
				anims[i] = new SuperSpriteAnim();
				anims[i].name = "Anim" + i;
				anims[i].sprite = (PackedSprite)Make(typeof(PackedSprite), "Sprite" + i, script, c.transform, new Dictionary<string, string>(), null);
			}
			((SuperSprite)c).animations = anims;
		}
		else if (c is UIPanel)
		{
			// Only the main panel shows at the start; the others are brought in.
			c.gameObject.active = sName == "m_mainPanel";
		}
		else if (c is BoxCollider)
		{
			((BoxCollider)c).size = new Vector3(300.0f, 200.0f, 1.0f);
		}
		else if (c is Sprite)
		{
			((Sprite)c).width = 300.0f;
			((Sprite)c).height = 200.0f;
		}
	}
}
