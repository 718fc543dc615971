// Stand-in for the Unity engine (3.x API): the object model. Objects, components, game objects and
// transforms, written from the game's calls; the host (Host.cs) runs their lifecycle frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool m_bDestroyed;

		static readonly MethodInfo s_ShallowCopy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool bANull = (object)a == null || a.m_bDestroyed;
			bool bBNull = (object)b == null || b.m_bDestroyed;
			if (bANull || bBNull)
				return bANull && bBNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Destruction happens at once here: the object is removed and OnDestroy runs inside this
		/// call, while Unity delays it until after the current Update loop. An Object that is
		/// neither a GameObject nor a Component is ignored.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject)
				((GameObject)obj).DestroyTree();
			else if (obj is Component && obj != null)
				((Component)obj).gameObject.DestroyComponent((Component)obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.m_bKeep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in GameObject.s_Objects)
			{
				if (go.active)
				{
					foreach (Component c in go.m_Components)
					{
						if (type.IsInstanceOfType(c))
							return c;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Copies the whole tree of the original's game object, with its components; fields that point
		/// inside the copied tree point at the copies. Returns the copy of what was given.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			// The shallow clone carries every field into the copy, private and non-serialized ones
			// included, whereas Unity copies only serialized fields and leaves the others at their
			// defaults.
			Component comp = original as Component;
			GameObject src = comp != null ? comp.gameObject : (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> clones = new List<Component>();
			GameObject copy = CopyTree(src, map, clones);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = src.transform.position;
			foreach (Component c in clones)
				CopyFields(c, map);
			foreach (Component c in clones)
			{
				if (c is MonoBehaviour)
					Host.Call(c, "Awake");
			}
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<Component> clones)
		{
			GameObject go = new GameObject(src.name);
			go.active = src.active;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.rotation = src.transform.rotation;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform)
					continue;
				Component copy = (Component)s_ShallowCopy.Invoke(c, null);
				copy.m_GameObject = go;
				if (copy is MonoBehaviour)
					((MonoBehaviour)copy).m_bStarted = false;
				go.m_Components.Add(copy);
				map[c] = copy;
				clones.Add(copy);
			}
			foreach (Transform child in src.transform.m_Children)
			{
				GameObject childCopy = CopyTree(child.gameObject, map, clones);
				childCopy.transform.m_Parent = go.transform;
				go.transform.m_Children.Add(childCopy.transform);
			}
			return go;
		}

		static void CopyFields(object obj, Dictionary<object, object> map)
		{
			for (Type t = obj.GetType(); t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.FieldType.IsPrimitive && !f.FieldType.IsEnum)
						f.SetValue(obj, CopyValue(f.GetValue(obj), map));
				}
			}
		}

		// References into the copied tree are redirected, arrays and serializable classes are copied.
		static object CopyValue(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value == null || value is Object || value is string || value is Delegate)
				return value != null && map.TryGetValue(value, out mapped) ? mapped : value;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value.GetType().IsClass && Attribute.IsDefined(value.GetType(), typeof(SerializableAttribute)))
			{
				object copy = s_ShallowCopy.Invoke(value, null);
				CopyFields(copy, map);
				return copy;
			}
			return value;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject.transform; }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return m_GameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return m_GameObject.GetComponentInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_bStarted;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Host.StartCoroutine(this, routine);
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> s_Objects = new List<GameObject>();
		internal List<Component> m_Components = new List<Component>();
		internal bool m_bKeep;
		Transform m_Transform;

		/// <summary>
		/// This object's own flag, as in the 3.x engine: a child keeps its own when its parent changes.
		/// </summary>
		public bool active = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string sName)
		{
			name = sName;
			m_Transform = AddComponent<Transform>();
			s_Objects.Add(this);
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Awake runs as the component is added.
		/// </summary>
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (c is MonoBehaviour)
				Host.Call(c, "Awake");
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in m_Components)
			{
				if (c is T)
					return (T)c;
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in m_Components)
			{
				if (c is T)
					found.Add((T)c);
			}
			return found.ToArray();
		}

		/// <summary>
		/// Inactive objects are searched here too, while Unity returns a component only from an
		/// active game object.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < m_Transform.m_Children.Count; i++)
				found = m_Transform.m_Children[i].gameObject.GetComponentInChildren<T>();
			return found;
		}

		public void SetActiveRecursively(bool bActive)
		{
			active = bActive;
			foreach (Transform child in m_Transform.m_Children)
				child.gameObject.SetActiveRecursively(bActive);
		}

		/// <summary>
		/// Only whole names match: unlike Unity, a name holding '/' is not followed as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string sName)
		{
			foreach (GameObject go in s_Objects)
			{
				if (go.active && go.name == sName)
					return go;
			}
			return null;
		}

		/// <summary>
		/// Calls the named method, of any access and without arguments, on every MonoBehaviour here.
		/// </summary>
		public void SendMessage(string sMethod)
		{
			bool bReceived = false;
			foreach (Component c in m_Components.ToArray())
			{
				if (c is MonoBehaviour && Host.Call(c, sMethod))
					bReceived = true;
			}
			if (!bReceived)
				Debug.LogError("SendMessage " + sMethod + " has no receiver!");
		}

		internal void DestroyComponent(Component c)
		{
			if (c.m_bDestroyed)
				return;
			c.m_bDestroyed = true;
			m_Components.Remove(c);
			if (c is MonoBehaviour)
				Host.Call(c, "OnDestroy");
		}

		internal void DestroyTree()
		{
			if (m_bDestroyed)
				return;
			m_bDestroyed = true;
			s_Objects.Remove(this);
			foreach (Component c in m_Components.ToArray())
				DestroyComponent(c);
			foreach (Transform child in m_Transform.m_Children.ToArray())
				child.gameObject.DestroyTree();
			if (m_Transform.m_Parent != null)
				m_Transform.m_Parent.m_Children.Remove(m_Transform);
		}
	}

	public class Transform : Component
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation;

		/// <summary>
		/// World position is only the sum of the parents' local positions; unlike Unity, parent
		/// rotation and scale play no part, and rotation is a plain field not combined with the
		/// parent's.
		/// </summary>
		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
		}

		/// <summary>
		/// Reparenting keeps the world position.
		/// </summary>
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 vWorld = position;
				if (m_Parent != null)
					m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (value != null)
					value.m_Children.Add(this);
				position = vWorld;
			}
		}
	}
}
