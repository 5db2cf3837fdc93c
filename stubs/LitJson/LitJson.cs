// Stand-in for the LitJson library (JsonMapper, JsonData): only what Lantevan.Transport calls, handed on to System.Text.Json.
using System.Text.Json;

namespace LitJson
{
	public class JsonData
	{
		private readonly JsonElement element;

		internal JsonData(JsonElement element)
		{
			this.element = element;
		}

		public JsonData this[string name]
		{
			get { return new JsonData(element.GetProperty(name)); }
		}

		/// <summary>
		/// A value that is not an int throws InvalidOperationException or FormatException here,
		/// where LitJson throws InvalidCastException.
		/// </summary>
		public static explicit operator int(JsonData data)
		{
			return data.element.GetInt32();
		}
	}

	public static class JsonMapper
	{
		private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static JsonData ToObject(string json)
		{
			using (JsonDocument document = JsonDocument.Parse(json)) {
				return new JsonData(document.RootElement.Clone());
			}
		}

		public static T ToObject<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, options);
		}
	}
}
