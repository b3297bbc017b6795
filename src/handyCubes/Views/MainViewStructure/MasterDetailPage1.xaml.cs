using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace handyCubes.Views.MainViewStructure
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterDetailPage1 : MasterDetailPage
    {
        /// <summary>
        /// The menu (MainMenuPage) closes this page's Master and replaces its Detail.
        /// </summary>
        public MasterDetailPage1()
        {
            InitializeComponent();
            App.MainMenu = this;
            MasterDetailPage2.staticmasterdetail = this;
        }
    }
}
