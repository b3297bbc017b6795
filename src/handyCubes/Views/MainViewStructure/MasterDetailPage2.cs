using Xamarin.Forms;

namespace handyCubes.Views.MainViewStructure
{
    public class MasterDetailPage2 : ContentPage
    {
        /// <summary>
        /// The running master-detail page, whose Detail the menu replaces.
        /// </summary>
        public static MasterDetailPage staticmasterdetail;
    }
}
