/*
 * Builds an admin navigation drawer whose entries each name a page type. Picking an entry creates
 * a new instance of that type by reflection and shows it as the detail page inside a new
 * NavigationPage, except for the logout entry, which swaps the application's main page. The detail
 * starts on the admin home page.
 */
using System;
using System.Collections.Generic;
using GarvaVia.MenuItems;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarvaVia.AdminViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdminMaster : MasterDetailPage
    {
        public List<AdminMasterPageItem> MenuList { get; set; }
        public AdminMaster()
        {
            InitializeComponent();

            // List order is drawer order. Each TargetType needs a public parameterless constructor
            // and must derive from Page, or the reflection call or cast throws.
            MenuList = new List<AdminMasterPageItem>
            {
                new AdminMasterPageItem() { Title = "Admin Home" , Icon= "home.png",TargetType= typeof(AdminHome)},
               new AdminMasterPageItem() { Title = "Categories" , Icon= "categories.png",TargetType= typeof(Categories)},
               new AdminMasterPageItem() { Title = "Add Category" , Icon= "addCategory.png",TargetType= typeof(AdminAddNewCateg)},
               new AdminMasterPageItem() { Title = "Add Center" , Icon= "center.png",TargetType= typeof(AdminAddNewCenter)},
               new AdminMasterPageItem() { Title = "LogOut" , Icon= "logout.png",TargetType= typeof(GarvaVia.PublicViews.searchPage)},
            };
            navigationDrawerList.ItemsSource = MenuList;


            //first page
            Detail = new NavigationPage((Page)Activator.CreateInstance(typeof(AdminHome)));
        }

        private void OnMenuItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = (AdminMasterPageItem)e.SelectedItem;
            // Clearing the selection below raises this event again with a null item, and this
            // return ends that second call.
            if (item == null)
                return;

            var type = item.TargetType;
            if (item.TargetType == typeof(GarvaVia.PublicViews.searchPage))
            {
                // LogOut replaces the whole admin page with the search page, so Back cannot return
                // to the drawer or the admin detail.
                Application.Current.MainPage = new GarvaVia.PublicViews.searchPage();
            }
            else
            {
                // A fresh page each time, so the previous detail's state and back stack are
                // dropped.
                Detail = new NavigationPage((Page)Activator.CreateInstance(type));
            }
            // Closes the drawer after either branch.
            IsPresented = false;
            // Clears the selection, so that the same entry can be picked again.
            navigationDrawerList.SelectedItem = null;
            
        }
    }
}
