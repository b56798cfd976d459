using GarvaVia.ClientViews;
using GarvaVia.Models;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarvaVia.PublicViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class searchPage : ContentPage
    {
        private readonly string ListsUrl = publicValues.ApiUrl + "usr/GetMylists/";
        public searchPage()
        {
            InitializeComponent();
            // The returned task is not awaited, so the constructor returns before the lists are
            // filled.
            DownloaddataAsync();

        }

        // refreshing
        private async void OnRefreshing(object sender, EventArgs e)
        {
            var listView = sender as ListView;
            listView.IsRefreshing = true;
            try
            {
                await DownloaddataAsync();
            }
            catch (Exception)
            {
                await DisplayAlert("خطا", "حدث خطأ", "موافق");
            }
            // Keeps the refresh spinner visible for two seconds after the download finishes or the
            // alert is dismissed.
            await Task.Delay(2000);
            listView.IsRefreshing = false;
        }
        /// <summary>
        /// Fetch the useful links from the API and show them in the list.
        /// </summary>
        /// <returns></returns>
        async Task DownloaddataAsync()
        {
            var httpclient = new HttpClient();

            //download data from the url
            var downloadString = await httpclient.GetStringAsync(ListsUrl);
            // The JSON must map onto Services_Links_lists, whose myLinks and KhadmatList
            // collections feed the two list views.
            var myLists = JsonConvert.DeserializeObject<Services_Links_lists>(downloadString);

            //bind it to the list view
            LinksList.ItemsSource = myLists.myLinks;
            ServicesList.ItemsSource = myLists.KhadmatList;
        }
        private void SearchBar_SearchButtonPressed(object sender, EventArgs e)
        {
            // The text typed in the search bar is passed unchanged to UserSearchResult.
            string reqNumber = BTNSearchByService.Text;
            Navigation.PushModalAsync(new UserSearchResult(reqNumber));

        }

        private void LoginUser(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(new LoginUserPg());
        }




        /// <summary>
        /// go to selected service page to track the order
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ServicesList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as Khadmat;
            if (item == null)
                return;
            Device.OpenUri(new Uri("https://" + item.Khedma_url));
        }

        private void LinksList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as Link;
            if (item == null)
                return;
            Device.OpenUri(new Uri("https://" + item.Link_URL));
        }
    }
}
