// Stand-in for Unity's scene and prefab files: reads the plain-text layouts under Resources/ (format in the README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	static class Layout
	{
		class Ref { public GameObject g; public string field, where; public bool star; }
		class Ctx { public List<Ref> refs = new List<Ref>(); public HashSet<(Component, FieldInfo)> filled = new HashSet<(Component, FieldInfo)>(); }

		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		const BindingFlags All = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// Builds the layout `path` (not in the scene, nothing awoken) and returns its root objects.
		internal static List<GameObject> Load(string path, object parentCtx)
		{
			string file = Path.Combine(Resources.Dir, path + ".layout");
			if (!File.Exists(file)) throw new Exception("layout not found: " + file);
			Ctx ctx = (Ctx)parentCtx ?? new Ctx();
			List<GameObject> roots = new List<GameObject>();
			List<Transform> stack = new List<Transform>();
			string[] lines = File.ReadAllLines(file);
			for (int i = 0; i < lines.Length; i++)
			{
				string raw = lines[i].TrimEnd(), text = raw.Trim(), where = path + ".layout:" + (i + 1);
				if (text.Length == 0 || text[0] == '#') continue;
				int sp = raw.Length - raw.TrimStart(' ').Length, level = sp / 2;
				if (sp % 2 != 0 || level > stack.Count) throw new Exception(where + ": bad indent (two spaces a level)");
				bool inactive = text[0] == '!';
				if (inactive) text = text.Substring(1);
				int at = AtIndex(text);
				string head = text.Substring(0, at).Trim();
				List<GameObject> made;
				if (head.StartsWith("+"))
				{
					string inc = head.Substring(1).Trim();
					if (!File.Exists(Path.Combine(Resources.Dir, inc + ".layout"))) throw new Exception(where + ": included layout '" + inc + "' not found");
					made = Load(inc, ctx);
				}
				else made = new List<GameObject> { Make(head, where) };
				GameObject g = made[0];
				if (inactive) g.activeSelf = false;
				foreach (string tok in text.Substring(at).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
				{
					if (tok[0] != '@' || tok.Length < 2) throw new Exception(where + ": unexpected '" + tok + "'");
					bool star = tok.StartsWith("@*.");
					ctx.refs.Add(new Ref { g = g, field = tok.Substring(star ? 3 : 1), where = where, star = star });
				}
				stack.RemoveRange(level, stack.Count - level);
				foreach (GameObject m in made)
				{
					if (level > 0) m.transform.parent = stack[level - 1];
					else roots.Add(m);
				}
				stack.Add(g.transform);
			}
			if (roots.Count == 0) throw new Exception(path + ".layout: no objects");
			if (parentCtx == null) foreach (Ref r in ctx.refs) Resolve(r, roots, ctx);
			return roots;
		}

		// Index of the first '@' outside braces (end of the name and components part).
		static int AtIndex(string s)
		{
			int depth = 0;
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '{') depth++;
				else if (s[i] == '}') depth--;
				else if (s[i] == '@' && depth == 0) return i;
			}
			return s.Length;
		}

		static GameObject Make(string head, string where)
		{
			int colon = head.IndexOf(':');
			GameObject g = new GameObject((colon < 0 ? head : head.Substring(0, colon)).Trim(), false);
			if (colon < 0) return g;
			string rest = head.Substring(colon + 1);
			int depth = 0, start = 0;
			for (int i = 0; i <= rest.Length; i++)
			{
				if (i < rest.Length && rest[i] == '{') depth++;
				else if (i < rest.Length && rest[i] == '}') depth--;
				else if (i == rest.Length || (rest[i] == ',' && depth == 0))
				{
					string spec = rest.Substring(start, i - start).Trim();
					start = i + 1;
					if (spec.Length > 0) AddComponent(g, spec, where);
				}
			}
			return g;
		}

		static void AddComponent(GameObject g, string spec, string where)
		{
			int brace = spec.IndexOf('{');
			string tname = (brace < 0 ? spec : spec.Substring(0, brace)).Trim();
			Component c;
			if (tname == "Transform") c = g.transform;
			else
			{
				Type t = FindType(tname);
				if (t == null) throw new Exception(where + ": unknown component '" + tname + "'");
				c = g.AddComponent(t);
			}
			if (brace < 0) return;
			string body = spec.Substring(brace + 1).TrimEnd();
			if (!body.EndsWith("}")) throw new Exception(where + ": missing '}'");
			foreach (string kv in body.Substring(0, body.Length - 1).Split(';'))
			{
				if (kv.Trim().Length == 0) continue;
				int eq = kv.IndexOf('=');
				if (eq < 0) throw new Exception(where + ": expected k=v in '" + kv.Trim() + "'");
				string k = kv.Substring(0, eq).Trim(), v = kv.Substring(eq + 1).Trim();
				try { Set(c, k, v); }
				catch (Exception e) { throw new Exception(where + ": " + tname + "." + k + "=" + v + ": " + e.Message); }
			}
		}

		static void Set(object target, string k, string v)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(k, All);
				if (f != null) { f.SetValue(target, Convert(v, f.FieldType)); return; }
				PropertyInfo p = t.GetProperty(k, All);
				if (p != null && p.CanWrite) { p.SetValue(target, Convert(v, p.PropertyType)); return; }
			}
			throw new Exception("no such field");
		}

		static object Convert(string v, Type t)
		{
			CultureInfo ci = CultureInfo.InvariantCulture;
			if (t == typeof(string)) return v.Replace("\\n", "\n");
			if (t.IsEnum) return Enum.Parse(t, v);
			if (t == typeof(int)) return int.Parse(v, ci);
			if (t == typeof(long)) return long.Parse(v, ci);
			if (t == typeof(float)) return float.Parse(v, ci);
			if (t == typeof(double)) return double.Parse(v, ci);
			if (t == typeof(bool)) return bool.Parse(v);
			string[] p = v.Split(',');
			float[] n = new float[4];
			for (int i = 0; i < p.Length && i < 4; i++) n[i] = float.Parse(p[i], ci);
			if (t == typeof(Vector2)) return new Vector2(n[0], n[1]);
			if (t == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
			if (t == typeof(Vector4)) return new Vector4(n[0], n[1], n[2], n[3]);
			if (t == typeof(Color)) return new Color(n[0], n[1], n[2], p.Length > 3 ? n[3] : 1);
			throw new Exception("can't write a " + t.Name);
		}

		static Type FindType(string name)
		{
			Type found;
			if (types.TryGetValue(name, out found)) return found;
			for (int pass = 0; pass < 2 && found == null; pass++)
			{
				if (pass == 1) try { Assembly.Load("Assembly-CSharp"); } catch (Exception) { }
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] ts;
					try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types; }
					foreach (Type t in ts)
						if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) found = t;
				}
			}
			if (found != null) types[name] = found;
			return found;
		}

		static FieldInfo FindField(Type type, string name)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, All);
				if (f != null) return f;
			}
			return null;
		}

		static void Resolve(Ref r, List<GameObject> roots, Ctx ctx)
		{
			bool any = false;
			if (r.star)
			{
				List<Component> comps = new List<Component>();
				foreach (GameObject g in roots) Gather(g, comps);
				foreach (Component c in comps)
				{
					FieldInfo f = FindField(c.GetType(), r.field);
					if (f != null) { Assign(c, f, r, ctx); any = true; }
				}
			}
			else
			{
				for (Transform t = r.g.transform; t != null && !any; t = t.parent)
					foreach (Component c in t.gameObject.comps)
					{
						FieldInfo f = FindField(c.GetType(), r.field);
						if (f != null) { Assign(c, f, r, ctx); any = true; break; }
					}
			}
			// @*.f fills whatever the tree holds (a shared file such as Common/Core serves every scene).
			if (!any && !r.star) throw new Exception(r.where + ": no component on '" + r.g.name + "' or its ancestors has a field '" + r.field + "'");
		}

		static void Gather(GameObject g, List<Component> list)
		{
			list.AddRange(g.comps);
			foreach (Transform t in g.transform.children) Gather(t.gameObject, list);
		}

		// GameObject -> the object, Transform -> its transform, a Component type -> its component; arrays/lists append.
		static void Assign(Component c, FieldInfo f, Ref r, Ctx ctx)
		{
			Type ft = f.FieldType;
			bool first = ctx.filled.Add((c, f));
			if (ft.IsArray)
			{
				Array old = first ? null : (Array)f.GetValue(c);
				int n = old == null ? 0 : old.Length;
				Array a = Array.CreateInstance(ft.GetElementType(), n + 1);
				if (old != null) Array.Copy(old, a, n);
				a.SetValue(Value(ft.GetElementType(), r), n);
				f.SetValue(c, a);
			}
			else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = first ? null : (IList)f.GetValue(c);
				if (list == null) { list = (IList)Activator.CreateInstance(ft); f.SetValue(c, list); }
				list.Add(Value(ft.GetGenericArguments()[0], r));
			}
			else f.SetValue(c, Value(ft, r));
		}

		static object Value(Type t, Ref r)
		{
			if (t == typeof(GameObject) || t == typeof(Object)) return r.g;
			if (t == typeof(Transform)) return r.g.transform;
			if (typeof(Component).IsAssignableFrom(t))
			{
				Component c = r.g.GetComponent(t);
				if (c == null) throw new Exception(r.where + ": '" + r.g.name + "' has no " + t.Name + " for '" + r.field + "'");
				return c;
			}
			throw new Exception(r.where + ": field '" + r.field + "' of type " + t.Name + " can't take an object");
		}
	}
}
