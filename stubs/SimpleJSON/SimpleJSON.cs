// Stand-in for the game's modified SimpleJSON: nodes for building request bodies, written out by ToJsonString.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
	public class JSONNode
	{
		public virtual JSONNode this[string aKey] { get { return null; } set { } }
		public virtual string Value { get { return ""; } set { } }
		public virtual int AsInt
		{
			get { int v; return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0; }
			set { Value = value.ToString(CultureInfo.InvariantCulture); }
		}
		public virtual long AsLong
		{
			get { long v; return long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0; }
			set { Value = value.ToString(CultureInfo.InvariantCulture); }
		}
		public virtual void Add(string aKey, JSONNode aItem) { }
		public virtual void Add(JSONNode aItem) { Add("", aItem); }
		public virtual string ToJsonString() { return "null"; }
		public override string ToString() { return ToJsonString(); }
		public static implicit operator JSONNode(string s) { return new JSONValue(s, false); }

		internal static string Quote(string s)
		{
			StringBuilder b = new StringBuilder("\"");
			foreach (char c in s)
			{
				if (c == '"' || c == '\\') b.Append('\\').Append(c);
				else if (c < ' ') b.Append("\\u").Append(((int)c).ToString("x4"));
				else b.Append(c);
			}
			return b.Append('"').ToString();
		}
	}

	public class JSONClass : JSONNode
	{
		readonly Dictionary<string, JSONNode> mDict = new Dictionary<string, JSONNode>();
		public override JSONNode this[string aKey]
		{
			get { JSONNode n; return mDict.TryGetValue(aKey, out n) ? n : new JSONLazyCreator(this, aKey); }
			set { mDict[aKey] = value; }
		}
		public override void Add(string aKey, JSONNode aItem) { mDict[aKey] = aItem; }
		public override string ToJsonString()
		{
			List<string> parts = new List<string>();
			foreach (KeyValuePair<string, JSONNode> p in mDict) parts.Add(Quote(p.Key) + ":" + (p.Value == null ? "null" : p.Value.ToJsonString()));
			return "{" + string.Join(",", parts) + "}";
		}
	}

	public class JSONArray : JSONNode
	{
		readonly List<JSONNode> mList = new List<JSONNode>();
		public override void Add(string aKey, JSONNode aItem) { mList.Add(aItem); }
		public override string ToJsonString()
		{
			List<string> parts = new List<string>();
			foreach (JSONNode n in mList) parts.Add(n == null ? "null" : n.ToJsonString());
			return "[" + string.Join(",", parts) + "]";
		}
	}

	// A string or number value; numbers set through AsInt/AsLong are written unquoted.
	class JSONValue : JSONNode
	{
		string mValue;
		bool mNumber;
		public JSONValue(string v, bool number) { mValue = v; mNumber = number; }
		public override string Value { get { return mValue; } set { mValue = value; mNumber = false; } }
		public override int AsInt { get { return base.AsInt; } set { base.AsInt = value; mNumber = true; } }
		public override long AsLong { get { return base.AsLong; } set { base.AsLong = value; mNumber = true; } }
		public override string ToJsonString() { return mNumber ? mValue : Quote(mValue); }
	}

	// What a missing key reads as: 0/"" until a value is set, which then creates the key in its object.
	class JSONLazyCreator : JSONNode
	{
		readonly JSONNode mParent;
		readonly string mKey;
		public JSONLazyCreator(JSONNode parent, string key) { mParent = parent; mKey = key; }
		public override string Value { get { return ""; } set { mParent.Add(mKey, new JSONValue(value, false)); } }
		public override int AsInt { get { return 0; } set { mParent.Add(mKey, new JSONValue(value.ToString(CultureInfo.InvariantCulture), true)); } }
		public override long AsLong { get { return 0; } set { mParent.Add(mKey, new JSONValue(value.ToString(CultureInfo.InvariantCulture), true)); } }
	}
}
