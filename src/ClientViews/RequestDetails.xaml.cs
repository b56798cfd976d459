/*
 * Displays one client request as a tabbed page, filling a status-history list and a set of detail
 * labels from two API calls keyed by the same id. The constructor starts the load without awaiting
 * it, and pull-to-refresh repeats the load, showing an alert if it fails.
 */
using GarvaVia.Models;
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
    public partial class RequestDetails : TabbedPage
    {
        /// <summary>
        /// Kept so that a refresh reloads the request the page was opened with.
        /// </summary>
        private int MyId;

        public RequestDetails(int id)
        {
            MyId = id;
            // Must run before the download, which writes into DataListView and labels that this
            // call creates.
            InitializeComponent();
            DownloaddataAsync(id);
        }
        async void OnRefreshing(object sender, EventArgs e)
        {
            ListView lv = (ListView)sender;
            lv.IsRefreshing = true;  // can also be done in XAML as IsRefreshing="True"
            try
            {
                await DownloaddataAsync(MyId);
            }
            catch (Exception)
            {
                await DisplayAlert("خطا", "حدث خطأ", "موافق");
            }
            
            // The spinner stays two more seconds after both success and failure.
            await Task.Delay(2000); // simulate longer request
            lv.IsRefreshing = false;
        }

        /// <summary>
        /// The status list is fetched and shown before the details request starts, so if the second
        /// call fails the list is new but the labels keep their earlier text.
        /// </summary>
        async Task DownloaddataAsync(int id)
        {
            var statesUrl = publicValues.ApiUrl + "Request_Status1/" + id;
            var statesClient = new HttpClient();
            String statesJson = await statesClient.GetStringAsync(statesUrl);
            var states = JsonConvert.DeserializeObject<List<Client_myRequestStates>>(statesJson);

            DataListView.ItemsSource = states;

            var curl = publicValues.ApiUrl + "ClintRequests1/" + id;
            var client = new HttpClient();
            String json = await client.GetStringAsync(curl);
            var data = JsonConvert.DeserializeObject<client_MyRequest>(json);

            Request_Number.Text = data.Request_Number;
            Requested_Service_ID.Text = data.Requested_Service_ID.ToString();
            Requested_Service_Name.Text = data.Requested_Service_Name;
            Request_Current_Status.Text = data.Request_Current_Status;
            Center_Name.Text = data.center_Name;
            Request_Create_Date.Text = data.Request_Create_Date.ToString();

        }
        
    }
}
