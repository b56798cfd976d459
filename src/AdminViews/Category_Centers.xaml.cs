/*
 * Shows the centers of one category in a list, fetched from the API with the category Id passed to
 * the constructor, and opens a CenterDetails page for the center the user selects. catId has to be
 * set before the first load starts, because LoadmyData builds its request from it. The same load
 * runs again on pull-to-refresh, and any failure there is shown in an alert.
 */
using GarvaVia.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarvaVia.AdminViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Category_Centers : ContentPage
    {
        public int catId;
        public Category_Centers(int Categ_id)
        {
            catId = Categ_id;
            InitializeComponent();
            // This call is not awaited, so an error from the first load is not caught here.
            LoadmyData();
        }

        private async void OnRefreshing(object sender, System.EventArgs e)
        {
            var listView = sender as ListView;
            listView.IsRefreshing = true;
            try
            {
                await LoadmyData();
            }
            catch (Exception)
            {
                await DisplayAlert("خطا", "حدث خطأ", "موافق");
            }
            await Task.Delay(2000);
            listView.IsRefreshing = false;
        }

        private async Task LoadmyData()
        {
            // For catId 5, this requests Centers/GetCategoryCenters/5 under the API base URL.
            string uri = publicValues.ApiUrl + "Centers/GetCategoryCenters/"+catId;

            HttpClient client = new HttpClient();
            var responseString = await client.GetStringAsync(uri);
            List<myCenter> datatest = JsonConvert.DeserializeObject<List<myCenter>>(responseString);
            // Each load replaces the list's items with the new response.
            datatestListView.ItemsSource = datatest;
        }

        private async void datatestListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var selectedItem = e.SelectedItem as myCenter;
            // The selected center's Id decides which details page opens.
            await Navigation.PushAsync(new CenterDetails(selectedItem.Id));
        }
    }
}
