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
        /// <summary>
        /// Page for one request: main details tab plus a status-history tab; id selects both
        /// web-service lookups.
        /// </summary>
        public CenterRequestDetails(int id)
        {
            // Kept so refresh and the add screens reuse the same request id.
            MyId = id;
            InitializeComponent();
            // Not awaited, so the page shows before data arrives and a failed download is not
            // observed here.
            DownloaddataAsync(id);
        }
        private async void OnRefreshing(object sender, EventArgs e)
        {
            // Assumes only the ListView raises this event; any other sender gives null here.
            ListView Send = sender as ListView;
            Send.IsRefreshing = true;
            try
            {
                await DownloaddataAsync(MyId);
            }
            catch (Exception)
            {
                await DisplayAlert("خطا", "حدث خطأ", "موافق");
            }
            // Keeps the refresh spinner visible at least two seconds after data has loaded.
            await Task.Delay(2000);
            Send.IsRefreshing = false;
        }
        private async Task DownloaddataAsync(int id)
        {
            // History list loads first; if this request fails, the detail labels below are not
            // filled either.
            string myIpV4 = publicValues.ApiUrl + "Request_Status1/" + id;
            var client = new HttpClient();
            var thString = await client.GetStringAsync(myIpV4);
            var Details = JsonConvert.DeserializeObject<List<Client_myRequestStates>>(thString);
            DataListView.ItemsSource = Details;

            string myIpV44 = publicValues.ApiUrl + "ClintRequests1/" + id;
            var client1 = new HttpClient();
            var thString1 = await client1.GetStringAsync(myIpV44);
            var DetailRequest = JsonConvert.DeserializeObject<client_MyRequest>(thString1);
            
            Request_Number.Text = DetailRequest.Request_Number;
            Requested_Service_ID.Text = DetailRequest.Requested_Service_ID.ToString();
            Requested_Service_Name.Text = DetailRequest.Requested_Service_Name;
            Request_Current_Status.Text = DetailRequest.Request_Current_Status;
            Clint_Name.Text = DetailRequest.ClientName;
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
