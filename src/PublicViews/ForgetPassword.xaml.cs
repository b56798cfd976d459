using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarvaVia.PublicViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgetPassword : ContentPage
    {
        public ForgetPassword()
        {
            InitializeComponent();
        }

        private async void Login_Clicked(object sender, EventArgs e)
        {
            // A new login page is pushed modally on top of this one, so the modal stack grows on
            // each round trip.
            await Navigation.PushModalAsync(new PublicViews.LoginUserPg());
        }

        private void SendPass_Button_Clicked(object sender, EventArgs e)
        {
            // The alert is not awaited, so the handler returns while it is still open.
            DisplayAlert("رساله", "تم ارسال الباسوورد الي ايميلك", "اوك");
        }
    }
}
