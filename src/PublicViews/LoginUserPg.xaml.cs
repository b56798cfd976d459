/*
 * Logs a user in by posting the typed name and password as a LoginValid JSON body to the Logs/
 * endpoint. It routes on the response's reason phrase, not its status code: each recognised phrase
 * opens a different master page modally, "false" reports wrong credentials, and anything else
 * shows a generic error. Two other buttons open the sign-up and forgotten-password pages modally.
 */
using GarvaVia.AdminViews;
using GarvaVia.CenterViews;
using GarvaVia.ClientViews;
using GarvaVia.Models;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarvaVia.PublicViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginUserPg : ContentPage
    {
        public LoginUserPg()
        {
            InitializeComponent();
        }

        private async void BTNLogin_Clicked(object sender, EventArgs e)
        {

            var name = clientName.Text;
            var password = clientPass.Text;
            string URL = publicValues.ApiUrl + "Logs/";

            var loginValid = new LoginValid();
            // The name field fills Email, the same member the password-reset page fills with the
            // typed email.
            loginValid.Email = name;
            loginValid.Password = password;
            var httpClient = new HttpClient();
            var httpContent = new StringContent(JsonConvert.SerializeObject(loginValid),
            Encoding.UTF8, "application/json");

            HttpResponseMessage httpResponseMessage;
            try
            {
                httpResponseMessage = await httpClient.PostAsync(URL, httpContent);
            }
            catch (Exception)
            {
                await DisplayAlert("تنبيه", "هناك خطأ ما", "اوك");
                return;
            }
            // The comparisons below are exact and case-sensitive, so a null phrase or one that
            // differs only in letter case gets the generic alert.
            var Messagecheck = httpResponseMessage.ReasonPhrase;
            
            if(Messagecheck == "Clients")
            {
                // CenterMaster here and ClientMaster below both receive the typed name, while
                // AdminMaster takes no arguments.
                await Navigation.PushModalAsync(new CenterMaster(name));
            }
            else if(Messagecheck == "BriterenRoly")
            {
                await Navigation.PushModalAsync(new AdminMaster());
            }
            else if(Messagecheck == "CenterUsers")
            {
                await Navigation.PushModalAsync(new ClientMaster(name));
            }
            else if(Messagecheck == "false")
            {
                await DisplayAlert("تنبيه", "الاسم او كلمة المرور خاطئه", "اوك");
            }
            else
            {
                await DisplayAlert("تنبيه", "هناك خطأ ما", "اوك");
            }
            

        }

        

        private async void SignUp_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new SignUp());
        }

        private async void Forget_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new ForgetPassword());
        }
    }
}
