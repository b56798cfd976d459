/*
 * Drives the app signed in as the seeded center: its requests and their states, adding a status, a
 * service and a request, searching by request number, and the alerts shown when the API stops. The
 * constructor signs in after the base constructor has started a freshly seeded API, so the
 * numbering of new requests starts again in each test. LastAlert counts are cumulative within a
 * test.
 */
using System.Linq;
using GarvaVia.CenterViews;
using GarvaVia.ClientViews;
using GarvaVia.PublicViews;
using PhoneStandIn;
using Xamarin.Forms;
using Xunit;

namespace GarvaVia.Tests
{
    public class CenterTests : PhoneTest
    {
        public CenterTests()
        {
            SignIn("center@tracking.example", "center");
            WaitForScreen<CenterHome>();
        }

        [Fact]
        public void ARequestOfTheCenterShowsItsDetailsAndStates()
        {
            Menu("Requests");
            WaitForScreen<CenterMyRequests>();
            // The center name label filling in shows that the page's data has arrived before the
            // rows are counted.
            WaitFor(() => Text("centName") == "North Repair Center", "the center's name");
            Assert.Equal(2, Rows("datatestListView").Length);
            // Choose matches a row that has a label showing exactly this text, so request numbers
            // are chosen by their own label.
            Choose("datatestListView", "1001");
            WaitFor(() => Phone.Screen.Parent is CenterRequestDetails, "the request's details");
            WaitFor(() => Text("Request_Number") == "1001", "request 1001");
            Assert.Equal("client@tracking.example", Text("Client_Name"));
            Assert.Equal("Screen replacement", Text("Requested_Service_Name"));
            Assert.Equal("In repair", Text("Request_Current_Status"));
            Tab("Request States");
            var states = Rows("DataListView");
            Assert.Equal(2, states.Length);
            Assert.StartsWith("Received", states[0]);
            // The states come in the order Received, then In repair, and each row begins with its
            // state name.
            Assert.StartsWith("In repair", states[1]);
        }

        [Fact]
        public void ANewStatusBecomesTheRequestsCurrentStatusAndAnEmptyOneIsRefused()
        {
            Menu("Requests");
            Choose("datatestListView", "1002");
            WaitFor(() => Phone.Screen.Parent is CenterRequestDetails, "the request's details");
            Tab("Request States");
            Tap("Add Request Status");
            WaitForScreen<AddReqDetails>();
            // The add-status page shows 2 for request 1002, so this label does not show the
            // request number.
            Assert.Equal("2", Text("req_Id"));

            Type("stateName", "Ready");
            Tap("Save");
            // Only the state name is filled, so the save is refused with the missing-fields alert
            // and the page stays.
            Assert.Equal("الرجاء ادخال كافة الحقول", LastAlert(1).Message);
            Assert.IsType<AddReqDetails>(Phone.Screen);

            Type("details", "Collect it at the desk");
            Tap("Save");
            Assert.Equal("تم حفظ الحاله بنجاح", LastAlert(2).Message);
            WaitForScreen<CenterMyRequests>();
            // Row labels are joined with spaces and the status comes last, so EndsWith checks the
            // new current status.
            WaitFor(() => Rows("datatestListView").Any(row => row.Contains("1002") && row.EndsWith("Ready")), "1002 Ready");
        }

        [Fact]
        public void ANewServiceLandsOnTheSignedInCenterEvenWhenOpenedFirst()
        {
            // Another center's id, as an earlier sign-in on this phone leaves it.
            publicValues.CenterID = 2;
            Menu("Add New Service");
            WaitForScreen<CenterAddService>();
            Type("Service_Name", "Water damage");
            // A price that is not a number is refused with its own alert. The form stays open, and
            // only the price is retyped below.
            Type("Service_Price", "a lot");
            Type("Status", "Active");
            Type("Notes", "");
            Tap("Save");
            Assert.Equal("هذا البيانات غير مقبوله . من فضلك اعد تصحيحها", LastAlert(1).Message);

            Type("Service_Price", "250");
            Tap("Save");
            Assert.Equal("تم حفظ الحاله بنجاح", LastAlert(2).Message);
            WaitForScreen<CenterHome>();
            Menu("Add New Request");
            WaitForScreen<NewRequest>();
            // The test ends here: Pick times out and fails unless the new service appears in the
            // new-request picker.
            Pick("servicesSelect", "Water damage");
        }

        [Fact]
        public void ANewRequestGetsTheNextNumberAndIsTrackedByIt()
        {
            Menu("Add New Request");
            WaitForScreen<NewRequest>();
            Type("clientName", "client@tracking.example");
            Pick("servicesSelect", "Battery replacement");
            // The seed holds requests 1001 and 1002, so the new request is expected as 1003 with
            // the status New.
            Tap("Add");
            Assert.Equal("تم حفظ الحاله بنجاح", LastAlert(1).Message);
            WaitForScreen<CenterHome>();

            Menu("Requests");
            WaitForScreen<CenterMyRequests>();
            WaitFor(() => Rows("datatestListView").Any(row => row.Contains("1003") && row.EndsWith("New")), "request 1003");

            Menu("LogOut");
            WaitForScreen<searchPage>();
            // After logging out, Back stays on the search page. The request is then tracked there
            // without signing in.
            Phone.Back();
            Assert.IsType<searchPage>(Phone.Screen);
            Type("BTNSearchByService", "1003");
            Tap("Search");
            WaitFor(() => Phone.Screen.Parent is UserSearchResult, "the search result");
            WaitFor(() => Text("Request_Current_Status") == "New", "the new request");
            Assert.Equal("Battery replacement", Text("Requested_Service_Name"));
        }

        [Fact]
        public void WithTheNetworkLostOrNoServiceChosenTheCentersFormsTellTheUser()
        {
            Menu("Add New Request");
            WaitForScreen<NewRequest>();
            Type("clientName", "client@tracking.example");
            Pick("servicesSelect", "Battery replacement");
            // The API stops only after the picker has loaded its services and one has been picked,
            // so just the save fails.
            StopApi();
            Tap("Add");
            Assert.Equal("حدث خطأ", LastAlert(1).Message);

            // The services list never comes, so no service is chosen.
            Menu("Add New Request");
            WaitForScreen<NewRequest>();
            Type("clientName", "client@tracking.example");
            Tap("Add");
            // Without a service the form is refused for missing fields, before anything reaches
            // the API.
            Assert.Equal("الرجاء ادخال كافة الحقول", LastAlert(2).Message);

            Menu("Search Request");
            WaitForScreen<CenterSearchRequest>();
            Type("req_srch", "1002");
            Tap("Search");
            // Searching with the API stopped gives the same network alert as saving.
            Assert.Equal("حدث خطأ", LastAlert(3).Message);

            Menu("Add New Service");
            WaitForScreen<CenterAddService>();
            Type("Service_Name", "Water damage");
            Type("Service_Price", "250");
            Tap("Save");
            Assert.Equal("حدث خطأ", LastAlert(4).Message);
            Assert.IsType<CenterAddService>(Phone.Screen);
        }

        [Fact]
        public void WithTheNetworkLostSavingAStatusAndRefreshingTheRequestsTellTheUser()
        {
            Menu("Requests");
            Choose("datatestListView", "1002");
            WaitFor(() => Phone.Screen.Parent is CenterRequestDetails, "the request's details");
            Tab("Request States");
            // The single state of 1002 is awaited, so the list has loaded before the API stops.
            WaitFor(() => Rows("DataListView").Length == 1, "the request's state");
            Tap("Add Request Status");
            WaitForScreen<AddReqDetails>();
            Type("stateName", "Ready");
            Type("details", "Collect it at the desk");
            StopApi();
            Tap("Save");
            Assert.Equal("حدث خطأ", LastAlert(1).Message);

            // Back from the add-status page returns to the tabbed request details.
            Phone.Back();
            WaitFor(() => Phone.Screen.Parent is CenterRequestDetails, "the request's details");
            Refresh("DataListView");
            Assert.Equal("حدث خطأ", LastAlert(2).Message);

            Phone.Back();
            WaitForScreen<CenterMyRequests>();
            Refresh("datatestListView");
            Assert.Equal("حدث خطأ", LastAlert(3).Message);
        }

        [Fact]
        public void SearchRequestOpensTheRequestInTheMenusNavigationOrTellsThereIsNone()
        {
            Menu("Search Request");
            WaitForScreen<CenterSearchRequest>();
            Type("req_srch", "999");
            Tap("Search");
            // An unknown number gives its own alert and opens nothing.
            Assert.Equal("لايوجد طلب بهذا الرقم", LastAlert(1).Message);

            Type("req_srch", "1002");
            Tap("Search");
            WaitFor(() => Phone.Screen.Parent is CenterRequestDetails, "the request's details");
            // The found request opens inside the center's master page, the last page on the modal
            // stack, so its menu and tabs still work. Adding a status from there is checked below.
            Assert.IsType<CenterMaster>(Application.Current.MainPage.Navigation.ModalStack.Last());
            Tab("Request States");
            Tap("Add Request Status");
            WaitForScreen<AddReqDetails>();
        }
    }
}
