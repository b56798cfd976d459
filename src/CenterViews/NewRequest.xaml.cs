/*
 * Lets a center choose one of its services and send a request for a named client to the web API.
 * When the page is built, and on pull-to-refresh, it downloads the center's services by user name,
 * loads them into the services selector and preselects the first one. When a service is chosen,
 * its id is copied as text into srv_Id, and the add button parses it back from there when it
 * posts. A successful post swaps the main page for CenterMaster.
 */
using GarvaVia.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarvaVia.CenterViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewRequest : ContentPage
    {
        public List<center_ServicesList> myList;
        /// <summary>
        /// Read once when the page is created, so the service URL keeps this name even if the
        /// current user changes later.
        /// </summary>
        public string user_name = publicValues.Current_user_Name;
        public NewRequest()
        {
            InitializeComponent();
            // This call is not awaited, so the page can appear before the services list has
            // arrived.
            downloadData();

        }
        async void OnRefreshing(object sender, EventArgs e)
        {

            var listView = sender as ListView;
            listView.IsRefreshing = true;

            try
            {
                await downloadData();
            }
            catch (Exception)
            {
                await DisplayAlert("خطا", "حدث خطأ", "موافق");
            }
            // Keeps the refresh spinner visible for two more seconds after the download ends,
            // whether it worked or failed.
            await Task.Delay(2000);
            listView.IsRefreshing = false;
        }


        async Task downloadData()
        {

        
            string url = publicValues.ApiUrl + "Services/GetmyServices/" + user_name;

            centerUserName.Text = user_name;
            HttpClient http = new HttpClient();

            var load_data = await http.GetStringAsync(url);
            var get_load_data = JsonConvert.DeserializeObject<List<center_ServicesList>>(load_data);

            // Builds new items holding only id and service from each downloaded entry; any other
            // fields keep their default values.
            myList = get_load_data.Select(l => new center_ServicesList
            {
                id = l.id,
                service = l.service,
            }).ToList();

            servicesSelect.ItemsSource = myList;
            // On an empty list FirstOrDefault gives null, so nothing is selected and
            // BTN_AddRequest_Clicked stops with its missing-fields alert.
            servicesSelect.SelectedItem = myList.FirstOrDefault();
        }

        void onIndexPickerChanged(object sender, EventArgs e)
        {
            int srv_IndexValue = ((sender as Picker).SelectedItem as center_ServicesList).id;
            srv_Id.Text = srv_IndexValue.ToString();
        }



        async void BTN_AddRequest_Clicked(object sender, EventArgs e)
        {
            // No service is chosen before the services list has come, or where the center has none.
            if (servicesSelect.SelectedItem == null)
            {
                await DisplayAlert("خطأ", "الرجاء ادخال كافة الحقول", "موافق");
                return;
            }

            CenterAddRequest centerRequest = new CenterAddRequest();

            centerRequest.center_Name = centerUserName.Text;
            centerRequest.ClientName = clientName.Text;
            // Relies on srv_Id holding the id text written by onIndexPickerChanged.
            centerRequest.Requested_Service_ID = int.Parse(srv_Id.Text);
            centerRequest.Requested_Service_Name = (servicesSelect.SelectedItem as center_ServicesList).service;





            string postUrl = publicValues.ApiUrl + "Services/Postrequest/";
            HttpClient httpClient = new HttpClient();
            var json = JsonConvert.SerializeObject(centerRequest);
            HttpContent content = new StringContent(json, Encoding.UTF8, "application/json");

            HttpResponseMessage res;
            try
            {
                res = await httpClient.PostAsync(postUrl, content);
            }
            catch (Exception)
            {
                await DisplayAlert("خطا", "حدث خطأ", "موافق");
                return;
            }

            // Only 200 counts as saved. 304 NotModified means the request was not sent, and any
            // other status shows the general error.
            if (res.StatusCode == System.Net.HttpStatusCode.OK)
            {
                //insert Successefully
                await DisplayAlert("رسالة", "تم حفظ الحاله بنجاح", "موافق");
                // Replaces the whole root page, passing the center name to CenterMaster.
                Application.Current.MainPage = new CenterMaster(centerRequest.center_Name);
            }
            else if (res.StatusCode == System.Net.HttpStatusCode.NotModified)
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
