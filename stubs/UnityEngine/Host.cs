// Stand-in for the Unity engine: the host API by which example/ and tests/ play the engine's part.
// Levels are registered as builders; frames are stepped at a fixed time step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FRAME_TIME = 1.0f / 30.0f;

		/// <summary>
		/// Every line Debug wrote.
		/// </summary>
		public static List<string> Log = new List<string>();

		/// <summary>
		/// Set by Application.Quit.
		/// </summary>
		public static bool bQuit;

		public static string CurrentLevel { get; private set; }

		internal static string m_sPendingLevel;
		static Dictionary<string, Action> s_Levels = new Dictionary<string, Action>();
		static List<Coroutine> s_Coroutines = new List<Coroutine>();

		public static void RegisterLevel(string sName, Action builder)
		{
			s_Levels[sName] = builder;
		}

		/// <summary>
		/// Loads the level and runs its first frame.
		/// </summary>
		public static void LoadLevel(string sName)
		{
			Application.LoadLevel(sName);
			Step(1);
		}

		/// <summary>
		/// All objects that are not destroyed, active or not.
		/// </summary>
		public static GameObject[] Objects
		{
			get { return GameObject.s_Objects.ToArray(); }
		}

		/// <summary>
		/// Each frame: a pending level load, Start for each active script not yet started, Update for
		/// each active script, then the coroutines.
		/// </summary>
		public static void Step(int nFrames)
		{
			for (int nFrame = 0; nFrame < nFrames; nFrame++)
			{
				// A coroutine started during this frame goes on at the next.
				Coroutine[] running = s_Coroutines.ToArray();
				if (m_sPendingLevel != null)
					BuildLevel();
				Time.deltaTime = FRAME_TIME;
				Time.time += FRAME_TIME;
				foreach (MonoBehaviour script in Scripts())
				{
					if (script != null && script.gameObject.active && !script.m_bStarted)
					{
						script.m_bStarted = true;
						Call(script, "Start");
					}
				}
				foreach (MonoBehaviour script in Scripts())
				{
					if (script != null && script.gameObject.active && script.m_bStarted)
						Call(script, "Update");
				}
				foreach (Coroutine co in running)
				{
					if (co.m_Owner == null || !Advance(co))
						s_Coroutines.Remove(co);
				}
			}
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject go in GameObject.s_Objects)
			{
				foreach (Component c in go.m_Components)
				{
					if (c is MonoBehaviour)
						scripts.Add((MonoBehaviour)c);
				}
			}
			return scripts;
		}

		static void BuildLevel()
		{
			string sName = m_sPendingLevel;
			Action builder;
			m_sPendingLevel = null;
			if (!s_Levels.TryGetValue(sName, out builder))
			{
				Debug.LogError("Level '" + sName + "' couldn't be loaded because it is not registered");
				return;
			}
			foreach (GameObject go in GameObject.s_Objects.ToArray())
			{
				if (go.transform.parent == null && !go.m_bKeep)
					go.DestroyTree();
			}
			CurrentLevel = sName;
			builder();
		}

		/// <summary>
		/// Calls a method without arguments, of any access, declared on the script's class or a base.
		/// Returns false when there is none; an exception is logged as an error.
		/// </summary>
		internal static bool Call(Component script, string sMethod)
		{
			for (Type t = script.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo method = t.GetMethod(sMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null)
				{
					try
					{
						method.Invoke(script, null);
					}
					catch (TargetInvocationException e)
					{
						Debug.LogError(e.InnerException);
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Runs to the first yield now and goes on each frame.
		/// </summary>
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_Routine = routine;
			if (Advance(co))
				s_Coroutines.Add(co);
			return co;
		}

		static bool Advance(Coroutine co)
		{
			try
			{
				return co.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				return false;
			}
		}
	}
}
