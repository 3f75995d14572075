// Stand-in for Unity's UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour, Transform and RectTransform:
// a plain object tree with names, active flags and components; the message calls (Awake, OnEnable, ...) go through Engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal string m_Name = "";
		internal bool m_Destroyed;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName()
		{
			return m_Name;
		}

		internal virtual void SetName(string value)
		{
			m_Name = value;
		}

		// Unity's "fake null": a destroyed object compares equal to null.
		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_Destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a);
			bool bn = IsNull(b);
			if (an || bn)
			{
				return an && bn;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			// Unity's Equals goes through the same null check as ==, so a destroyed object equals
			// null there, while this stub compares references only.
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Engine.Clone(original);
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// There is only one scene: nothing is unloaded.
		}

		internal Object ShallowCopy()
		{
			return (Object)MemberwiseClone();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_InScene;

		public int layer { get; set; }
		public bool isStatic { get; set; }

		public GameObject() : this("New Game Object", true)
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			m_Name = name;
			Transform t = new Transform();
			t.m_GameObject = this;
			m_Components.Add(t);
			m_InScene = inScene;
			if (inScene)
			{
				Engine.RegisterObject(this);
			}
		}

		public Transform transform
		{
			get { return (Transform)m_Components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get { return m_InScene && !m_Destroyed && ActiveChain; }
		}

		// activeSelf of this object and all its parents (scene or not).
		internal bool ActiveChain
		{
			get
			{
				Transform p = transform.m_Parent;
				return m_ActiveSelf && (p == null || p.m_GameObject.ActiveChain);
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
			{
				return;
			}
			m_ActiveSelf = value;
			Engine.RefreshTree(this);
		}

		public static GameObject Find(string name)
		{
			return Engine.FindObject(name);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform))
			{
				return transform;
			}
			if (type == typeof(RectTransform))
			{
				return RectTransform.Ensure(this);
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(req.m_Type) == null)
				{
					AddComponent(req.m_Type);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			Engine.RegisterComponent(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				mb.Refresh();
			}
			return c;
		}

		internal Component GetComponent(Type type)
		{
			for (int i = 0; i < m_Components.Count; i++)
			{
				Component c = m_Components[i];
				if (!c.m_Destroyed && type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			for (int i = 0; i < m_Components.Count; i++)
			{
				Component c = m_Components[i];
				if (!c.m_Destroyed && c is T)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> result = new List<T>();
			Collect(this, includeInactive, result);
			return result.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> result)
		{
			if (!includeInactive && !go.ActiveChain)
			{
				return;
			}
			foreach (Component c in go.m_Components)
			{
				if (!c.m_Destroyed && c is T)
				{
					result.Add((T)(object)c);
				}
			}
			foreach (Transform child in go.transform.m_Children)
			{
				Collect(child.m_GameObject, includeInactive, result);
			}
		}

		// Unity's SendMessage: calls the method with that name (public or private, most-derived) taking one argument
		// on every MonoBehaviour of this object.
		public void SendMessage(string methodName, object value)
		{
			bool found = false;
			foreach (Component c in m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_Destroyed && Engine.Send(mb, methodName, value))
				{
					found = true;
				}
			}
			if (!found)
			{
				Debug.LogError("SendMessage: no behaviour on " + m_Name + " has a method " + methodName);
			}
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
			get { return m_GameObject == null ? null : m_GameObject.transform; }
		}

		internal override string GetName()
		{
			return m_GameObject == null ? m_Name : m_GameObject.m_Name;
		}

		internal override void SetName(string value)
		{
			if (m_GameObject == null)
			{
				m_Name = value;
			}
			else
			{
				m_GameObject.m_Name = value;
			}
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_GameObject.GetComponentsInChildren<T>(false);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
				{
					return;
				}
				m_Enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null)
				{
					mb.Refresh();
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_Live;

		// Runs Awake the first time the object is active, then OnEnable / OnDisable as the active-and-enabled state changes.
		internal void Refresh()
		{
			if (m_Destroyed || m_GameObject == null)
			{
				return;
			}
			bool active = m_GameObject.activeInHierarchy;
			if (active && !m_Awoken)
			{
				m_Awoken = true;
				Engine.Send(this, "Awake");
				if (m_Destroyed)
				{
					return;
				}
				active = m_GameObject.activeInHierarchy;
			}
			bool live = active && m_Enabled;
			if (live && !m_Live)
			{
				m_Live = true;
				Engine.Send(this, "OnEnable");
			}
			else if (!live && m_Live)
			{
				m_Live = false;
				Engine.Send(this, "OnDisable");
			}
			if (!m_GameObject.activeInHierarchy)
			{
				Engine.StopCoroutines(this);
			}
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			IEnumerator routine = Engine.Call(this, methodName) as IEnumerator;
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: " + methodName + " is not a method returning IEnumerator");
				return null;
			}
			return Engine.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutines(this, methodName);
		}
	}

	public class Transform : Component
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();
		internal Vector3 m_LocalPosition;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value); }
		}

		internal Vector3 lossyScale
		{
			get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		internal Vector3 TransformPoint(Vector3 p)
		{
			// The scale used here is the product of the local scales up the chain, applied before
			// the world rotation. This gives the same point as Unity's chain of matrices only
			// while no rotated transform sits under a parent with non-uniform scale.
			return position + rotation * Vector3.Scale(lossyScale, p);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}

		// Space.Self, as Unity's default.
		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == m_Parent)
			{
				return;
			}
			for (Transform p = parent; p != null; p = p.m_Parent)
			{
				if (p == this)
				{
					Debug.LogError("SetParent: a transform cannot be parented to its own child.");
					return;
				}
			}
			bool wasActive = m_GameObject.activeInHierarchy;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if (m_Parent != null)
			{
				m_Parent.m_Children.Remove(this);
			}
			m_Parent = parent;
			if (parent != null)
			{
				parent.m_Children.Add(this);
			}
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
				m_LocalScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
			}
			if (wasActive != m_GameObject.activeInHierarchy)
			{
				Engine.RefreshTree(m_GameObject);
			}
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public Transform GetChild(int index)
		{
			// An index out of range throws the List's ArgumentOutOfRangeException here, where
			// Unity throws its own exception for a child out of bounds.
			return m_Children[index];
		}

		internal virtual void CopyFrom(Transform other)
		{
			m_LocalPosition = other.m_LocalPosition;
			m_LocalRotation = other.m_LocalRotation;
			m_LocalScale = other.m_LocalScale;
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }

		// Anchors are taken as centred, so the anchored position is the local x, y.
		public Vector2 anchoredPosition
		{
			get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
			set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
		}

		internal override void CopyFrom(Transform other)
		{
			base.CopyFrom(other);
			RectTransform r = other as RectTransform;
			if (r != null)
			{
				sizeDelta = r.sizeDelta;
			}
		}

		// As in Unity, adding a RectTransform replaces the object's plain Transform.
		internal static RectTransform Ensure(GameObject go)
		{
			Transform old = go.transform;
			RectTransform rt = old as RectTransform;
			if (rt != null)
			{
				return rt;
			}
			rt = new RectTransform();
			rt.m_GameObject = go;
			rt.CopyFrom(old);
			rt.m_Parent = old.m_Parent;
			if (old.m_Parent != null)
			{
				old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
			}
			rt.m_Children = old.m_Children;
			foreach (Transform child in rt.m_Children)
			{
				child.m_Parent = rt;
			}
			old.m_Destroyed = true;
			go.m_Components[0] = rt;
			return rt;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal string m_Name;
		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal float m_WaitUntil;
		internal int m_WaitFrame;
		internal bool m_Done;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type;

		public RequireComponent(Type requiredComponent)
		{
			m_Type = requiredComponent;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		/// <summary>
		/// The menu name is dropped here, while Unity keeps it as the entry shown in the editor's
		/// Add Component menu.
		/// </summary>
		public AddComponentMenu(string menuName)
		{
		}
	}
}
