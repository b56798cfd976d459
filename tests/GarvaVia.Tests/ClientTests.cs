/*
 * Signs in as the seeded client to follow its two requests, a request's details and its
 * transaction, and logs out. A second test stops the API and checks that refreshing the
 * transactions and then the request list each raise the network alert.
 */
using GarvaVia.ClientViews;
using GarvaVia.PublicViews;
using PhoneStandIn;
using Xunit;

namespace GarvaVia.Tests
{
    public class ClientTests : PhoneTest
    {
        [Fact]
        public void AClientFollowsItsRequestsAndLogsOut()
        {
            SignIn("client@tracking.example", "client");
            WaitForScreen<Client_myProfile>();
            Menu("my requests");
            WaitForScreen<RequestsPage>();
            WaitFor(() => Rows("datatestListView").Length == 2, "the client's two requests");
            // The second row names the center, among the row's space-joined labels.
            Assert.Contains("North Repair Center", Rows("datatestListView")[1]);

            Choose("datatestListView", "1002");
            WaitFor(() => Phone.Screen.Parent is RequestDetails, "the request's details");
            WaitFor(() => Text("Request_Number") == "1002", "request 1002");
            Assert.Equal("North Repair Center", Text("Center_Name"));
            Assert.Equal("Battery replacement", Text("Requested_Service_Name"));
            Assert.Equal("Received", Text("Request_Current_Status"));
            Tab("Request Transactions");
            // Assert.Single fails unless there is exactly one transaction, and returns it for the
            // prefix check.
            Assert.StartsWith("Received", Assert.Single(Rows("DataListView")));

            Menu("Log out");
            WaitForScreen<searchPage>();
            Phone.Back();
            Assert.IsType<searchPage>(Phone.Screen);
        }

        [Fact]
        public void WithTheNetworkLostRefreshingARequestAndTheListTellsTheClient()
        {
            SignIn("client@tracking.example", "client");
            WaitForScreen<Client_myProfile>();
            Menu("my requests");
            Choose("datatestListView", "1002");
            WaitFor(() => Phone.Screen.Parent is RequestDetails, "the request's details");
            Tab("Request Transactions");
            WaitFor(() => Rows("DataListView").Length == 1, "the request's transaction");
            // The transaction is awaited before the API stops, so only the refresh meets the
            // stopped API.
            StopApi();
            Refresh("DataListView");
            Assert.Equal("حدث خطأ", LastAlert(1).Message);

            Phone.Back();
            WaitForScreen<RequestsPage>();
            Refresh("datatestListView");
            Assert.Equal("حدث خطأ", LastAlert(2).Message);
        }
    }
}
