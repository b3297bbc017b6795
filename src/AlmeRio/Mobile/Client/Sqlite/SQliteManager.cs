using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using SQLite;

namespace AlmeRio.Mobile.Client.Sqlite
{
	public class SQliteManager
	{
		SQLiteConnection connection;

		public SQliteManager()
		{
			var sqliteFilename = "handyCubes.db3";
			var documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			var path = Path.Combine(documentsPath, sqliteFilename);
			connection = new SQLiteConnection(path);
			// Both types get their own table, so an object is looked up in the table of its own
			// type.
			connection.CreateTable<BaseObject>();
			connection.CreateTable<CubeUser>();
		}

		/// <summary>
		/// Runs the query at once and copies the rows into a new collection.
		/// </summary>
		public ObservableCollection<T> GetItems<T>(Expression<Func<T, bool>> predicate = null) where T : new()
		{
			TableQuery<T> tableQuery = connection.Table<T>();
			if (predicate != null)
			{
				tableQuery = tableQuery.Where(predicate);
			}
			var col = new ObservableCollection<T>();
			foreach (T item in tableQuery)
				col.Add(item);
			return col;
		}

		public void SaveObject(BaseObject instance)
		{
			// Looks in the table of the instance's type, so a CubeUser with an existing ID is
			// updated.
			if ((instance.ID >= 0) && (connection.Find(instance.ID, connection.GetMapping(instance.GetType())) != null))
				UpdateObject(instance);
			else
				InsertObject(instance);
		}

		public void InsertObject(BaseObject instance)
		{
			// A given ID is kept; without one the table numbers the row.
			connection.Insert(instance, instance.ID > 0 ? "OR REPLACE" : "");
		}

		public void UpdateObject(BaseObject instance)
		{
			connection.Update(instance);
		}
	}





}
