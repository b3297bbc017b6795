using handyCubes.Views;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using AlmeRio.Mobile.Web.Base;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace AlmeRio.Mobile.Client.Sqlite
{
	public class BaseObject
	{
		[PrimaryKey, AutoIncrement]
		public long ID { get; set; }

		[Indexed]
		public long RefID { get; set; }

		public string Label { get; set; }

		public static T FromJson<T>(string json)
		{
			JsonResponse response = JsonResponse.FromJson(json);
			if (response != null && response.Data.Count > 0)
			{
				// Only the first element of the data array is read.
				return JsonConvert.DeserializeObject<T>(response.Data[0].ToString());
			}
			// Returns default when the response has no data key or an empty data array.
			return default(T);
		}
	}


	public class CubeUser : BaseObject
	{
		public byte[] Image { get; set; }

		public string Company { get; set; }

		public long InboxID { get; set; }

		public long EnvironmentID { get; set; }
		
		public string EMailAccountIDsString { get; set; }
		
		[Ignore]
		public long[] EMailAccountIDs
		{
			get
			{
				List<long> list = new List<long>();
				// Empty when the string was never set; empty parts and non-numeric parts are
				// skipped.
				string[] parts = (EMailAccountIDsString ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
				foreach (string part in parts)
				{
					if (long.TryParse(part, out long value))
					{
						list.Add(value);
					}
				}
				return list.ToArray();
			}
			set => EMailAccountIDsString= string.Join(";", value);
		}
		
		public static CubeUser FromUserDataResult(GetUserDataResult result) {
			// A null result gives a null user; a result without Data throws.
			if(result == null)
			{
				return null;
			}
			return new CubeUser()
			{
				ID = result.Data.UserID,
				Label = result.Data.Label,
				Image = result.Data.Image,
				Company = result.Data.Company,
				EMailAccountIDs = result.Data.EMailAccountIDs,
				EnvironmentID = result.Data.EnvironmentID
			};
		}


	}

}
