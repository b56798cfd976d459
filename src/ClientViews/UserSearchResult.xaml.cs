/*
 * Shows one request, identified by the number passed to the constructor, in a tabbed page. Its
 * status history goes into a list view and its details into labels, using two GET calls under the
 * shared API base address. The constructor stores the number and starts the load, and
 * pull-to-refresh repeats the load with that stored number.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarvaVia.ClientViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserSearchResult : TabbedPage
    {
        private String reqNum;

        public UserSearchResult(string req_number)
        {
            reqNum = req_number;
            InitializeComponent();
            // The load is started without awaiting, so the page can appear before any data
            // arrives.
            DownloaddataAsync(reqNum);

        }

        async void addClick(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new RequestsPage());
        }

        async void OnRefreshing(object sender, EventArgs e)
        {
            ListView listView = sender as ListView;

            // The spinner is set explicitly so it stays on while the reload runs and through the
            // fixed delay below, even when the load fails.
            listView.IsRefreshing = true;
            try
            {
                await DownloaddataAsync(reqNum);
            }
            catch (Exception)
            {
                // Any failure in either request or in parsing is reported in an alert here instead
                // of ending the refresh.
                await DisplayAlert("خطا", "حدث خطأ", "موافق");
            }

            await Task.Delay(2000);
            listView.IsRefreshing = false;
        }

        private async Task DownloaddataAsync(string reqestNum)
        {
            // Escaping keeps the number inside one path segment, and a null number becomes an
            // empty segment.
            string url = publicValues.ApiUrl + "Request_Status1/GetRequest_StatusByreqNum/" + Uri.EscapeDataString(reqestNum ?? string.Empty);

            HttpClient httpclient = new HttpClient();

            string st = await httpclient.GetStringAsync(url);

            List<Models.Client_myRequestStates> data =
                JsonConvert.DeserializeObject<List<Models.Client_myRequestStates>>(st);

            // Each load replaces the whole list rather than merging new entries.
            DataListView.ItemsSource = data;

            // The same request number is the key for the detail lookup, so both calls describe the
            // same request.
            String requestUrl = publicValues.ApiUrl + "usr/Getusr/" + Uri.EscapeDataString(reqestNum ?? string.Empty);
            HttpClient requestClient = new HttpClient();
            var cont = JsonConvert.DeserializeObject<Models.client_MyRequest>(await requestClient.GetStringAsync(requestUrl));
            Request_Number.Text = cont.Request_Number;
            Requested_Service_ID.Text = cont.Requested_Service_ID.ToString();
            Requested_Service_Name.Text = cont.Requested_Service_Name;
            Request_Current_Status.Text = cont.Request_Current_Status;
            Center_Name.Text = cont.center_Name;
            Request_Create_Date.Text = cont.Request_Create_Date.ToString();
            ClientName.Text = cont.ClientName;
        }
    }
}
