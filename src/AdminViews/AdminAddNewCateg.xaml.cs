/*
 * Admin page that reads category text, status and notes from three input fields, stamps them with
 * the device's local time, and posts them as JSON to the API's Categories endpoint. It reports the
 * result to the user through alerts.
 */
using GarvaVia.Models;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarvaVia.AdminViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdminAddNewCateg : ContentPage
    {
        public AdminAddNewCateg()
        {
            InitializeComponent();

        }




        private async void BTN_AddCategory_Clicked(object sender, EventArgs e)
        {
            myCategory category = new myCategory();
            category.Category1 = Category.Text;
            category.Status = Status.Text;
            category.Notes = Notes.Text;
            category.Create_Date = DateTime.Now;
            // ApiUrl is joined by plain string concatenation, so it must already end with a slash
            // for the path to join correctly.
            var uri = new Uri(publicValues.ApiUrl + "Categories/");
            HttpClient httpClient = new HttpClient();
            HttpContent content = new StringContent(JsonConvert.SerializeObject(category), Encoding.UTF8, "application/json");

            HttpResponseMessage response;
            // Because the handler is async void, a failed send is caught here. It shows an alert
            // and returns, so the unassigned response is never read.
            try
            {
                response = await httpClient.PostAsync(uri, content);
            }
            catch (Exception)
            {
                await DisplayAlert("خطا", "حدث خطأ", "موافق");
                return;
            }
            // Only 200 counts as success. Other success codes, such as 201, fall through to the
            // generic error alert.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                await DisplayAlert("رسالة", "تم الحفظ بنجاح", "موافق");
                // Replaces the whole navigation root with AdminMaster instead of popping this
                // page.
                Application.Current.MainPage = new AdminMaster();
            }
            else if (response.StatusCode == HttpStatusCode.Forbidden)
            {
                // 403 and 304 each get their own message. Any other status ends in the same alert
                // as a thrown exception.
                await DisplayAlert("خطا", "هذا البريد موجود من قبل", "موافق");
            }
            else if (response.StatusCode == HttpStatusCode.NotModified)
            {
                await DisplayAlert("خطا", "لم يتم ارسال الطلب", "موافق");
            }
            else
            {
                await DisplayAlert("خطا", "حدث خطأ", "موافق");
            }


        }



    }
}
