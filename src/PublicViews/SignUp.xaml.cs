/*
 * Sign-up page that checks that all five entry fields are filled and that both password entries
 * match. It then posts a NewUser as UTF-8 JSON to usr/PostUsr/ under publicValues.ApiUrl. Each
 * failure path shows an alert and returns, and a success opens the login page modally.
 * Handle_Clicked opens the same login page without posting anything.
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
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class SignUp : ContentPage
	{
		public SignUp ()
		{
			InitializeComponent ();
		}

		async void Button_Clicked (object sender, System.EventArgs e)
		{
            if (string.IsNullOrEmpty(userName.Text) || string.IsNullOrEmpty(userMobile.Text) || string.IsNullOrEmpty(userEmail.Text)
                || string.IsNullOrEmpty(userPassword.Text) || string.IsNullOrEmpty(confirmPassword.Text))
            {
                await DisplayAlert("خطأ", "الرجاء ادخال كافة الحقول", "موافق");
                return;
            }
            // This check runs only once every field is non-empty, and the string comparison is
            // ordinal and case-sensitive.
            if (userPassword.Text != confirmPassword.Text)
            {
                await DisplayAlert("خطأ", "كلمة المرور غير متطابقة", "موافق");
                return;
            }

            // The confirmPassword entry is not copied, so only these four fields are serialized.
            NewUser user = new NewUser();
            user.Name = userName.Text;
            user.Mobile = userMobile.Text;
            user.Email = userEmail.Text;
            user.Password = userPassword.Text;

            HttpClient httpClient = new HttpClient();
            HttpContent content = new StringContent(JsonConvert.SerializeObject(user), Encoding.UTF8, "application/json");
            HttpResponseMessage response;
            // Only exceptions thrown by PostAsync end up here; a non-success status code does not
            // throw and is handled below.
            try
            {
                response = await httpClient.PostAsync(publicValues.ApiUrl + "usr/PostUsr/", content);
            }
            catch (Exception)
            {
                await DisplayAlert("خطا", "حدث خطأ", "موافق");
                return;
            }
            // 200 saves the account as a client, 403 means the email has an account already.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                await DisplayAlert("رسالة", "تم الحفظ بنجاح", "موافق");
                // The sign-up page stays beneath the login page on the modal stack.
                await Navigation.PushModalAsync(new LoginUserPg());
            }
            else if (response.StatusCode == HttpStatusCode.Forbidden)
            {
                await DisplayAlert("خطا", "هذا البريد موجود من قبل", "موافق");
            }
            else
            {
                // Any status other than 200 or 403 gets this generic alert.
                await DisplayAlert("خطا", "حدث خطأ", "موافق");
            }
        }

        async void Handle_Clicked(object sender, System.EventArgs e)
        {
            await Navigation.PushModalAsync(new LoginUserPg());
        }
        
	}
}
