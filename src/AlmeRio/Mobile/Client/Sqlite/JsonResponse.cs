/*
 * Wraps the data array of a JSON object response. FromJson returns null when the object has no
 * data key, and ToObject deserializes only the first array element.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace AlmeRio.Mobile.Client.Sqlite
{
	public class JsonResponse
	{
		public JArray Data { get; set; }

		public static JsonResponse FromJson(string json)
		{
			JsonResponse jsonResponse = null;
			JToken value = JObject.Parse(json).GetValue("data");
			if (value != null)
			{
				jsonResponse = new JsonResponse();
				jsonResponse.Data = (JArray)value;
			}
			return jsonResponse;
		}

		public T ToObject<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(Data[0].ToString());
		}
	}
}
