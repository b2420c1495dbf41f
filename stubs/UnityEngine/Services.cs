// Stand-in for Unity's static services and small types: Time, Debug, Application, Input, Physics, Camera, colliders, GUILayout, Resources, Profiler.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// This is fixed at 0.02 seconds, so Time.time after n frames is about n times 0.02; in
		/// Unity it is the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Application
	{
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		/// <summary>
		/// This only prints the address; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void LoadLevel(string name)
		{
			if (Engine.inFrame) Engine.pendingLoad = name;
			else Engine.LoadScene(name);
		}
	}

	public static class Input
	{
		static Vector3 sNextPos;
		static bool sNextHeld, sHeld, sWasHeld;
		public static Vector3 mousePosition { get; private set; }
		public static void SetMouse(Vector3 screenPos, bool buttonHeld) { sNextPos = screenPos; sNextHeld = buttonHeld; }
		/// <summary>
		/// Only button 0 is tracked; other buttons always read false here, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && sHeld && !sWasHeld; }
		public static bool GetMouseButton(int button) { return button == 0 && sHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !sHeld && sWasHeld; }
		internal static void BeginFrame() { sWasHeld = sHeld; sHeld = sNextHeld; mousePosition = sNextPos; }
		internal static void Reset() { sNextPos = mousePosition = Vector3.zero; sNextHeld = sHeld = sWasHeld = false; }
	}

	public static class Physics
	{
		// Hits an active object whose collider's world box contains the ray's origin (x, y).
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			foreach (GameObject g in Engine.roots.ToArray())
				foreach (Collider c in g.GetComponentsInChildren<Collider>())
					if (c.bounds.Contains2D(ray.origin)) { hitInfo.collider = c; return true; }
			return false;
		}
	}

	// Screen 960x640; world = screen - (480, 320), z = 0.
	public class Camera : Behaviour
	{
		public Vector3 ScreenToWorldPoint(Vector3 position) { return new Vector3(position.x - 480, position.y - 320, 0); }
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(ScreenToWorldPoint(position), new Vector3(0, 0, 1)); }
	}

	public class Collider : Component
	{
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size;
		public Vector3 center;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale, z = Vector3.Scale(s, size);
				return new Bounds(transform.position + Vector3.Scale(s, center), new Vector3(Math.Abs(z.x), Math.Abs(z.y), Math.Abs(z.z)));
			}
		}
	}

	public static class GUILayout
	{
		static readonly List<string> sPresses = new List<string>();
		// Labels and button texts drawn by the last OnGUI pass (stand-in only).
		public static readonly List<string> Drawn = new List<string>();
		// Makes the next GUILayout.Button(label) return true (stand-in only).
		public static void PressNext(string label) { sPresses.Add(label); }
		public static void Label(string text) { Drawn.Add(text); }
		public static bool Button(string text) { Drawn.Add(text); return sPresses.Remove(text); }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		internal static void Reset() { Drawn.Clear(); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		internal static string Dir { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		// `<path>.layout` -> a GameObject prefab (not in the scene); `<path>.json`/`.txt` -> TextAsset; else null.
		public static Object Load(string path)
		{
			string f = Path.Combine(Dir, path);
			if (File.Exists(f + ".layout")) return Layout.Load(path, null)[0];
			foreach (string ext in new[] { ".json", ".txt" })
				if (File.Exists(f + ext)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(f + ext) };
			return null;
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	public static class Profiler
	{
		public static uint GetMonoUsedSize() { return (uint)Math.Min(GC.GetTotalMemory(false), uint.MaxValue); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	public sealed class AssetBundle : Object { }
}
