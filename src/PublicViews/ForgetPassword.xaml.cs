/*
 * Asks the API to mail a user's password. The email typed into the page is wrapped in a LoginValid
 * object and posted as JSON, and the response status chooses which alert appears. A separate
 * handler opens the login page modally.
 */
using GarvaVia.Models;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Text;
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
            await Navigation.PushModalAsync(new PublicViews.LoginUserPg());
        }

        private async void SendPass_Button_Clicked(object sender, EventArgs e)
        {
            // Only Email is set here, so the other LoginValid members keep their default values in
            // the serialized body.
            var loginValid = new LoginValid();
            loginValid.Email = userEmail.Text;
            var httpClient = new HttpClient();
            var httpContent = new StringContent(JsonConvert.SerializeObject(loginValid), Encoding.UTF8, "application/json");

            // The API mails the password where an account has this email, and answers 404 where none has.
            HttpResponseMessage response;
            try
            {
                // A network failure throws here instead of returning a status, so the catch shows
                // the generic alert and returns before response is read.
                response = await httpClient.PostAsync(publicValues.ApiUrl + "usr/SendPass/", httpContent);
            }
            catch (Exception)
            {
                await DisplayAlert("تنبيه", "هناك خطأ ما", "اوك");
                return;
            }
            if (response.StatusCode == HttpStatusCode.OK)
            {
                await DisplayAlert("رساله", "تم ارسال الباسوورد الي ايميلك", "اوك");
            }
            else if (response.StatusCode == HttpStatusCode.NotFound)
            {
                await DisplayAlert("تنبيه", "هذا البريد غير مسجل", "اوك");
            }
            else
            {
                // Any status other than 200 or 404, such as a server error, gets the same generic
                // alert as a failed request.
                await DisplayAlert("تنبيه", "هناك خطأ ما", "اوك");
            }
        }
    }
}
