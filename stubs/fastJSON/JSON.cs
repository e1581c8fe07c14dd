// A small stand-in for the fastJSON library: JSON.Parse hands the text on to System.Text.Json
// and returns the loose shapes fastJSON gives (Dictionary<string, object>, List<object>, string,
// long, double, bool, null).
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace fastJSON
{
	public static class JSON
	{
		public static object Parse(string json)
		{
			using(JsonDocument _document = JsonDocument.Parse(json))
			{
				return convert(_document.RootElement);
			}
		}

		private static object convert(JsonElement element)
		{
			switch(element.ValueKind)
			{
				case JsonValueKind.Object:
				{
					Dictionary<string, object> _object = new Dictionary<string, object>();
					foreach(JsonProperty each in element.EnumerateObject()) _object[each.Name] = convert(each.Value);
					return _object;
				}
				case JsonValueKind.Array:
				{
					List<object> _array = new List<object>();
					foreach(JsonElement each in element.EnumerateArray()) _array.Add(convert(each));
					return _array;
				}
				case JsonValueKind.String:	return element.GetString();
				case JsonValueKind.Number:
				{
					long _long;
					if(element.TryGetInt64(out _long)) return _long;
					return double.Parse(element.GetRawText(), CultureInfo.InvariantCulture);
				}
				case JsonValueKind.True:	return true;
				case JsonValueKind.False:	return false;
				default:					return null;
			}
		}
	}
}
