/*
 * Fetches the current user's client requests from the API as JSON, shows them in a list, reloads
 * them on pull-to-refresh and opens a details page for the tapped request.
 */
using GarvaVia.Models;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarvaVia.ClientViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequestsPage : ContentPage
    {
       /// <summary>
       /// Read once when the page is created, so every later refresh queries the same user.
       /// </summary>
       public string username = publicValues.getmyCurrent_user_Name();

        public RequestsPage()
        {
            InitializeComponent();

            // Not awaited, so the constructor returns before the list is filled.
            DownloaddataAsync();
        }

        private async void addClick(object sender, EventArgs e)
        {
            // Opens a fresh instance of this same page as a modal.
            await Navigation.PushModalAsync(new RequestsPage());
        }

        private async void OnRefreshing(object sender, EventArgs e)
        {
            ListView listView = (ListView)sender;
            listView.IsRefreshing = true;

            try
            {
                await DownloaddataAsync();
            }
            catch (Exception)
            {
                await DisplayAlert("خطا", "حدث خطأ", "موافق");
            }

            //Stop the Refreshing indicator
            await Task.Delay(2000);
            listView.IsRefreshing = false;
        }

        async Task DownloaddataAsync()
        {
            // The user name is appended as the final path segment.
            string url = publicValues.ApiUrl + "ClintRequests1/getmyClintReques/"+username;

            var http = new HttpClient();
            var response = await http.GetStringAsync(url);
            var result = JsonConvert.DeserializeObject<System.Collections.Generic.List<ClientRequest>>(response);
            datatestListView.ItemsSource = result;
        }

        async void datatestListView_ItemSelected(System.Object sender, SelectedItemChangedEventArgs e)
        {
            var subject = e.SelectedItem as ClientRequest;
            // Null when the selection is cleared, so nothing is opened.
            if (subject == null)
                return;
            await Navigation.PushAsync(new RequestDetails(subject.Id));
        }
    }
}
