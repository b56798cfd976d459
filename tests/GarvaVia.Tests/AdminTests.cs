/*
 * Drives the app signed in as the seeded admin, through the categories, the centers of a category,
 * a center's details and users, adding categories and centers, logging out, and what happens when
 * the API stops. The base constructor runs first and starts a freshly seeded API and the app. This
 * constructor then signs in, so each test starts on AdminHome. Alert counts passed to LastAlert
 * add up within a test, because each alert stays in Phone.Alerts.
 */
using System.Linq;
using GarvaVia.AdminViews;
using GarvaVia.PublicViews;
using PhoneStandIn;
using Xamarin.Forms;
using Xunit;

namespace GarvaVia.Tests
{
    public class AdminTests : PhoneTest
    {
        public AdminTests()
        {
            // Sign-in goes through the public search page and the login page, as the shared SignIn
            // helper does for every role.
            SignIn("admin@tracking.example", "admin");
            WaitForScreen<AdminHome>();
        }

        [Fact]
        public void ACategoryListsItsCentersAndACenterShowsItsDetails()
        {
            Menu("Categories");
            WaitForScreen<Categories>();
            TapCategory("Phones");
            WaitForScreen<Category_Centers>();
            // The rows load from the API after the screen appears, so the count is awaited before
            // the exact comparison. Each row is its labels joined by spaces, so each of these rows
            // has one label.
            WaitFor(() => Rows("datatestListView").Length == 2, "the two centers of Phones");
            Assert.Equal(new[] { "North Repair Center", "South Phone Clinic" }, Rows("datatestListView"));

            Choose("datatestListView", "North Repair Center");
            // The details are a tab of a tabbed page, so the check is on the screen's parent. Tab
            // below switches through that same parent.
            WaitFor(() => Phone.Screen.Parent is CenterDetails, "the center's details");
            WaitFor(() => Text("center_Name") == "North Repair Center", "the center's name");
            Assert.Equal("12 King Road", Text("Center_Address"));
            Assert.Equal("Omar", Text("Responsible_Person"));
            Assert.Equal("2", Text("Total_Requests"));
            Assert.Equal("Monthly", Text("Payment"));
            Assert.Equal("1500.50", Text("Total_Paid"));
            Assert.Equal("499.50", Text("Remain"));
            Tab("Users");
            Assert.Equal(new[] { "center@tracking.example", "client@tracking.example" }, Rows("CenterusersListview"));
        }

        [Fact]
        public void ANewCategoryIsSavedOnceAndShownInTheGrid()
        {
            AddCategory("Tablets");
            // LastAlert(1) waits until one alert exists and returns it. The second AddCategory
            // then needs LastAlert(2).
            Assert.Equal("تم الحفظ بنجاح", LastAlert(1).Message);
            WaitForScreen<AdminHome>();
            Menu("Categories");
            WaitForScreen<Categories>();
            WaitFor(() => Find<Label>("Tablets") != null, "the new category");

            AddCategory("Tablets");
            // Saving the same name again gives the same alert as a taken email does in the center
            // and sign-up tests, and the form stays open.
            Assert.Equal("هذا البريد موجود من قبل", LastAlert(2).Message);
            Assert.IsType<AdminAddNewCateg>(Phone.Screen);
        }

        [Fact]
        public void ANewCenterIsListedUnderItsCategoryAndItsEmailOnlyOnce()
        {
            AddCenter("center@tracking.example");
            Assert.Equal("هذا البريد موجود من قبل", LastAlert(1).Message);
            // The add form stays on screen. AddCenter can still run from it because Menu walks up
            // from any screen to the flyout page.
            Assert.IsType<AdminAddNewCenter>(Phone.Screen);

            AddCenter("laptops@tracking.example");
            Assert.Equal("تم حفظ الحاله بنجاح", LastAlert(2).Message);
            WaitForScreen<AdminHome>();
            Menu("Categories");
            WaitForScreen<Categories>();
            TapCategory("Computers");
            // Contains here matches a whole row, so the new center's row must show only its name.
            WaitFor(() => Rows("datatestListView").Contains("Laptop Doctor"), "the new center under Computers");
        }

        [Fact]
        public void LogOutShowsTheSearchPageAndBackDoesNotReturn()
        {
            Menu("LogOut");
            WaitForScreen<searchPage>();
            // Back after logging out stays on the search page.
            Phone.Back();
            Assert.IsType<searchPage>(Phone.Screen);
        }

        [Fact]
        public void WithTheNetworkLostSavingACenterOrACategoryTellsTheAdmin()
        {
            // Filling needs the API for the category picker, so the API is stopped only between
            // filling and saving.
            FillCenter("laptops@tracking.example");
            StopApi();
            Tap("Save");
            Assert.Equal("حدث خطأ", LastAlert(1).Message);
            Assert.IsType<AdminAddNewCenter>(Phone.Screen);

            // The category form needs nothing from the API, so it can be filled after the API has
            // stopped.
            AddCategory("Tablets");
            Assert.Equal("حدث خطأ", LastAlert(2).Message);
            Assert.IsType<AdminAddNewCateg>(Phone.Screen);
        }

        [Fact]
        public void WithTheNetworkLostRefreshingACenterAndItsCategoryTellsTheAdmin()
        {
            Menu("Categories");
            TapCategory("Phones");
            Choose("datatestListView", "North Repair Center");
            WaitFor(() => Phone.Screen.Parent is CenterDetails, "the center's details");
            Tab("Users");
            // The users are awaited so the later refresh is the one that fails, not the first
            // load.
            WaitFor(() => Rows("CenterusersListview").Length == 2, "the center's users");
            StopApi();
            // Refresh waits for the spinner to stop, so the alert has been raised by the time
            // LastAlert checks for it.
            Refresh("CenterusersListview");
            Assert.Equal("حدث خطأ", LastAlert(1).Message);

            // Back leaves the tabbed details for the plain centers screen, which WaitForScreen can
            // match directly.
            Phone.Back();
            WaitForScreen<Category_Centers>();
            Refresh("datatestListView");
            Assert.Equal("حدث خطأ", LastAlert(2).Message);
        }

        static void AddCategory(string name)
        {
            Menu("Add Category");
            WaitForScreen<AdminAddNewCateg>();
            Type("Category", name);
            Type("Status", "Active");
            // The notes are left empty, and the save still succeeds in the test above.
            Type("Notes", "");
            Tap("Save");
        }

        static void AddCenter(string email)
        {
            FillCenter(email);
            Tap("Save");
        }

        static void FillCenter(string email)
        {
            Menu("Add Center");
            WaitForScreen<AdminAddNewCenter>();
            Type("center_Name", "Laptop Doctor");
            Type("Center_Address", "9 Hill Road");
            Type("Center_email", email);
            Type("Center_Mobile", "0500000010");
            Type("Responsible_Person", "Nour");
            // Pick waits until the categories loaded from the API include the one named, then
            // selects it by its index.
            Pick("CategoriesSelect", "Computers");
        }

        /// <summary>
        /// Taps the image above the category's name, the part of the cell that takes the tap.
        /// </summary>
        static void TapCategory(string name)
        {
            // Categories arrive from the API, so the name is awaited first. The cast below throws
            // if the label's parent is not a StackLayout.
            WaitFor(() => Find<Label>(name) != null, name);
            Phone.Run(() =>
            {
                SendTaps(((StackLayout)Find<Label>(name).Parent).Children.OfType<Image>().First());
            });
        }
    }
}
