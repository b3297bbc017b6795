/*
 * Service address, credentials and StayLogged flag; SharedPrefs stores all four as JSON.
 */
namespace AlmeRio.Mobile.Web
{
	public class WebServiceConnectionSettings
	{
		public string Url { get; set; }

		public string UserName { get; set; }

		public string Password { get; set; }

		public bool StayLogged { get; set; }
	}
}
