/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarvaVia.ClientViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Client_myProfile : ContentPage
    {
               
        
        public Client_myProfile()
        {
            // Builds the XAML-declared controls; named elements are unusable until this call
            // returns.
            InitializeComponent();
        }
    }


     
}
