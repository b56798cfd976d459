/*
 * Fetches the current user's center requests from the API and shows them in a list. The first
 * record supplies the center name and the shared centId. Pull-to-refresh reruns the same download,
 * and picking an item opens a details page for that request's Id.
 */
using GarvaVia.Models;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;

namespace GarvaVia.CenterViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CenterMyRequests : ContentPage
    {
       
        /// <summary>
        /// Read once when the page is built, so every later refresh uses the same user name in the
        /// URL.
        /// </summary>
        public string myUserName = publicValues.getmyCurrent_user_Name();
        public CenterMyRequests()
		{
			InitializeComponent ();
            // Not awaited, so the page shows before the list fills.
            DownloaddataAsync();
        }
        private async void OnRefreshing(object sender, EventArgs e)
        {
            ListView listView = sender as ListView;
            listView.IsRefreshing = true;
            try
            {
                await DownloaddataAsync();
            }
            catch (Exception)
            {
                await DisplayAlert("خطا", "حدث خطأ", "موافق");
            }
            // Keeps the refresh spinner up for two seconds after each load attempt.
            await Task.Delay(2000);
            listView.IsRefreshing = false;
        }
        private async Task DownloaddataAsync()
        {
            string url = publicValues.ApiUrl + "CenterReq/getmyCenterReq/" + myUserName;
            HttpClient client = new HttpClient();
            string response = await client.GetStringAsync(url);
            List<CenterRequest> centerrequests = JsonConvert.DeserializeObject<List<CenterRequest>>(response);
            // Center name and id come from the first entry. If its Id is 0, it is removed so it
            // does not appear in the list.
            centName.Text = centerrequests[0].CenterName;
            publicValues.CenterID = centerrequests[0].centId;
            if (centerrequests[0].Id == 0)
            {
                centerrequests.RemoveAt(0);
            }
            datatestListView.ItemsSource = centerrequests;
        }
        private async void datatestListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var request = e.SelectedItem as CenterRequest;
            // Only the Id is passed, and the details page loads the rest itself.
            await Navigation.PushAsync(new CenterRequestDetails(request.Id));
        }

    }
}
