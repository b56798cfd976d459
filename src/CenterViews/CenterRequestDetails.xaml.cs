/*
 * Shows one request's details in a tabbed page. The id given to the constructor is stored and used
 * to fetch the request's status history and its summary from the API, which fill a list and a set
 * of labels. The same load runs again when the list is pulled to refresh, and any failure there
 * shows an alert. Two buttons open pages for adding a comment or photos, each given the same id.
 */
using GarvaVia.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarvaVia.CenterViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CenterRequestDetails : TabbedPage
    {
        int MyId;
        public CenterRequestDetails(int id)
        {
            MyId = id;
            InitializeComponent();
            // The load is started without being awaited, so the page appears before the data
            // arrives.
            DownloaddataAsync(id);
        }
        private async void OnRefreshing(object sender, EventArgs e)
        {
            ListView listView = sender as ListView;
            listView.IsRefreshing = true;
            try
            {
                await DownloaddataAsync(MyId);
            }
            catch (Exception)
            {
                await DisplayAlert("خطا", "حدث خطأ", "موافق");
            }
            // Keeps the refresh spinner visible for two more seconds after success or failure.
            await Task.Delay(2000);
            listView.IsRefreshing = false;
        }
        private async Task DownloaddataAsync(int id)
        {
            string statesUrl = publicValues.ApiUrl + "Request_Status1/" + id;
            var client = new HttpClient();
            var statesJson = await client.GetStringAsync(statesUrl);
            var Details = JsonConvert.DeserializeObject<List<Client_myRequestStates>>(statesJson);
            // The list is bound before the second request, so if that request fails the list is
            // updated while the labels keep their old values.
            DataListView.ItemsSource = Details;

            string requestUrl = publicValues.ApiUrl + "ClintRequests1/" + id;
            var requestClient = new HttpClient();
            var requestJson = await requestClient.GetStringAsync(requestUrl);
            var DetailRequest = JsonConvert.DeserializeObject<client_MyRequest>(requestJson);
            
            Request_Number.Text = DetailRequest.Request_Number;
            Requested_Service_ID.Text = DetailRequest.Requested_Service_ID.ToString();
            Requested_Service_Name.Text = DetailRequest.Requested_Service_Name;
            Request_Current_Status.Text = DetailRequest.Request_Current_Status;
            Client_Name.Text = DetailRequest.ClientName;
            Request_Create_Date.Text = DetailRequest.Request_Create_Date.ToString();
        }
        private void ADDComment_Button_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new AddReqDetails(MyId));
        }
        private void ADDPhotos_Button_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new AddReqestPhotos(MyId));
        }
    }
}
