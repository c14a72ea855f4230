// Stand-in for the JSONObject plug-in (Defective Studios' JSONObject for Unity, global namespace), with the game's
// additions IntNum, LongNum, GetIntValue and GetStrValue: a real parser and printer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL, BAKED }

	public Type type = Type.NULL;
	public List<JSONObject> list;
	public List<string> keys;
	public string str;
	public double n;
	public bool useInt;
	public long i;
	public bool b;

	public JSONObject() { }
	public JSONObject(Type t)
	{
		type = t;
		if (t == Type.OBJECT || t == Type.ARRAY) { list = new List<JSONObject>(); if (t == Type.OBJECT) keys = new List<string>(); }
	}
	public JSONObject(bool v) { type = Type.BOOL; b = v; }
	public JSONObject(float v) { type = Type.NUMBER; n = v; }
	public JSONObject(double v) { type = Type.NUMBER; n = v; }
	public JSONObject(int v) : this((long)v) { }
	public JSONObject(long v) { type = Type.NUMBER; useInt = true; i = v; n = v; }
	/// <summary>Parses JSON text; text that is not JSON gives a NULL object.</summary>
	public JSONObject(string text, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false)
	{
		// maxDepth, storeExcessLevels and strict are never read here, so the whole text is always
		// parsed; in the plug-in, maxDepth limits how many levels of nesting are parsed.
		if (string.IsNullOrEmpty(text)) return;
		int p = 0;
		try { CopyFrom(Parse(text, ref p)); } catch (FormatException) { type = Type.NULL; }
	}

	public static JSONObject nullJO => new JSONObject(Type.NULL);
	public static JSONObject obj => new JSONObject(Type.OBJECT);
	public static JSONObject arr => new JSONObject(Type.ARRAY);
	public static JSONObject Create() => new JSONObject();
	public static JSONObject Create(Type t) => new JSONObject(t);
	public static JSONObject Create(bool v) => new JSONObject(v);
	public static JSONObject Create(float v) => new JSONObject(v);
	public static JSONObject Create(int v) => new JSONObject(v);
	public static JSONObject Create(long v) => new JSONObject(v);
	public static JSONObject Create(string text, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false) => new JSONObject(text, maxDepth, storeExcessLevels, strict);
	public static JSONObject CreateStringObject(string s) => new JSONObject { type = Type.STRING, str = s };
	public static JSONObject StringObject(string s) => CreateStringObject(s);

	public bool IsNumber => type == Type.NUMBER;
	public bool IsNull => type == Type.NULL;
	public bool IsString => type == Type.STRING;
	public bool IsBool => type == Type.BOOL;
	public bool IsArray => type == Type.ARRAY;
	public bool IsObject => type == Type.OBJECT || type == Type.BAKED;
	public int Count => list == null ? -1 : list.Count;
	public float f => (float)n;

	/// <summary>A number as int; a string holding a number is read too; anything else gives 0.</summary>
	public int IntNum => (int)LongNum;
	public long LongNum
	{
		get
		{
			if (type == Type.NUMBER) return useInt ? i : (long)n;
			if (type == Type.BOOL) return b ? 1 : 0;
			double d;
			if (type == Type.STRING && double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return (long)d;
			return 0;
		}
	}
	public int GetIntValue(string name) { JSONObject v = GetField(name); return v == null ? 0 : v.IntNum; }
	/// <summary>The number down a path of fields; 0 when a field is missing.</summary>
	public int GetIntValue(params string[] path)
	{
		JSONObject v = this;
		foreach (string name in path) if ((v = v.GetField(name)) == null) return 0;
		return v.IntNum;
	}
	public string GetStrValue(string name)
	{
		JSONObject v = GetField(name);
		return v == null ? string.Empty : v.type == Type.STRING ? v.str : v.ToString();
	}

	public JSONObject this[int index]
	{
		get { return list != null && index >= 0 && index < list.Count ? list[index] : null; }
		set { if (list != null && index >= 0 && index < list.Count) list[index] = value; }
	}
	public JSONObject this[string name]
	{
		get { return GetField(name); }
		set { SetField(name, value); }
	}

	public bool HasField(string name) => IsObject && keys.Contains(name);
	public JSONObject GetField(string name)
	{
		if (!IsObject) return null;
		int k = keys.IndexOf(name);
		return k < 0 ? null : list[k];
	}

	public void Add(JSONObject v)
	{
		if (type != Type.ARRAY) { type = Type.ARRAY; list = new List<JSONObject>(); keys = null; }
		list.Add(v ?? nullJO);
	}
	public void Add(string v) => Add(CreateStringObject(v));
	public void Add(int v) => Add(new JSONObject(v));
	public void Add(long v) => Add(new JSONObject(v));
	public void Add(float v) => Add(new JSONObject(v));
	public void Add(bool v) => Add(new JSONObject(v));

	public void AddField(string name, JSONObject v)
	{
		if (!IsObject) { type = Type.OBJECT; list = new List<JSONObject>(); keys = new List<string>(); }
		keys.Add(name);
		list.Add(v ?? nullJO);
	}
	public void AddField(string name, string v) => AddField(name, CreateStringObject(v));
	public void AddField(string name, int v) => AddField(name, new JSONObject(v));
	public void AddField(string name, long v) => AddField(name, new JSONObject(v));
	public void AddField(string name, float v) => AddField(name, new JSONObject(v));
	public void AddField(string name, double v) => AddField(name, new JSONObject(v));
	public void AddField(string name, bool v) => AddField(name, new JSONObject(v));

	public void SetField(string name, JSONObject v)
	{
		int k = IsObject ? keys.IndexOf(name) : -1;
		if (k < 0) AddField(name, v); else list[k] = v ?? nullJO;
	}
	public void SetField(string name, string v) => SetField(name, CreateStringObject(v));
	public void SetField(string name, int v) => SetField(name, new JSONObject(v));
	public void SetField(string name, long v) => SetField(name, new JSONObject(v));
	public void SetField(string name, float v) => SetField(name, new JSONObject(v));
	public void SetField(string name, bool v) => SetField(name, new JSONObject(v));

	public void RemoveField(string name)
	{
		int k = IsObject ? keys.IndexOf(name) : -1;
		if (k >= 0) { keys.RemoveAt(k); list.RemoveAt(k); }
	}

	public override string ToString()
	{
		var sb = new StringBuilder();
		Print(sb);
		return sb.ToString();
	}

	private void Print(StringBuilder sb)
	{
		switch (type)
		{
			case Type.STRING: PrintString(sb, str); break;
			case Type.NUMBER:
				if (useInt) sb.Append(i.ToString(CultureInfo.InvariantCulture));
				else sb.Append(n.ToString("R", CultureInfo.InvariantCulture));
				break;
			case Type.BOOL: sb.Append(b ? "true" : "false"); break;
			case Type.OBJECT:
			case Type.BAKED:
				sb.Append('{');
				for (int k = 0; k < list.Count; k++)
				{
					if (k > 0) sb.Append(',');
					PrintString(sb, keys[k]);
					sb.Append(':');
					list[k].Print(sb);
				}
				sb.Append('}');
				break;
			case Type.ARRAY:
				sb.Append('[');
				for (int k = 0; k < list.Count; k++)
				{
					if (k > 0) sb.Append(',');
					list[k].Print(sb);
				}
				sb.Append(']');
				break;
			default: sb.Append("null"); break;
		}
	}

	internal static void PrintString(StringBuilder sb, string s)
	{
		sb.Append('"');
		foreach (char c in s ?? string.Empty)
		{
			switch (c)
			{
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				default:
					if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4")); else sb.Append(c);
					break;
			}
		}
		sb.Append('"');
	}

	private void CopyFrom(JSONObject o)
	{
		type = o.type; list = o.list; keys = o.keys; str = o.str; n = o.n; useInt = o.useInt; i = o.i; b = o.b;
	}

	private static void SkipSpace(string s, ref int p) { while (p < s.Length && char.IsWhiteSpace(s[p])) p++; }

	private static JSONObject Parse(string s, ref int p)
	{
		SkipSpace(s, ref p);
		if (p >= s.Length) throw new FormatException();
		char c = s[p];
		if (c == '{')
		{
			var o = new JSONObject(Type.OBJECT);
			p++; SkipSpace(s, ref p);
			if (p < s.Length && s[p] == '}') { p++; return o; }
			while (true)
			{
				SkipSpace(s, ref p);
				string key = ParseString(s, ref p);
				SkipSpace(s, ref p);
				if (p >= s.Length || s[p] != ':') throw new FormatException();
				p++;
				o.AddField(key, Parse(s, ref p));
				SkipSpace(s, ref p);
				if (p < s.Length && s[p] == ',') { p++; continue; }
				if (p < s.Length && s[p] == '}') { p++; return o; }
				throw new FormatException();
			}
		}
		if (c == '[')
		{
			var a = new JSONObject(Type.ARRAY);
			p++; SkipSpace(s, ref p);
			if (p < s.Length && s[p] == ']') { p++; return a; }
			while (true)
			{
				a.Add(Parse(s, ref p));
				SkipSpace(s, ref p);
				if (p < s.Length && s[p] == ',') { p++; continue; }
				if (p < s.Length && s[p] == ']') { p++; return a; }
				throw new FormatException();
			}
		}
		if (c == '"') return CreateStringObject(ParseString(s, ref p));
		if (string.CompareOrdinal(s, p, "true", 0, 4) == 0) { p += 4; return new JSONObject(true); }
		if (string.CompareOrdinal(s, p, "false", 0, 5) == 0) { p += 5; return new JSONObject(false); }
		if (string.CompareOrdinal(s, p, "null", 0, 4) == 0) { p += 4; return nullJO; }
		int start = p;
		while (p < s.Length && "+-0123456789.eE".IndexOf(s[p]) >= 0) p++;
		string num = s.Substring(start, p - start);
		long l;
		double d;
		if (num.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && long.TryParse(num, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return new JSONObject(l);
		if (double.TryParse(num, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return new JSONObject(d);
		throw new FormatException();
	}

	private static string ParseString(string s, ref int p)
	{
		if (p >= s.Length || s[p] != '"') throw new FormatException();
		var sb = new StringBuilder();
		for (p++; p < s.Length; p++)
		{
			char c = s[p];
			if (c == '"') { p++; return sb.ToString(); }
			if (c != '\\') { sb.Append(c); continue; }
			char e = s[++p];
			switch (e)
			{
				case 'n': sb.Append('\n'); break;
				case 'r': sb.Append('\r'); break;
				case 't': sb.Append('\t'); break;
				case 'b': sb.Append('\b'); break;
				case 'f': sb.Append('\f'); break;
				case 'u': sb.Append((char)int.Parse(s.Substring(p + 1, 4), NumberStyles.HexNumber)); p += 4; break;
				default: sb.Append(e); break;
			}
		}
		throw new FormatException();
	}
}
