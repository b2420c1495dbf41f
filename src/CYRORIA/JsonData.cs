/*
 * Wraps a LitJson node so that lookups and conversions stay lenient. Every indexer returns a new
 * wrapper, and a lookup that finds nothing wraps null. The conversions then turn that null into a
 * default, so chains such as data["a"]["b"].toInt() need no checks.
 */
using System.Globalization;
using LitJson;

namespace CYRORIA
{
    /// <summary>The game's JSON node: a view over a LitJson value; an array's items can be replaced. A missing key reads as 0/false/"".</summary>
    public class JsonData
    {
        private LitJson.JsonData mData;

        public JsonData(LitJson.JsonData data)
        {
            mData = data;
        }

        public static JsonData Parse(string json)
        {
            return new JsonData(JsonMapper.ToObject(json));
        }

        public JsonData this[string key]
        {
            // Contains also requires an object node, so indexing a number or string node by key
            // yields an empty wrapper instead of throwing.
            get { return new JsonData(Contains(key) ? mData[key] : null); }
        }

        public JsonData this[int index]
        {
            get { return new JsonData(mData[index]); }
            // Stores the wrapped LitJson value, so with the int conversion below, arr[i] = 5 puts
            // a number node in the array.
            set { mData[index] = value.mData; }
        }

        public static implicit operator JsonData(int data)
        {
            return new JsonData(new LitJson.JsonData(data));
        }

        public int Count
        {
            // Scalars and null count as 0, so loops over Count skip absent arrays.
            get { return mData != null && (mData.IsArray || mData.IsObject) ? mData.Count : 0; }
        }

        public bool Contains(string key)
        {
            return mData != null && mData.IsObject && mData.ContainsKey(key);
        }

        public long toLong()
        {
            if (mData == null) return 0;
            // Doubles truncate toward zero (2.9 gives 2). Strings are parsed invariantly, so "1.5"
            // gives 1 and "abc" gives 0.
            if (mData.IsInt) return (int)mData;
            if (mData.IsLong) return (long)mData;
            if (mData.IsDouble) return (long)(double)mData;
            if (mData.IsBoolean) return (bool)mData ? 1 : 0;
            double d;
            if (mData.IsString && double.TryParse((string)mData, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return (long)d;
            return 0;
        }

        public int toInt()
        {
            // Values outside int range wrap.
            return (int)toLong();
        }

        public bool toBool()
        {
            if (mData == null) return false;
            if (mData.IsBoolean) return (bool)mData;
            // "true" and "2" read true; "false" parses to 0 and reads false.
            if (mData.IsString) return (string)mData == "true" || toLong() != 0;
            return toLong() != 0;
        }

        public string toString()
        {
            if (mData == null) return "";
            if (mData.IsString) return (string)mData;
            // Invariant culture keeps 0.5 as "0.5" in any locale; arrays and objects fall through
            // to their JSON text.
            if (mData.IsDouble) return ((double)mData).ToString(CultureInfo.InvariantCulture);
            if (mData.IsBoolean) return (bool)mData ? "true" : "false";
            if (mData.IsInt || mData.IsLong) return toLong().ToString();
            return mData.ToJson();
        }

        public override string ToString()
        {
            return toString();
        }
    }
}
