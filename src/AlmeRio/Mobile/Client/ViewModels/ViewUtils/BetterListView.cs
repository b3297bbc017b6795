/*
 * Turns a tap on a list row into a call of a bindable command with the tapped item. It then clears
 * the selection, so the same row can be tapped again.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace AlmeRio.Mobile.Client.ViewModels.ViewUtils
{
	public class BetterListView : ListView
	{
		public BetterListView()
		{
			ItemTapped += OnItemTapped;
		}

		private void OnItemTapped(object sender, ItemTappedEventArgs e)
		{
			if (e.Item != null)
			{
				ItemClickCommand?.Execute(e.Item);
				SelectedItem = null;
			}
		}

		public ICommand ItemClickCommand
		{
			get => (ICommand)GetValue(ItemClickCommandProperty);
			set => SetValue(ItemClickCommandProperty, value);
		}

		public static BindableProperty ItemClickCommandProperty =
			BindableProperty.Create("ItemClickCommand", typeof(ICommand), typeof(BetterListView));
	}
}
