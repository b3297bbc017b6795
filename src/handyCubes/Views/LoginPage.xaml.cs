/*
 * Login screen that binds a new LoginViewModel, logs in automatically on each appearance when
 * StayLogged is set, and on button tap calls App.Login, then either swaps the app's main page to
 * MasterDetailPage1 or shows the returned message.
 */
using handyCubes.Views.MainViewStructure;
using System;
using handyCubes.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace handyCubes.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        LoginViewModel viewModel;
        public LoginPage()
        {
            InitializeComponent();

            viewModel = new LoginViewModel();
            BindingContext = this.viewModel;

        }
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Auto-login failure is silent here; the out message is discarded.
            if (viewModel.ConnectionSettings.StayLogged)
            {
                string message = string.Empty;
                if (App.Login(this.viewModel.ConnectionSettings, out message))
                    Application.Current.MainPage = new MasterDetailPage1();
            }
        }
        async void Button_ClickedAsync(object sender, EventArgs e)
        {
            // IsBusy stays true through both rotations (about 750 ms) and the login call, then is
            // cleared either way.
            viewModel.IsBusy = true;
            await loginButton.RotateTo(20, 250);
            await loginButton.RotateTo(0, 500, Easing.SpringOut);
            string message = string.Empty;
            if (App.Login(this.viewModel.ConnectionSettings, out message))
                Application.Current.MainPage = new MasterDetailPage1();
            else
                await DisplayAlert("Login", message, "Schließen");
            viewModel.IsBusy = false;
        }

        private int imageclicked;
        void Image_Tapped(object sender, EventArgs e)
        {
            imageclicked += 1;
            // Resetting at seven means the prompt appears on every seventh tap.
            if (imageclicked == 7)
            {
                imageclicked = 0;
                DisplayAlert("Warnung", "Wollen sie alle App-Daten löschen?", "Ja", "Nein");
            }
        }
    }
}
