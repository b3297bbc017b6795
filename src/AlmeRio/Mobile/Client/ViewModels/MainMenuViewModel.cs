/*
 * Fetches the current user from the API while the view model is constructed, then builds the menu.
 * The view binds to the visible top-level items and to a separately replaceable sub-item list.
 */
using handyCubes;
using handyCubes.ViewModels;
using AlmeRio.Mobile.Client.Models;
using AlmeRio.Mobile.Client.Sqlite;
using AlmeRio.Mobile.Web.Base;
using System.Collections.Generic;

namespace AlmeRio.Mobile.Client.ViewModels
{
	internal class MainMenuViewModel : BaseViewModel
	{
		public MainMenuItems MenuItems { get; set; }

		public MainMenuItems SubItems { get; set; }
		/// <summary>
		/// Assigning through this property raises a change notification for SubItems so bound views
		/// refresh; assigning SubItems directly raises none.
		/// </summary>
		public MainMenuItems SetSubItems
		{
			get => SubItems;
			set
			{
				SubItems = value;
				OnPropertyChanged("SubItems");
			}
		}

		public CubeUser CubeUser { get; set; }


		public List<MainMenuItem> MenuBinding { get => MenuItems.GetVisibleMainMenuItems(); }

		public MainMenuViewModel()
		{
			var userCommand = new GetUserDataCommand();
			var result = (GetUserDataResult)userCommand.ParseResult(App.apiClient.Execute(userCommand));
			CubeUser = CubeUser.FromUserDataResult(result);
			MenuItems = MainMenuItems.Create();
			SubItems = new MainMenuItems();
		}
	}
}
