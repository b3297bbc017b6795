using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace AlmeRio.Mobile.Web
{
	/// <summary>
	/// Talks to the web service at the settings' Url: POST Url/login with the user name and
	/// password gives a token; POST Url/{command type name} with that token as Bearer gives the
	/// command's JSON answer. A refusal or failure throws, its message saying why.
	/// </summary>
	public class JsonApiClient
	{
		public const string LoginPath = "login";

		static readonly HttpClient http = new HttpClient();

		WebServiceConnectionSettings settings;

		string token;

		public JsonApiClient(WebServiceConnectionSettings settings)
		{
			this.settings = settings;
		}

		public bool Login()
		{
			var credentials = new WebServiceConnectionSettings() { UserName = settings.UserName, Password = settings.Password };
			token = Post(LoginPath, JsonConvert.SerializeObject(credentials));
			return true;
		}

		public string Execute(object command)
		{
			return Post(command.GetType().Name, JsonConvert.SerializeObject(command));
		}

		string Post(string path, string body)
		{
			var request = new HttpRequestMessage(HttpMethod.Post, new Uri(new Uri(settings.Url), path))
			{
				Content = new StringContent(body, Encoding.UTF8, "application/json")
			};
			if (token != null)
				request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
			// Runs off the calling thread, so a call from the UI thread does not deadlock.
			return Task.Run(async () =>
			{
				HttpResponseMessage response = await http.SendAsync(request);
				string text = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode)
					throw new Exception($"{(int)response.StatusCode} {response.ReasonPhrase}: {text}");
				return text;
			}).GetAwaiter().GetResult();
		}
	}
}
