// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// No == overload exists here, so a destroyed object still compares unequal to null, unlike
	/// Unity, where it reads as null.
	/// </summary>
	public class Object
	{
		string mName;
		public virtual string name { get { return mName; } set { mName = value; } }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original)
		{
			if (original is GameObject) return Cloner.Clone((GameObject)original);
			Component c = original as Component;
			if (c != null) return Cloner.Clone(c.gameObject).GetComponent(c.GetType());
			throw new ArgumentException("Instantiate: unsupported " + original);
		}

		/// <summary>
		/// Destruction happens at once and no OnDisable or OnDestroy is called, unlike Unity, which
		/// defers it to the end of the frame and sends those messages.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject) ((GameObject)obj).DestroyNow();
			else if (obj is Component && !(obj is Transform)) ((Component)obj).gameObject.comps.Remove((Component)obj);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool inRoots, destroyed;
		bool mActive = true;
		readonly Transform mTrans;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool scene)
		{
			this.name = name;
			mTrans = new Transform();
			mTrans.go = this;
			comps.Add(mTrans);
			if (scene) mTrans.parent = null;
		}

		public Transform transform { get { return mTrans; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mActive; } internal set { mActive = value; } }
		public bool activeInHierarchy { get { return mActive && (mTrans.parent == null ? inRoots : mTrans.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (mActive == value) return;
			mActive = value;
			if (value && activeInHierarchy) Engine.Activate(this);
		}

		public Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t);
			c.go = this;
			comps.Add(c);
			if (activeInHierarchy) Engine.AwakeOne(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type t)
		{
			foreach (Component c in comps) if (t.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() where T : Component { return comps.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray(); }

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> list = new List<T>();
			Collect(list);
			return list.ToArray();
		}

		void Collect<T>(List<T> list) where T : Component
		{
			if (!mActive) return;
			foreach (Component c in comps) if (c is T) list.Add((T)c);
			foreach (Transform t in mTrans.children) t.gameObject.Collect(list);
		}

		internal void DestroyNow()
		{
			if (destroyed) return;
			MarkDestroyed();
			mTrans.parent = null;
		}

		void MarkDestroyed()
		{
			destroyed = true;
			foreach (Transform t in mTrans.children) t.gameObject.MarkDestroyed();
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform mParent;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return mParent; }
			// The local position is kept, so the world position moves with the new parent, unlike
			// Unity's parent setter, which keeps the world position.
			set
			{
				GameObject g = gameObject;
				bool wasActive = g.activeInHierarchy;
				if (mParent != null) mParent.children.Remove(this);
				else if (g.inRoots) { Engine.roots.Remove(g); g.inRoots = false; }
				mParent = value;
				if (value != null) value.children.Add(this);
				else if (!g.destroyed) { Engine.roots.Add(g); g.inRoots = true; }
				if (!wasActive && g.activeInHierarchy) Engine.Activate(g);
			}
		}

		public Transform root { get { return mParent == null ? this : mParent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Transform FindChild(string name)
		{
			foreach (Transform t in children) if (t.name == name) return t;
			return null;
		}

		public Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }

		public Vector3 position
		{
			// localEulerAngles play no part here, unlike Unity, where a parent's rotation turns
			// the child's offset.
			get { return mParent == null ? localPosition : mParent.position + Vector3.Scale(mParent.lossyScale, localPosition); }
			set
			{
				if (mParent == null) { localPosition = value; return; }
				Vector3 s = mParent.lossyScale, d = value - mParent.position;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}
	}
}
