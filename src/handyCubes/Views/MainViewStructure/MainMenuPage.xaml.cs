/*
 * Sets up the side menu page: a new MainMenuViewModel becomes the binding context, the user image
 * is read from a byte stream, and iOS gets a resource icon on the toolbar. Picking an entry
 * captioned "Bautagebuch" or "Einstellungen" hands its sub-items to the view model, replaces the
 * detail page of MasterDetailPage2.staticmasterdetail and closes the menu.
 */
using System.IO;
using AlmeRio.Mobile.Client.Models;
using AlmeRio.Mobile.Client.ViewModels;
using AlmeRio.Mobile.Client.Views;
using AlmeRio.Mobile.Client.Views.ConstructionDiary;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace handyCubes.Views.MainViewStructure
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainMenuPage : ContentPage
    {
        MainMenuViewModel viewModel { get; set; }

        public MainMenuPage()
        {
            InitializeComponent();
            // Created before the image source is set, since that factory reads viewModel.CubeUser.
            viewModel = new MainMenuViewModel();
            BindingContext = this.viewModel;
            // The factory runs on each load, so every load gets a fresh stream over
            // CubeUser.Image; without a user or an image the stream is empty.
            UserImage.Source = ImageSource.FromStream(() => new MemoryStream(viewModel.CubeUser?.Image ?? new byte[0]));
            if (Device.RuntimePlatform == Device.iOS)
            toolbar.IconImageSource = ImageSource.FromResource("AlmeRio.Mobile.Client.Resources.Png.hamburger.png");
            LeftMenu.ItemSelected += ListView_ItemSelected;
        }

        public void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as MainMenuItem;
            // A cleared selection or an item of another type arrives here as null and is ignored.
            if (item == null)
                return;

            // Captions must match exactly; any other caption leaves the detail page unchanged and
            // the menu open.
            if (item.Caption == "Bautagebuch")
            {
                viewModel.SetSubItems = item.SubItems;
                MasterDetailPage2.staticmasterdetail.Detail = new ConstructionDiaryPage();
                App.MainMenu.IsPresented = false;
            }
            if (item.Caption == "Einstellungen")
            {
                viewModel.SetSubItems = item.SubItems;
                MasterDetailPage2.staticmasterdetail.Detail = new MasterDetailPage2();
                App.MainMenu.IsPresented = false;
            }
        }
    }
}
