/*
 * Code-behind for a tabbed page whose layout and tabs come from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeRio.Mobile.Client.Views.ConstructionDiary
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ConstructionDiaryPage : TabbedPage
	{
		public ConstructionDiaryPage()
		{
			InitializeComponent();
		}
	}
}
