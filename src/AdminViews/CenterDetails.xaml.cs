/*
 * Shows one center's details, fetched from the web API, on a tabbed page of labels and a list of
 * its client users. The constructor starts the first load, and pulling to refresh the list calls
 * the same download again with the stored center id.
 */
using GarvaVia.Models;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace GarvaVia.AdminViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CenterDetails : TabbedPage
    {

        /// <summary>
        /// Kept so that a refresh reloads the same center the page was opened for.
        /// </summary>
        public int Center_id;
        public CenterDetails(int cen_id)
        {
            Center_id = cen_id;
            InitializeComponent();
            // Must follow InitializeComponent because the download writes to the named controls.
            // Constructors cannot await, so the page appears before the data arrives.
            DownloaddataAsync(cen_id);
        }

        async void OnRefreshing(object sender, EventArgs e)
        {
            // Assumes the event comes from a ListView.
            var listView = sender as ListView;
            listView.IsRefreshing = true;
            try
            {
                await DownloaddataAsync(Center_id);
            }
            catch (Exception)
            {
                await DisplayAlert("خطا", "حدث خطأ", "موافق");
            }
            // Keeps the refresh indicator up two more seconds, whether the load succeeded or
            // failed.
            await Task.Delay(2000);
            listView.IsRefreshing = false;
        }

        //Download Data
        private async Task DownloaddataAsync(int centId)
        {
            // Appends the id to the API base, so id 5 ends in "Centers/getAdmin_CenterDetails/5".
            string url = publicValues.ApiUrl + "Centers/getAdmin_CenterDetails/" + centId;
            var httpClient = new HttpClient();
            var content = await httpClient.GetStringAsync(url);
            var datalist = JsonConvert.DeserializeObject<Admin_CenterModel>(content);

            Center_Address.Text = datalist.myCenterDetails.Center_Address;
            center_Name.Text = datalist.myCenterDetails.center_Name;
            Center_Mobile.Text = datalist.myCenterDetails.Center_Mobile;
            Payment.Text = datalist.myCenterDetails.Payment;
            Responsible_Person.Text = datalist.myCenterDetails.Responsible_Person;

            Notes.Text = datalist.myCenterDetails.Notes;
            Status.Text = datalist.myCenterDetails.Status;
            // Dates and numbers use the default ToString, so their format follows the device
            // culture.
            Create_Date.Text = datalist.myCenterDetails.Create_Date.ToString();
            Total_Requests.Text = datalist.myCenterDetails.Total_Requests.ToString();
            Total_Paid.Text = datalist.myCenterDetails.Total_Paid.ToString();
            Remain.Text = datalist.myCenterDetails.Remain.ToString();

            // Replaces the whole user list on each load.
            CenterusersListview.ItemsSource = datalist.Cilent_Users_list;
        }



    }
}
