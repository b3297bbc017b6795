using AlmeRio.Mobile.Client.Sqlite;

namespace AlmeRio.Mobile.Web.Base
{
	public class GetUserDataCommand
	{
		/// <summary>
		/// Reads the first element of the answer's data array; an answer without data gives null.
		/// </summary>
		public object ParseResult(string json)
		{
			UserData data = BaseObject.FromJson<UserData>(json);
			return data == null ? null : new GetUserDataResult() { Data = data };
		}
	}

	public class GetUserDataResult
	{
		public UserData Data { get; set; }
	}

	public class UserData
	{
		public long UserID { get; set; }

		public string Label { get; set; }

		public byte[] Image { get; set; }

		public string Company { get; set; }

		public long[] EMailAccountIDs { get; set; }

		public long EnvironmentID { get; set; }
	}
}
