/*
 * Content page whose layout and controls are defined entirely in its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarvaVia.AdminViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdminHome : ContentPage
    {
        public AdminHome()
        {
            // Builds the controls that the XAML declares.
            InitializeComponent();
        }
    }
}
