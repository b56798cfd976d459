/*
 * Fetches the category list from the API and lays it out as a three-column grid of image-and-label
 * cells, where tapping a cell's image opens a Category_Centers page for that category's Id. The
 * constructor starts the first load without awaiting it. OnRefreshing reruns the same load from a
 * pull-to-refresh list and reports failures in an alert. A list selection handler offers the same
 * navigation for a selected myCategory.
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
	public partial class Categories : ContentPage
    {
        
        public Categories ()
		{
			InitializeComponent();
            // The returned task is not awaited, so the page appears before the grid is filled, and
            // an exception from this first load is not caught here.
            LoadmyData();
        }

        private async void OnRefreshing(object sender, System.EventArgs e)
        {
            // The sender must be a ListView for this handler to work.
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
            // The refresh indicator stays on for two more seconds after the load finishes or
            // fails.
            await Task.Delay(2000);
            listView.IsRefreshing = false;
        }

        /// <summary>
        /// this function for loading Categories and put every 3 Categories in one raw
        /// </summary>
        private async Task LoadmyData()
        {
            // If GetStringAsync throws on a network or HTTP error, it does so before the grid is
            // cleared, so the cells from the previous load stay visible.
            string uri = publicValues.ApiUrl + "Categories/";

            HttpClient client = new HttpClient();
                var responseString = await client.GetStringAsync(uri);
                List<myCategory> datatest = JsonConvert.DeserializeObject<List<myCategory>>(responseString);
            // Each call starts from an empty grid, so a second load replaces the cells and the
            // definitions of the first.
            CategoriesGrid.Children.Clear();
            CategoriesGrid.RowDefinitions.Clear();
            CategoriesGrid.ColumnDefinitions.Clear();
            // Only two rows and three columns are defined here, but cells past the second row are
            // still placed at their own row index.
            CategoriesGrid.RowDefinitions.Add(new RowDefinition());
            CategoriesGrid.RowDefinitions.Add(new RowDefinition());
            CategoriesGrid.ColumnDefinitions.Add(new ColumnDefinition());
            CategoriesGrid.ColumnDefinitions.Add(new ColumnDefinition());
            CategoriesGrid.ColumnDefinitions.Add(new ColumnDefinition());

            var i = 0;
            for (var line = 0; line < 10; line++)
            {
                for (int col = 0; col < 3; col++)
                {
                    // This break leaves only the column loop; the outer loop keeps running, but
                    // each later pass exits immediately.
                    if (i >= datatest.Count)
                    {
                        break;
                    }
                    else
                    {
                        // Category is declared inside the loop, so each tap handler below captures
                        // its own item.
                        myCategory Category = datatest[i];
                        i = i + 1;
                    // Every cell uses the same image file; only the label text differs from one
                    // category to the next.
                    Image img = new Image()
                    {
                        Source = new FileImageSource(){ File="person" },
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        HeightRequest = 100,
                        WidthRequest = 150,
                    };

                    Label lbl = new Label
                    {
                        Text = Category.Category1,
                        VerticalOptions = LayoutOptions.EndAndExpand,
                        HorizontalOptions = LayoutOptions.CenterAndExpand
                    };
                    // The recognizer is attached only to the image, so tapping the label does not
                    // navigate.
                    var tapGestureRecognizer = new TapGestureRecognizer();
                    tapGestureRecognizer.Tapped += async (s, e) => {
                        // handle the tap
                        await Navigation.PushAsync(new Category_Centers(Category.Id));
                    };
                    img.GestureRecognizers.Add(tapGestureRecognizer);

                    StackLayout st = new StackLayout
                    {
                        Orientation = StackOrientation.Vertical,
                        Children =
                    {
                        img,
                        lbl
                    }
                    };

                    CategoriesGrid.Children.Add(st, col, line);
                }
            }
            }
        }
        private async void datatestListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var selectedItem = e.SelectedItem as myCategory;
            // Opens the same page a grid tap opens, using the selected item's Id.
            await Navigation.PushAsync(new Category_Centers(selectedItem.Id));
        }
    }
}
