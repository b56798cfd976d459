/*
 * Builds the side-drawer menu for a signed-in client and swaps pages when an entry is picked. The
 * constructor stores the username in shared `publicValues`, fills the drawer with three entries
 * that each carry a page type, and opens the profile page as the first detail page.
 * `OnMenuItemSelected` creates the chosen page from its type.
 */
using System;
using System.Collections.Generic;
using GarvaVia.MenuItems;
using GarvaVia.PublicViews;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace GarvaVia.ClientViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClientMaster : MasterDetailPage
    {
        public List<ClientMasterPageItem> MenuList { get; set; }
        public ClientMaster(string username)
        {
            publicValues.setmyCurrent_user_Name(username);
            InitializeComponent();
            MenuList = new List<ClientMasterPageItem>();

            this.userName.Text = username;

            // Each `TargetType` must have a parameterless constructor, since
            // `Activator.CreateInstance` builds it with no arguments.
            var page1 = new ClientMasterPageItem() { Title = "my requests", Icon = "request2.png", TargetType = typeof(RequestsPage) };
            var page2 = new ClientMasterPageItem() { Title = "profile", Icon = "profile.png", TargetType = typeof(Client_myProfile) };
            var page3 = new ClientMasterPageItem() { Title = "Log out", Icon = "logout.png", TargetType = typeof(searchPage) };

            MenuList.Add(page1);
            MenuList.Add(page2);
            MenuList.Add(page3);

            navigationDrawerList.ItemsSource = MenuList;
            Detail = new NavigationPage((Page)Activator.CreateInstance(typeof(Client_myProfile)));
        }

        void OnMenuItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = (ClientMasterPageItem)e.SelectedItem;
            // Setting `SelectedItem` to null further down raises this handler again with a null
            // item, which this check skips.
            if (item == null)
                return;
            var type = item.TargetType;

            // Log out replaces the whole page with the search page instead of swapping the detail
            // page, so Back cannot return to it.
            if (item.TargetType == typeof(searchPage))
            {
                Application.Current.MainPage = new searchPage();
            }
            else 
            Detail = new NavigationPage((Page)Activator.CreateInstance(type));
            // Closes the drawer after a choice.
            IsPresented = false;
            // Clears the selection, so that the same entry can be picked again.
            navigationDrawerList.SelectedItem = null;
        }

    }
}
