// A small stand-in for the SimpleJSON library (global namespace, as its callers use it):
// JSON.Parse hands the text on to System.Text.Json and wraps the result in JSONNode,
// JSONClass, JSONArray and JSONData with the members the callers use.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

public static class JSON
{
	public static JSONNode Parse(string aJSON)
	{
		using(JsonDocument _document = JsonDocument.Parse(aJSON))
		{
			return JSONNode.From(_document.RootElement);
		}
	}
}

public class JSONNode
{
	/// <summary>
	/// These indexers only read; SimpleJSON's indexers also have setters for building or changing a
	/// tree, so such calls do not compile against this stub.
	/// </summary>
	public virtual JSONNode this[string aKey]	{ get { return JSONMissing.Instance; } }
	public virtual JSONNode this[int aIndex]	{ get { return JSONMissing.Instance; } }
	public virtual int Count					{ get { return 0; } }
	public virtual string Value					{ get { return ToString(); } }
	/// <summary>
	/// A node that is not an array gives a new empty JSONArray in this stub, where SimpleJSON's
	/// AsArray gives null.
	/// </summary>
	public virtual JSONArray AsArray			{ get { return this as JSONArray ?? new JSONArray(); } }

	public int AsInt
	{
		get
		{
			int _int;
			double _double;
			if(int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out _int)) return _int;
			if(double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out _double)) return (int)_double;
			return 0;
		}
	}

	internal virtual bool isNull { get { return false; } }

	public static implicit operator string(JSONNode d)
	{
		return (d is null || d.isNull) ? null : d.Value;
	}

	public static bool operator ==(JSONNode a, object b)
	{
		bool _aNull = a is null || a.isNull;
		JSONNode _b = b as JSONNode;
		if(b is null || (_b != null && _b.isNull)) return _aNull;
		return ReferenceEquals(a, b);
	}

	public static bool operator !=(JSONNode a, object b)
	{
		return !(a == b);
	}

	public override bool Equals(object obj)
	{
		return this == obj;
	}

	public override int GetHashCode()
	{
		return base.GetHashCode();
	}

	internal static JSONNode From(JsonElement element)
	{
		switch(element.ValueKind)
		{
			case JsonValueKind.Object:
			{
				JSONClass _class = new JSONClass();
				foreach(JsonProperty each in element.EnumerateObject()) _class.m_items[each.Name] = From(each.Value);
				return _class;
			}
			case JsonValueKind.Array:
			{
				JSONArray _array = new JSONArray();
				foreach(JsonElement each in element.EnumerateArray()) _array.m_items.Add(From(each));
				return _array;
			}
			case JsonValueKind.String:	return new JSONData(element.GetString(), element.GetRawText());
			case JsonValueKind.Null:	return JSONMissing.Instance;
			default:					return new JSONData(element.GetRawText(), element.GetRawText());
		}
	}
}

public class JSONClass : JSONNode
{
	internal readonly Dictionary<string, JSONNode> m_items = new Dictionary<string, JSONNode>();

	public override JSONNode this[string aKey]
	{
		get
		{
			JSONNode _node;
			return m_items.TryGetValue(aKey, out _node) ? _node : JSONMissing.Instance;
		}
	}

	public override int Count { get { return m_items.Count; } }

	public override string ToString()
	{
		List<string> _parts = new List<string>();
		foreach(KeyValuePair<string, JSONNode> each in m_items) _parts.Add(JsonSerializer.Serialize(each.Key) + ":" + each.Value.ToString());
		return "{" + string.Join(",", _parts) + "}";
	}
}

public class JSONArray : JSONNode
{
	internal readonly List<JSONNode> m_items = new List<JSONNode>();

	public override JSONNode this[int aIndex]
	{
		get { return (aIndex < 0 || aIndex >= m_items.Count) ? JSONMissing.Instance : m_items[aIndex]; }
	}

	public override int Count { get { return m_items.Count; } }

	public override string ToString()
	{
		List<string> _parts = new List<string>();
		foreach(JSONNode each in m_items) _parts.Add(each.ToString());
		return "[" + string.Join(",", _parts) + "]";
	}
}

public class JSONData : JSONNode
{
	private readonly string m_value;
	private readonly string m_json;

	internal JSONData(string aValue, string aJson)
	{
		m_value = aValue;
		m_json = aJson;
	}

	public override string Value { get { return m_value; } }

	public override string ToString()
	{
		return m_json;
	}
}

internal class JSONMissing : JSONNode
{
	internal static readonly JSONMissing Instance = new JSONMissing();

	internal override bool isNull { get { return true; } }

	public override string ToString()
	{
		return "null";
	}
}
