/*
 * Starts the app with the search page from PublicViews as its main page; the start, sleep and
 * resume hooks are empty, and MainPage only loads its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarvaVia
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            MainPage = new PublicViews.searchPage();
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }

    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
