using AlmeRio.Mobile.Web;

namespace handyCubes.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        /// <summary>
        /// The settings saved at the last login attempt, empty ones on a first start.
        /// </summary>
        public WebServiceConnectionSettings ConnectionSettings { get; set; } = SharedPrefs.Load();
    }
}
