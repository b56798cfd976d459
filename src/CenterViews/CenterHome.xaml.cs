/*
 * Content page that only builds its compiled XAML layout on construction.
 */
namespace GarvaVia.CenterViews
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CenterHome : ContentPage
    {
        public CenterHome()
        {
            InitializeComponent();
        }
    }
}
