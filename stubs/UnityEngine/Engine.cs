// Stand-in for the Unity player loop (not a Unity API): the scene list, the frame step (Start, trigger checks, Update,
// coroutines), message calls by reflection, Instantiate and DestroyImmediate. Engine.Step / Engine.Reset are the entry
// points the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Collider2D> s_Colliders = new List<Collider2D>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<Action> s_NextFrame = new List<Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
		static HashSet<long> s_Touching = new HashSet<long>();
		static int s_NextColliderId;
		static double s_Time;
		static string s_ResourcesPath;
		internal static int s_ErrorCount;

		// The folder Resources.Load reads: set here, else GAME_RESOURCES_DIR, else "Resources" next to the program.
		public static string ResourcesPath
		{
			get
			{
				if (s_ResourcesPath != null)
				{
					return s_ResourcesPath;
				}
				string dir = Environment.GetEnvironmentVariable("GAME_RESOURCES_DIR");
				return string.IsNullOrEmpty(dir) ? Path.Combine(AppContext.BaseDirectory, "Resources") : dir;
			}
			set { s_ResourcesPath = value; }
		}

		// Recorded outside effects (Unity has no such members).
		public static string LoadedScene { get; internal set; }
		public static string OpenedUrl { get; internal set; }

		// Number of Debug.LogError / LogException calls (including exceptions caught in messages and coroutines) since Reset.
		public static int ErrorCount
		{
			get { return s_ErrorCount; }
		}

		// One frame: advances Time, runs pending Starts, trigger checks, Updates (of behaviours that existed at the frame's
		// start), the SDK stand-ins' answers given on an earlier frame, then coroutines.
		public static void Step(float deltaTime = 1f / 30f)
		{
			Time.s_FrameCount++;
			Time.s_DeltaTime = deltaTime;
			s_Time += deltaTime;
			Time.s_Time = (float)s_Time;
			MonoBehaviour[] list = s_Behaviours.ToArray();
			foreach (MonoBehaviour b in list)
			{
				if (!b.m_Destroyed && b.m_Live && !b.m_Started)
				{
					b.m_Started = true;
					Send(b, "Start");
				}
			}
			CheckTriggers();
			foreach (MonoBehaviour b in list)
			{
				if (!b.m_Destroyed && b.m_Live && b.m_Started)
				{
					Send(b, "Update");
				}
			}
			Action[] answers = s_NextFrame.ToArray();
			s_NextFrame.Clear();
			foreach (Action answer in answers)
			{
				try
				{
					answer();
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
				}
			}
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done)
				{
					continue;
				}
				if (co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.activeInHierarchy)
				{
					co.m_Done = true;
				}
				else if (IsReady(co))
				{
					Advance(co);
				}
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
		}

		// Destroys every object (OnDisable / OnDestroy run), drops coroutines, cached resources and recorded effects, and
		// sets Time back to 0.
		public static void Reset()
		{
			for (int pass = 0; pass < 5 && s_Objects.Count > 0; pass++)
			{
				foreach (GameObject go in s_Objects.ToArray())
				{
					DestroyNow(go);
				}
			}
			foreach (GameObject go in s_Objects)
			{
				go.m_Destroyed = true;
			}
			Resources.Clear();
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Colliders.Clear();
			s_Coroutines.Clear();
			s_NextFrame.Clear();
			s_Touching.Clear();
			s_Time = 0;
			Time.s_Time = 0;
			Time.s_DeltaTime = 0;
			Time.s_FrameCount = 0;
			Screen.SetResolution(1280, 720, true);
			LoadedScene = null;
			OpenedUrl = null;
			s_ErrorCount = 0;
		}

		// Sends what Android sends on pause / resume: OnApplicationFocus and OnApplicationPause to active behaviours.
		public static void SetApplicationPaused(bool paused)
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
			{
				if (!b.m_Destroyed && b.m_Awoken && b.m_GameObject.activeInHierarchy)
				{
					if (paused)
					{
						Send(b, "OnApplicationFocus", false);
						Send(b, "OnApplicationPause", true);
					}
					else
					{
						Send(b, "OnApplicationPause", false);
						Send(b, "OnApplicationFocus", true);
					}
				}
			}
		}

		// For the SDK stand-ins: an answer that the SDK gives later runs on the next frame.
		internal static void NextFrame(Action answer)
		{
			s_NextFrame.Add(answer);
		}

		internal static void RegisterObject(GameObject go)
		{
			go.m_InScene = true;
			s_Objects.Add(go);
		}

		internal static void RegisterComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				s_Behaviours.Add(mb);
			}
			Collider2D col = c as Collider2D;
			if (col != null)
			{
				col.m_Id = ++s_NextColliderId;
				s_Colliders.Add(col);
			}
		}

		internal static GameObject FindObject(string name)
		{
			foreach (GameObject go in s_Objects)
			{
				if (go.m_Name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

		internal static Type FindType(string fullName)
		{
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = asm.GetType(fullName, false);
				if (t != null)
				{
					return t;
				}
			}
			return null;
		}

		static void CollectTree(GameObject go, List<GameObject> result)
		{
			result.Add(go);
			foreach (Transform child in go.transform.m_Children)
			{
				CollectTree(child.m_GameObject, result);
			}
		}

		// Runs Awake / OnEnable / OnDisable as needed on every behaviour of the object and its children.
		internal static void RefreshTree(GameObject root)
		{
			List<GameObject> tree = new List<GameObject>();
			CollectTree(root, tree);
			foreach (GameObject go in tree)
			{
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null)
					{
						mb.Refresh();
					}
				}
			}
		}

		// The most-derived declaration (public or private) between the runtime type and MonoBehaviour, as Unity finds it.
		static MethodInfo FindMethod(Type type, string name, int argc)
		{
			MethodInfo found;
			(Type, string, int) key = (type, name, argc);
			if (s_Methods.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc)
					{
						found = m;
						break;
					}
				}
			}
			s_Methods[key] = found;
			return found;
		}

		// Calls a message method if the behaviour has one; an exception is logged and stops only this call.
		internal static bool Send(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = FindMethod(b.GetType(), name, args.Length);
			if (m == null)
			{
				return false;
			}
			try
			{
				IEnumerator routine = m.Invoke(b, args) as IEnumerator;
				if (routine != null)
				{
					StartCoroutine(b, routine);
				}
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogException(ex.InnerException ?? ex);
			}
			catch (ArgumentException ex)
			{
				Debug.LogException(ex);
			}
			return true;
		}

		// Calls a parameterless method by name and returns its result (for StartCoroutine(string)).
		internal static object Call(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name, 0);
			return m == null ? null : m.Invoke(b, null);
		}

		// name: the method name of a coroutine started by name, for StopCoroutine(string).
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name = null)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: routine is null");
				return null;
			}
			if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("StartCoroutine on " + owner.name + ": the object is inactive or destroyed; nothing runs");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_Name = name;
			co.m_Stack.Push(routine);
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		// Ends the owner's coroutines; with a name, only those started by that method name.
		internal static void StopCoroutines(MonoBehaviour owner, string name = null)
		{
			foreach (Coroutine co in s_Coroutines)
			{
				if (co.m_Owner == owner && (name == null || co.m_Name == name))
				{
					co.m_Done = true;
				}
			}
		}

		static bool IsReady(Coroutine co)
		{
			if (Time.s_FrameCount <= co.m_WaitFrame)
			{
				return false;
			}
			if (co.m_Wait is WaitForSeconds)
			{
				return Time.s_Time >= co.m_WaitUntil;
			}
			WWW www = co.m_Wait as WWW;
			if (www != null)
			{
				return www.isDone;
			}
			Coroutine inner = co.m_Wait as Coroutine;
			return inner == null || inner.m_Done;
		}

		// Runs the coroutine up to its next yield; a yielded IEnumerator runs nested. An exception ends the coroutine.
		static void Advance(Coroutine co)
		{
			while (!co.m_Done)
			{
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
					co.m_Done = true;
					return;
				}
				if (!more)
				{
					co.m_Stack.Pop();
					co.m_Done = co.m_Stack.Count == 0;
					continue;
				}
				object current = top.Current;
				IEnumerator nested = current as IEnumerator;
				if (nested != null)
				{
					co.m_Stack.Push(nested);
					continue;
				}
				co.m_Wait = current;
				co.m_WaitFrame = Time.s_FrameCount;
				WaitForSeconds wait = current as WaitForSeconds;
				if (wait != null)
				{
					co.m_WaitUntil = Time.s_Time + wait.m_Seconds;
				}
				return;
			}
		}

		static bool HasBody(Collider2D c)
		{
			for (Transform t = c.transform; t != null; t = t.m_Parent)
			{
				if (t.m_GameObject.GetComponent<Rigidbody2D>() != null)
				{
					return true;
				}
			}
			return false;
		}

		// Axis-aligned overlap of box colliders (rotation only moves the offset); sends OnTriggerEnter2D on new contacts.
		static void CheckTriggers()
		{
			s_Colliders.RemoveAll(c => c.m_Destroyed);
			List<BoxCollider2D> boxes = new List<BoxCollider2D>();
			List<float[]> bounds = new List<float[]>();
			foreach (Collider2D c in s_Colliders)
			{
				BoxCollider2D box = c as BoxCollider2D;
				if (box == null || !box.m_Enabled || !box.m_GameObject.activeInHierarchy)
				{
					continue;
				}
				Transform t = box.transform;
				Vector3 scale = t.lossyScale;
				float hx = Math.Abs(box.size.x * scale.x) / 2;
				float hy = Math.Abs(box.size.y * scale.y) / 2;
				if (hx <= 0 || hy <= 0)
				{
					continue;
				}
				Vector3 center = t.TransformPoint(box.offset);
				boxes.Add(box);
				bounds.Add(new float[] { center.x - hx, center.y - hy, center.x + hx, center.y + hy, HasBody(box) ? 1 : 0 });
			}
			HashSet<long> touching = new HashSet<long>();
			List<BoxCollider2D> enters = new List<BoxCollider2D>();
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					float[] a = bounds[i];
					float[] b = bounds[j];
					if ((!boxes[i].isTrigger && !boxes[j].isTrigger) || a[4] + b[4] == 0)
					{
						continue;
					}
					if (a[0] < b[2] && b[0] < a[2] && a[1] < b[3] && b[1] < a[3])
					{
						int lo = Math.Min(boxes[i].m_Id, boxes[j].m_Id);
						int hi = Math.Max(boxes[i].m_Id, boxes[j].m_Id);
						long key = ((long)lo << 32) | (uint)hi;
						touching.Add(key);
						if (!s_Touching.Contains(key))
						{
							enters.Add(boxes[i]);
							enters.Add(boxes[j]);
						}
					}
				}
			}
			s_Touching = touching;
			for (int i = 0; i < enters.Count; i += 2)
			{
				SendTrigger(enters[i], enters[i + 1]);
				SendTrigger(enters[i + 1], enters[i]);
			}
		}

		static void SendTrigger(Collider2D self, Collider2D other)
		{
			if (self.m_Destroyed || other.m_Destroyed)
			{
				return;
			}
			foreach (Component c in self.m_GameObject.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_Destroyed && mb.m_Awoken)
				{
					Send(mb, "OnTriggerEnter2D", other);
				}
			}
		}

		// Runs OnDisable then OnDestroy, marks the object (and a GameObject's children and components) destroyed and removes
		// it from the scene, so == null is true afterwards.
		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_Destroyed)
			{
				return;
			}
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			List<Component> comps = new List<Component>();
			List<GameObject> tree = new List<GameObject>();
			if (go != null)
			{
				CollectTree(go, tree);
				foreach (GameObject g in tree)
				{
					comps.AddRange(g.m_Components);
				}
			}
			else if (comp is Transform)
			{
				Debug.LogError("DestroyImmediate: a Transform goes only with its GameObject");
				return;
			}
			else if (comp != null)
			{
				comps.Add(comp);
			}
			foreach (Component c in comps)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.m_Live)
				{
					mb.m_Live = false;
					Send(mb, "OnDisable");
				}
			}
			foreach (Component c in comps)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.m_Awoken && !mb.m_Destroyed)
				{
					Send(mb, "OnDestroy");
				}
			}
			foreach (Component c in comps)
			{
				c.m_Destroyed = true;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					StopCoroutines(mb);
				}
			}
			obj.m_Destroyed = true;
			if (comp != null && comp.m_GameObject != null)
			{
				comp.m_GameObject.m_Components.Remove(comp);
			}
			if (go != null)
			{
				foreach (GameObject g in tree)
				{
					g.m_Destroyed = true;
				}
				Transform t = go.transform;
				if (t.m_Parent != null)
				{
					t.m_Parent.m_Children.Remove(t);
					t.m_Parent = null;
				}
				s_Objects.RemoveAll(g => g.m_Destroyed);
			}
		}

		// Instantiate: a GameObject (or a component's GameObject) is cloned with its children and components; the fields
		// CopyFields picks are copied and references into the cloned tree point at the clones; the clone joins the scene and
		// its Awake / OnEnable run.
		internal static Object Clone(Object original)
		{
			if (original == null)
			{
				throw new ArgumentException("Instantiate was given null");
			}
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null)
			{
				return original.ShallowCopy();
			}
			GameObject source = go != null ? go : comp.m_GameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> clones = new List<GameObject>();
			GameObject root = CloneTree(source, null, map, clones);
			root.m_Name = source.m_Name + "(Clone)";
			root.transform.m_LocalPosition = source.transform.position;
			root.transform.m_LocalRotation = source.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				Component from = pair.Key as Component;
				if (from != null && !(from is Transform))
				{
					CopyFields(from, (Component)pair.Value, map);
				}
			}
			foreach (GameObject g in clones)
			{
				RegisterObject(g);
				foreach (Component c in g.m_Components)
				{
					RegisterComponent(c);
				}
			}
			foreach (GameObject g in clones)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null)
					{
						mb.Refresh();
					}
				}
			}
			return go != null ? (Object)root : map[comp];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> clones)
		{
			GameObject g = new GameObject(src.m_Name, false);
			g.m_ActiveSelf = src.m_ActiveSelf;
			g.layer = src.layer;
			g.isStatic = src.isStatic;
			map[src] = g;
			Transform st = src.transform;
			if (st is RectTransform)
			{
				RectTransform.Ensure(g);
			}
			g.transform.CopyFrom(st);
			map[st] = g.transform;
			if (parent != null)
			{
				g.transform.m_Parent = parent;
				parent.m_Children.Add(g.transform);
			}
			clones.Add(g);
			for (int i = 1; i < src.m_Components.Count; i++)
			{
				Component c = src.m_Components[i];
				if (c.m_Destroyed)
				{
					continue;
				}
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_GameObject = g;
				g.m_Components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in st.m_Children)
			{
				CloneTree(child.m_GameObject, g.transform, map, clones);
			}
			return g;
		}

		// Engine types (namespace UnityEngine*) copy all their state; game types copy their public fields of plain kinds.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			Behaviour fb = from as Behaviour;
			if (fb != null)
			{
				((Behaviour)to).m_Enabled = fb.m_Enabled;
			}
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal);
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (engine || (f.IsPublic && !f.IsInitOnly && IsCopied(f.FieldType)))
					{
						f.SetValue(to, Remap(f.GetValue(from), map));
					}
				}
			}
		}

		// A value, an engine struct or object, or an array or list of those; anything else (a dictionary, a delegate, a
		// game class) starts fresh in the clone.
		static bool IsCopied(Type t)
		{
			if (t.IsArray)
			{
				t = t.GetElementType();
			}
			else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				t = t.GetGenericArguments()[0];
			}
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && t.Namespace == "UnityEngine");
		}

		// Objects of the cloned tree become their clones; arrays and lists are copied (Unity gives each clone its own).
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			if (!ReferenceEquals(obj, null))
			{
				Object clone;
				return map.TryGetValue(obj, out clone) ? clone : obj;
			}
			Array array = value as Array;
			if (array != null && array.Rank == 1)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(Remap(array.GetValue(i), map), i);
				}
				return copy;
			}
			if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value)
				{
					list.Add(Remap(item, map));
				}
				return list;
			}
			return value;
		}
	}
}
