/*
 * Content page that only loads its compiled XAML layout when constructed, with no further logic.
 */
namespace GarvaVia.CenterViews
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddReqestPhotos : ContentPage
    {
        public AddReqestPhotos(int Req_id)
        {
            InitializeComponent();
        }
    }
}
