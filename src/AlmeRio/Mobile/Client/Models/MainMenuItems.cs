/*
 * Builds a fixed two-level menu of name and caption items, each carrying its own sub-item list and
 * a visibility flag. The view model builds it through Create and reads the top level through
 * GetVisibleMainMenuItems.
 */
using System.Collections.Generic;
using System.Linq;

namespace AlmeRio.Mobile.Client.Models
{
	public class MainMenuItems : List<MainMenuItem>
	{
		public MainMenuItems()
		{

		}

		/// <summary>
		/// Filters this level only: sub-items are not checked. The result is a new list, so
		/// removing entries from it leaves the menu unchanged.
		/// </summary>
		public List<MainMenuItem> GetVisibleMainMenuItems() => this.Where(i => i.IsVisible).ToList();

		public static MainMenuItems Create()
		{
			var items = new MainMenuItems
			{
				new MainMenuItem("AlmeRio.Mobile.ConstructionDiary","Bautagebuch")
				{
					SubItems ={
						new MainMenuItem("SubItem","Erstellt Heute"),
						new MainMenuItem("SubItem","Erstellt Gestern")
					}
				},
				new MainMenuItem("AlmeRio.Mobile.EMail", "Nachrichten"),
				new MainMenuItem("AlmeRio.Mobile.'Setttings","Einstellungen")
				{
					SubItems ={
						new MainMenuItem("SubItem","Ansicht"),
						new MainMenuItem("SubItem","Ausloggen")
					}
				}
			};
			return items;
		}


	}


	public class MainMenuItem
	{
		public MainMenuItem()
		{
			// Every item starts visible and with an empty sub-item list, so SubItems is never null
			// after construction and collection initializers can add to it.
			SubItems = new MainMenuItems();
			IsVisible = true;
		}
		public MainMenuItem(string name, string caption) : this()
		{
			Name = name;
			Caption = caption;
		}

		public string Name { get; set; }

		public string Caption { get; set; }

		public bool IsVisible { get; set; }

		public MainMenuItems SubItems { get; set; }
	}
}
