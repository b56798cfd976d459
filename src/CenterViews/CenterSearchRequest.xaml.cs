/*
 * Looks up a request by the number typed into the search box: it queries the API, reads the reply
 * as a single integer, and opens a details page for that value when it is nonzero, otherwise it
 * shows an alert.
 */
using GarvaVia.Models;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarvaVia.CenterViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CenterSearchRequest : ContentPage
    {
        public CenterSearchRequest()
        {
            InitializeComponent();
        }
        private async void Request_SearchButtonPressed(object sender, EventArgs e)
        {
            string n = req_srch.Text;
            string url = publicValues.ApiUrl + "Request_Status1/GetRequest_Num/" + n;

            HttpClient client = new HttpClient();
            string response;
            try
            {
                // Any failure here, such as a network error or a non-success status, shows an
                // alert and ends the handler.
                response = await client.GetStringAsync(url);
            }
            catch (Exception)
            {
                await DisplayAlert("خطا", "حدث خطأ", "موافق");
                return;
            }
            // The reply must be a bare JSON integer, and zero means no request matched.
            var results = JsonConvert.DeserializeObject<int>(response);

            if (results != 0)
            {
                // The details page receives the integer from the server, not the typed text.
                await Navigation.PushAsync(new CenterRequestDetails(results));
            }

            else
            {
                await DisplayAlert("رساله", "لايوجد طلب بهذا الرقم", "موافق");
            }

        }
    }
}
