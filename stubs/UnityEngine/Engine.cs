// Stand-in for the Unity player: scene roots, the player loop, messages, coroutines and Instantiate's copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Func<bool>> tickers = new List<Func<bool>>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static bool inFrame;
		internal static string pendingLoad;

		public static List<GameObject> Roots { get { return roots; } }
		public static string CurrentScene { get; private set; }

		public static void Reset()
		{
			foreach (GameObject g in roots.ToArray()) g.DestroyNow();
			roots.Clear();
			routines.Clear();
			tickers.Clear();
			pendingLoad = null;
			CurrentScene = null;
			Time.time = 0;
			Input.Reset();
			GUILayout.Reset();
		}

		public static void LoadScene(string name)
		{
			pendingLoad = null;
			foreach (GameObject g in roots.ToArray()) g.DestroyNow();
			CurrentScene = name;
			List<GameObject> made = Layout.Load(name, null);
			foreach (GameObject g in made) { roots.Add(g); g.inRoots = true; }
			foreach (GameObject g in made) Activate(g);
		}

		public static void Frame()
		{
			inFrame = true;
			try
			{
				Time.time += Time.deltaTime;
				Input.BeginFrame();
				foreach (MonoBehaviour b in Behaviours()) if (!b.started) Start(b);
				foreach (MonoBehaviour b in Behaviours())
				{
					if (!Alive(b)) continue;
					if (!b.started) Start(b);
					Call(b, "Update");
				}
				GUILayout.Reset();
				// OnGUI runs once per frame here, after every Update; Unity calls it at least
				// twice per frame, for the layout and repaint events, so code that counts OnGUI
				// calls or draws on each call sees fewer calls here.
				foreach (MonoBehaviour b in Behaviours()) if (Alive(b)) Call(b, "OnGUI");
				foreach (Coroutine r in routines.ToArray())
				{
					if (r.done) continue;
					// Only the owner's GameObject is checked, so a coroutine keeps running after
					// its MonoBehaviour alone is removed with Destroy, whereas Unity stops it
					// along with the component.
					if (r.owner.gameObject.destroyed || !r.owner.gameObject.activeInHierarchy) { r.done = true; continue; }
					if (r.wake <= Time.time + 1e-4f && (r.waitFor == null || r.waitFor.done)) Step(r);
				}
				routines.RemoveAll(r => r.done);
				foreach (Func<bool> t in tickers.ToArray()) if (!Guard(t)) tickers.Remove(t);
			}
			finally { inFrame = false; }
			if (pendingLoad != null) LoadScene(pendingLoad);
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

		public static GameObject Find(string path)
		{
			string[] parts = path.Split('/');
			Transform t = null;
			foreach (GameObject g in roots) if (g.name == parts[0]) { t = g.transform; break; }
			for (int i = 1; i < parts.Length && t != null; i++) t = t.FindChild(parts[i]);
			return t == null ? null : t.gameObject;
		}

		static bool Guard(Func<bool> f)
		{
			try { return f(); }
			catch (Exception e) { Report(e); return false; }
		}

		static bool Alive(MonoBehaviour b)
		{
			return b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy && b.gameObject.comps.Contains(b);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in roots.ToArray())
				foreach (MonoBehaviour b in g.GetComponentsInChildren<MonoBehaviour>()) if (b.enabled) list.Add(b);
			return list;
		}

		static void Start(MonoBehaviour b)
		{
			if (!Alive(b)) return;
			b.started = true;
			object r = Call(b, "Start");
			if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
		}

		internal static void Activate(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.comps.ToArray()) AwakeOne(c);
			foreach (Transform t in g.transform.children.ToArray()) if (t.gameObject.activeSelf) Activate(t.gameObject);
		}

		internal static void AwakeOne(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awoken || !b.gameObject.activeInHierarchy || !b.gameObject.comps.Contains(b)) return;
			b.awoken = true;
			Call(b, "Awake");
		}

		// Finds the most-derived instance method `name` (any visibility) taking no arguments or `argc` arguments.
		internal static MethodInfo Method(Type type, string name, int argc)
		{
			string key = type.FullName + "." + name + "/" + argc;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (mi.Name == name && mi.GetParameters().Length == argc) { m = mi; break; }
			methods[key] = m;
			return m;
		}

		internal static object Call(object target, string name, params object[] args)
		{
			MethodInfo m = Method(target.GetType(), name, args.Length);
			if (m == null) return null;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}

		// SendMessage: calls `name` on every component of `g` that has it, with `arg` if the method takes one.
		internal static void Send(GameObject g, string name, object arg)
		{
			foreach (Component c in g.comps.ToArray())
			{
				if (Method(c.GetType(), name, 1) != null) Call(c, name, arg);
				else Call(c, name);
			}
		}

		static void Report(Exception e) { Console.WriteLine("Exception: " + e); }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e)
		{
			Coroutine r = new Coroutine { owner = owner, e = e };
			routines.Add(r);
			Step(r);
			return r;
		}

		static void Step(Coroutine r)
		{
			r.waitFor = null;
			bool more;
			try { more = r.e.MoveNext(); }
			catch (Exception ex) { Report(ex); more = false; }
			if (!more) { r.done = true; return; }
			object cur = r.e.Current;
			if (cur is WaitForSeconds) r.wake = Time.time + ((WaitForSeconds)cur).seconds;
			else if (cur is Coroutine) r.waitFor = (Coroutine)cur;
			else if (cur is IEnumerator) r.waitFor = StartCoroutine(r.owner, (IEnumerator)cur);
			else r.wake = Time.time + 0.001f;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator e;
		internal float wake;
		internal Coroutine waitFor;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Object.Instantiate: copies a hierarchy; references into it are pointed at the copies.
	static class Cloner
	{
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, map);
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
			copy.transform.parent = null;
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CopyTree(GameObject g, Dictionary<Object, Object> map)
		{
			GameObject n = new GameObject(g.name, false);
			n.activeSelf = g.activeSelf;
			map[g] = n;
			map[g.transform] = n.transform;
			n.transform.localPosition = g.transform.localPosition;
			n.transform.localScale = g.transform.localScale;
			n.transform.localEulerAngles = g.transform.localEulerAngles;
			foreach (Component c in g.comps)
			{
				if (c is Transform) continue;
				Component d = (Component)Activator.CreateInstance(c.GetType(), true);
				d.go = n;
				n.comps.Add(d);
				map[c] = d;
				if (c is Behaviour) ((Behaviour)d).enabled = ((Behaviour)c).enabled;
			}
			foreach (Transform t in g.transform.children) CopyTree(t.gameObject, map).transform.parent = n.transform;
			return n;
		}

		// Unity copies serialized fields: public ones (not delegates, not [NonSerialized]); stand-in types copy all theirs.
		static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
		{
			Assembly stubs = typeof(Object).Assembly;
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					// Values that Remap passes through unchanged, such as a public Dictionary or
					// an instance of a plain [Serializable] class, end up shared by the original
					// and the copy here; Unity's serializer gives the copy its own instance, or
					// leaves the field at its initial value for types it does not serialize.
					if (f.IsPublic || t.Assembly == stubs) f.SetValue(dst, Remap(f.GetValue(src), map));
				}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (o != null) { Object c; return map.TryGetValue(o, out c) ? c : o; }
			Array a = v as Array;
			if (a != null)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			if (v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) n.Add(Remap(e, map));
				return n;
			}
			return v;
		}
	}
}
