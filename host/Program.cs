// The example that does the Unity player's part: loads the main scene, runs frames, and reads commands from stdin.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Engine.LoadScene("GAME_MAIN");
		Step(5);
		Load(XS_Scene.GAME_MAIN); // the player's data, as the way in from the login brings it
		Console.WriteLine("commands: show [path] | click <path> | drag <x1> <y1> <x2> <y2> | call <path> <Component>.<Method> [args] | load <scene> | frames <n> | quit");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0) continue;
			if (a[0] == "quit") break;
			try { Run(a); }
			catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
			Step(10);
		}
	}

	// Frames with a short pause, so that server replies arrive between them.
	static void Step(int n)
	{
		for (int i = 0; i < n; i++) { Engine.Frame(); Thread.Sleep(10); }
	}

	// Segment by segment from the roots, inactive objects too; "Row#2" is the second child named Row.
	static GameObject Find(string path)
	{
		Transform t = null;
		foreach (string part in path.Split('/'))
		{
			string[] p = part.Split('#');
			int n = p.Length > 1 ? int.Parse(p[1]) : 1;
			Transform found = null;
			IEnumerable<Transform> kids = t == null ? Engine.Roots.Select(g => g.transform) : Enumerable.Range(0, t.childCount).Select(t.GetChild);
			foreach (Transform k in kids.ToArray()) if (k.name == p[0] && --n == 0) { found = k; break; }
			if (found == null) throw new Exception("no object " + path);
			t = found;
		}
		return t.gameObject;
	}

	static void Run(string[] a)
	{
		switch (a[0])
		{
			case "show":
				if (a.Length > 1) Show(Find(a[1]).transform, 0);
				else
				{
					foreach (GameObject g in Engine.Roots.ToArray()) Show(g.transform, 0);
					foreach (string s in GUILayout.Drawn) Console.WriteLine("GUI \"" + s + "\"");
				}
				break;
			case "click":
				// a button of an OnGUI pass is pressed by its text
				if (Engine.Find(a[1]) == null && GUILayout.Drawn.Contains(a[1])) { GUILayout.PressNext(a[1]); Console.WriteLine("pressed"); }
				else Console.WriteLine(UICamera.Click(Find(a[1])) ? "clicked" : "refused");
				break;
			case "drag":
				Drag(float.Parse(a[1]), float.Parse(a[2]), float.Parse(a[3]), float.Parse(a[4]));
				break;
			case "call":
				Call(a);
				break;
			case "load":
				XS_Scene scene;
				if (Enum.TryParse(a[1], out scene)) Load(scene);
				else Application.LoadLevel(a[1]);
				break;
			case "frames":
				Step(int.Parse(a[1]));
				break;
			default:
				Console.WriteLine("unknown command " + a[0]);
				break;
		}
	}

	static void Show(Transform t, int depth)
	{
		string s = new string(' ', depth * 2) + t.name + (t.gameObject.activeSelf ? "" : " (inactive)");
		Vector3 p = t.localPosition, r = t.localEulerAngles;
		if (p != Vector3.zero) s += " at " + p.x + "," + p.y;
		if (r != Vector3.zero) s += " turned " + r.x + "," + r.y + "," + r.z;
		UILabel label = t.GetComponent<UILabel>();
		if (label != null) s += " \"" + label.text + "\"";
		UISprite sprite = t.GetComponent<UISprite>();
		if (sprite != null) s += " [" + sprite.spriteName + "]" + (sprite.color.ToString() == Color.white.ToString() ? "" : " " + sprite.color);
		Console.WriteLine(s);
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
	}

	// Mouse held from p1 to p2 over 10 frames; an object under p1 gets the NGUI drag.
	static void Drag(float x1, float y1, float x2, float y2)
	{
		Vector3 p1 = new Vector3(x1, y1, 0), p2 = new Vector3(x2, y2, 0);
		RaycastHit hit;
		if (Physics.Raycast(new Ray(new Vector3(x1 - 480, y1 - 320, 0), new Vector3(0, 0, 1)), out hit, 100))
		{
			Console.WriteLine("drag " + hit.collider.name + ": " + UICamera.Drag(hit.collider.gameObject, new Vector2(x1, y1), new Vector2(x2, y2), 10));
		}
		Input.SetMouse(p1, true);
		Step(1);
		for (int i = 1; i <= 10; i++) { Input.SetMouse(p1 + (p2 - p1) * (i / 10f), true); Step(1); }
		Input.SetMouse(p2, false);
		Step(1);
	}

	// call <path> <Component>.<Method> [args]: args converted to the parameter types; missing ones take their default.
	static void Call(string[] a)
	{
		GameObject go = Find(a[1]);
		string[] cm = a[2].Split('.');
		Component comp = Array.Find(go.GetComponents<Component>(), c => c.GetType().Name == cm[0]);
		if (comp == null) throw new Exception("no " + cm[0] + " on " + a[1]);
		int argc = a.Length - 3;
		MethodInfo m = Array.Find(comp.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic),
			mi => mi.Name == cm[1] && mi.GetParameters().Length >= argc);
		if (m == null) throw new Exception("no " + a[2] + " taking " + argc + " args");
		ParameterInfo[] ps = m.GetParameters();
		object[] args = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++)
		{
			Type t = ps[i].ParameterType;
			if (i >= argc) args[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue : (t.IsValueType ? Activator.CreateInstance(t) : null);
			else if (t.IsEnum) args[i] = Enum.Parse(t, a[3 + i]);
			else if (t == typeof(GameObject)) args[i] = Find(a[3 + i]);
			else args[i] = Convert.ChangeType(a[3 + i], t, CultureInfo.InvariantCulture);
		}
		object r = m.Invoke(m.IsStatic ? null : comp, args);
		Console.WriteLine(m.ReturnType == typeof(void) ? "called" : "returned " + r);
	}

	// Through KLoadManager with the scene's loader, as the game goes there; waits until the scene is up.
	static void Load(XS_Scene scene)
	{
		KLoadingNetLoader loader = null;
		if (scene == XS_Scene.STAGE) loader = new SNetLoader_MainScene2Stage();
		if (scene == XS_Scene.GAME_MAIN) loader = new KNetLoader_ToMainScene();
		KLoadManager.GoSceneWithLoading(scene, null, loader);
		for (int i = 0; i < 300 && Engine.Find("LoadManager") != null; i++) Step(1);
		Step(2);
		Console.WriteLine("scene " + Engine.CurrentScene);
	}
}
