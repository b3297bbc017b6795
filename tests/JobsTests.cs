using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AlmeRio.Mobile.Client.Models;
using AlmeRio.Mobile.Client.ViewModels.ViewUtils;
using AlmeRio.Mobile.Client.Views.ConstructionDiary;
using handyCubes.ViewModels;
using handyCubes.Views;
using handyCubes.Views.MainViewStructure;
using PhoneHost;
using Xamarin.Forms;
using Xunit;

namespace handyCubes.Tests
{
    /// <summary>
    /// The app on the stand-in phone against the stand-in web service, each test in a fresh data folder.
    /// </summary>
    public class JobsTests
    {
        static readonly string url;
        readonly List<string> log = new List<string>();

        static JobsTests()
        {
            // Port 0 makes the system pick a free port; the listener is stopped again so the
            // service can bind that port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            url = $"http://127.0.0.1:{((IPEndPoint)free.LocalEndpoint).Port}/";
            free.Stop();
            // The relative users file is read from the working directory; this static constructor
            // runs once, so all tests share the service and the platform.
            WebService.Service.Start(url, "users.json");
            Phone.Init();
        }

        public JobsTests()
        {
            // Log and Platform are static, so each test rebinds the log to its own list and undoes
            // the iOS switch of an earlier test.
            Phone.Log = log.Add;
            Phone.Platform = Device.Android;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
        }

        static Page Start(params string[] lines)
        {
            // Each call builds a new App; calls within one test share the data folder, so a second
            // start sees the saved settings.
            Phone.Start(new App());
            foreach (string line in lines)
                Phone.Input(line);
            return Application.Current.MainPage;
        }

        static Page LoggedIn() => Start("Url=" + url, "Benutzer=anna", "Passwort=bau2026", "Login");

        [Fact]
        public void StartShowsLoginPage()
        {
            Assert.IsType<LoginPage>(Start());
            Assert.True(File.Exists(Path.Combine(Environment.GetEnvironmentVariable("XDG_DATA_HOME"), "handyCubes.db3")));
        }

        [Fact]
        public void LoginOpensMainMenuAndSavesSettings()
        {
            var page = Assert.IsType<MasterDetailPage1>(LoggedIn());

            // The user image sits two levels below the header grid, whose labels read company
            // first, then name.
            var header = (Grid)page.Master.FindByName<Image>("UserImage").Parent.Parent;
            Assert.Equal(new[] { "Berger Hochbau GmbH", "Anna Berger" }, header.Children.OfType<Label>().Select(l => l.Text));
            var leftMenu = page.Master.FindByName<ListView>("LeftMenu");
            Assert.Equal(new[] { "Bautagebuch", "Nachrichten", "Einstellungen" }, ((List<MainMenuItem>)leftMenu.ItemsSource).Select(i => i.Caption));
            Assert.IsType<MainPage>(page.Detail);
            // A new view model loads the settings file, proving that Login saved the user name.
            Assert.Equal("anna", new LoginViewModel().ConnectionSettings.UserName);
            Assert.DoesNotContain(log, l => l.StartsWith("alert"));
        }

        [Fact]
        public void UserWithoutDataGetsMainMenuWithEmptyImage()
        {
            var page = Assert.IsType<MasterDetailPage1>(Start("Url=" + url, "Benutzer=gast", "Passwort=gast1", "Login"));
            var image = (StreamImageSource)page.Master.FindByName<Image>("UserImage").Source;
            // The image source is a stream that yields zero bytes rather than no source.
            Assert.Equal(0, image.Stream(CancellationToken.None).Result.Length);
        }

        [Theory]
        [InlineData("Passwort=falsch")]
        [InlineData("Url=")]
        public void RefusedLoginShowsTheReasonAndStays(string wrong)
        {
            // An empty Url makes the login fail before any request; a wrong password is refused by
            // the service. Either way exactly one alert follows with a non-empty reason and the
            // cancel text Schließen.
            Assert.IsType<LoginPage>(Start("Url=" + url, "Benutzer=anna", "Passwort=bau2026", wrong, "Login"));
            Assert.Matches(@"^alert: Login: \S.* \[Schließen\]$", Assert.Single(log, l => l.StartsWith("alert")));
        }

        [Fact]
        public void StayLoggedInLogsInOnAppearing()
        {
            // The label text toggles the checkbox beside it; the second start then opens the main
            // menu without typing anything.
            Start("Url=" + url, "Benutzer=anna", "Passwort=bau2026", "Angemeldet bleiben", "Login");
            Assert.IsType<MasterDetailPage1>(Start());
        }

        [Fact]
        public void MenuOpensTheChosenPageAndCloses()
        {
            var page = (MasterDetailPage1)LoggedIn();
            var rightMenu = page.Master.FindByName<ListView>("RightMenu");
            // Choosing a menu item must set Detail and also close the open Master.
            page.IsPresented = true;
            Phone.Input("Bautagebuch");

            Assert.Equal(new[] { "Erstellt Heute", "Erstellt Gestern" }, ((MainMenuItems)rightMenu.ItemsSource).Select(i => i.Caption));
            var diary = Assert.IsType<ConstructionDiaryPage>(page.Detail);
            Assert.False(page.IsPresented);
            Assert.Equal(5, diary.Children.Count);
            Assert.All(diary.Children, tab => Assert.NotNull(((StreamImageSource)tab.IconImageSource).Stream(CancellationToken.None).Result));

            Phone.Input("Einstellungen");
            Assert.Equal(new[] { "Ansicht", "Ausloggen" }, ((MainMenuItems)rightMenu.ItemsSource).Select(i => i.Caption));
            Assert.IsType<MasterDetailPage2>(page.Detail);
        }

        [Fact]
        public void MenuPageHasHamburgerIconOnIOS()
        {
            LoggedIn();
            // The icon is chosen when MainMenuPage is built: none on Android, a stream on iOS.
            Assert.Null(new MainMenuPage().IconImageSource);
            Phone.Platform = Device.iOS;
            var icon = (StreamImageSource)new MainMenuPage().IconImageSource;
            Assert.NotNull(icon.Stream(CancellationToken.None).Result);
        }

        [Fact]
        public void EverySeventhLogoTapAsksToReset()
        {
            Start();
            // Integer division: taps 1 to 6 expect no alert, 7 to 13 one, and 14 two.
            for (int tap = 1; tap <= 14; tap++)
            {
                Phone.Input("loginimage");
                Assert.Equal(tap / 7, log.Count(l => l == "alert: Warnung: Wollen sie alle App-Daten löschen? [Nein]"));
            }
        }

        [Fact]
        public void TappedItemRunsCommandAndClearsSelection()
        {
            var tapped = new List<object>();
            // Tapping index 0 runs the command with "Heute" and clears the selection; index 1
            // holds null, so the command is not run and the list holds only "Heute".
            var list = new BetterListView() { ItemsSource = new[] { "Heute", null }, ItemClickCommand = new Command(tapped.Add) };
            list.NotifyRowTapped(0, null);
            Assert.Null(list.SelectedItem);
            list.NotifyRowTapped(1, null);
            Assert.Equal(new object[] { "Heute" }, tapped);
        }
    }
}
