/*
 * Builds the center-side navigation drawer: the constructor records the user name in shared state,
 * fills the drawer with six entries that pair a title and icon with a page type, and opens the
 * home page as the detail. Picking an entry builds a new instance of its page type by reflection
 * and shows it in a fresh navigation stack, except log-out, which swaps the app's main page. The
 * selection is cleared after each pick so the same entry can be chosen again.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;

using GarvaVia.MenuItems;
using GarvaVia.PublicViews;

namespace GarvaVia.CenterViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CenterMaster : MasterDetailPage
    {
        public List<CenterMasterPageItem> MenuList { get; set; }
        public string usr_name = "";

        public CenterMaster(string usrName)
        {
            usr_name = usrName;

            // Set before the home page is created at the end of this constructor.
            publicValues.setmyCurrent_user_Name(usr_name);
            InitializeComponent();

            MenuList = new List<CenterMasterPageItem>();
            // userName exists only after InitializeComponent, so this must follow it.
            userName.Text = usr_name;

            //add menu Items
            var page1 = new CenterMasterPageItem() { Title = "Center Home", Icon = "home.png", TargetType = typeof(CenterHome) };
            var page2 = new CenterMasterPageItem() { Title = "Requests", Icon = "request2.png", TargetType = typeof(CenterMyRequests) };
            var page3 = new CenterMasterPageItem() { Title = "Add New Service", Icon = "service.png", TargetType = typeof(CenterAddService) };
            var page4 = new CenterMasterPageItem() { Title = "Add New Request", Icon = "request.png", TargetType = typeof(NewRequest) };
            var page5 = new CenterMasterPageItem() { Title = "Search Request", Icon = "search.png", TargetType = typeof(CenterSearchRequest) };



            // OnMenuItemSelected recognizes log-out by this target type, not by its title.
            var page6 = new CenterMasterPageItem() { Title = "LogOut", Icon = "logout.png", TargetType = typeof(PublicViews.searchPage) };

            MenuList.Add(page1);
            MenuList.Add(page2);
            MenuList.Add(page3);
            MenuList.Add(page4);
            MenuList.Add(page5);
            MenuList.Add(page6);
            navigationDrawerList.ItemsSource = MenuList;

            Detail = new NavigationPage((Page)Activator.CreateInstance(typeof(CenterHome)));
        }

        private void OnMenuItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = (CenterMasterPageItem)e.SelectedItem;
            // Setting SelectedItem to null below raises this event again with no item, and this
            // return ends that second call.
            if (item == null)
                return;

            var page = item.TargetType;
            if (item.TargetType == typeof(GarvaVia.PublicViews.searchPage))
            {
                // Log-out replaces the whole center page with the public search screen, so Back
                // cannot return to it.
                Application.Current.MainPage = new PublicViews.searchPage();
            }
            else
            {
                // Each target type needs a public parameterless constructor, or Activator throws
                // here.
                Detail = new NavigationPage((Page)Activator.CreateInstance(page));
            }
            // Hides the drawer so the newly shown page is visible.
            IsPresented = false;
            navigationDrawerList.SelectedItem = null;
        }
    }
}
