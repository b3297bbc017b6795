using handyCubes.ViewModels;
using handyCubes.Views;
using AlmeRio.Mobile.Client.Sqlite;
using AlmeRio.Mobile.Web;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace handyCubes
{
    public partial class App : Application
    {
        /// <summary>
        /// Replaced on every Login call, so any code holding the client sees the last attempt's
        /// settings, even a failed one.
        /// </summary>
        public static JsonApiClient apiClient;

        private static SQliteManager sqliteManager;

        public static MasterDetailPage MainMenu;
        public App() 
        {
            InitializeComponent();

            // initialize the db
            sqliteManager = new SQliteManager();

            // The app always opens on the login page; MainPage is not used as the start page.
            MainPage = new LoginPage();
        }

        // simple property to access the sqlitemanager on any form or user control easily.
        public static SQliteManager SQliteManager
        {
            get
            {
                return sqliteManager;
            }
        }

        protected override void OnStart()
        {
        }
        protected override void OnSleep()
        {
        }
        protected override void OnResume()
        {
        }

        /// <summary>
        /// Never throws for a failed login call: the exception message comes back in errorMessage,
        /// empty when none was thrown.
        /// </summary>
        public static bool Login(WebServiceConnectionSettings settings, out String errorMessage)
        {
            App.apiClient = new JsonApiClient(settings);
            bool loggedInSuccessfully = false;

            //initialize the error message to an empty string
            errorMessage = string.Empty;
            
            try
            {
                // call the login method inside the service agent
                loggedInSuccessfully = apiClient.Login();
            }
            catch (Exception ex)
            {
                //make sure you return false
                loggedInSuccessfully = false;
                // include the error message so we know what happend
                errorMessage = ex.Message;
            }
            // Runs whether or not the login succeeded, so settings that failed are still stored
            // for next time.
            SharedPrefs.Save(settings);
            return loggedInSuccessfully;
        }
    }
}
