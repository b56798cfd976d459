/*
 * Covers what works without signing in: tracking a request by its number, opening links and
 * services in the browser, signing in as each role, signing up, and a forgotten password. A last
 * test covers the alerts shown when the API has stopped. Every test starts on the search page with
 * a freshly seeded API. LastAlert counts add up within a test.
 */
using System;
using GarvaVia.AdminViews;
using GarvaVia.CenterViews;
using GarvaVia.ClientViews;
using GarvaVia.PublicViews;
using PhoneStandIn;
using Xunit;

namespace GarvaVia.Tests
{
    public class PublicTests : PhoneTest
    {
        [Fact]
        public void AnOrderNumberShowsItsRequestAndItsTransactions()
        {
            WaitForScreen<searchPage>();
            Type("BTNSearchByService", "1001");
            Tap("Search");
            WaitFor(() => Phone.Screen.Parent is UserSearchResult, "the search result");
            WaitFor(() => Text("Request_Number") == "1001", "request 1001");
            Assert.Equal("client@tracking.example", Text("ClientName"));
            Assert.Equal("North Repair Center", Text("Center_Name"));
            // The result shows the service's id as well as its name.
            Assert.Equal("1", Text("Requested_Service_ID"));
            Assert.Equal("Screen replacement", Text("Requested_Service_Name"));
            Assert.Equal("In repair", Text("Request_Current_Status"));
            // The expected text is the seeded date formatted by DateTime.ToString in the current
            // culture. The label only has to start with it, so any further text after it is
            // allowed.
            Assert.StartsWith(new DateTime(2026, 11, 2).ToString(), Text("Request_Create_Date"));

            Tab("Request Transactions");
            WaitFor(() => Rows("DataListView").Length == 2, "two transactions");
            Assert.StartsWith("Received", Rows("DataListView")[0]);
            Assert.StartsWith("In repair", Rows("DataListView")[1]);
        }

        [Fact]
        public void WithTheNetworkLostRefreshingTheTrackedOrderAndTheLinksTellsTheUser()
        {
            WaitForScreen<searchPage>();
            Type("BTNSearchByService", "1001");
            Tap("Search");
            WaitFor(() => Phone.Screen.Parent is UserSearchResult, "the search result");
            Tab("Request Transactions");
            // Both transactions are awaited before the API stops, so only the refresh meets the
            // stopped API.
            WaitFor(() => Rows("DataListView").Length == 2, "two transactions");
            StopApi();
            Refresh("DataListView");
            Assert.Equal("حدث خطأ", LastAlert(1).Message);

            Phone.Back();
            WaitForScreen<searchPage>();
            Refresh("LinksList");
            Assert.Equal("حدث خطأ", LastAlert(2).Message);
            // After the failed refresh the two links loaded before the API stopped are still
            // listed.
            Assert.Equal(2, Rows("LinksList").Length);
        }

        [Fact]
        public void AUsefulLinkOpensInTheBrowser()
        {
            Choose("LinksList", "Warranty Rules");
            WaitFor(() => Phone.OpenedAddresses.Count == 1, "the browser");
            Assert.Equal("https://warranty.example/rules", Phone.OpenedAddresses[0]);
        }

        [Fact]
        public void AServiceOpensItsTrackingPageInTheBrowser()
        {
            Choose("ServicesList", "Courier Tracking");
            WaitFor(() => Phone.OpenedAddresses.Count == 1, "the browser");
            Assert.Equal("https://courier.example/track", Phone.OpenedAddresses[0]);
        }

        [Theory]
        [InlineData("admin@tracking.example", "admin", typeof(AdminHome))]
        [InlineData("center@tracking.example", "center", typeof(CenterHome))]
        [InlineData("client@tracking.example", "client", typeof(Client_myProfile))]
        public void SigningInOpensThePagesOfTheAccountsRole(string email, string password, Type home)
        {
            SignIn(email, password);
            WaitFor(() => home.IsInstanceOfType(Phone.Screen), home.Name);
            // Each role reaches its own home page with no alert at all.
            Assert.Empty(Phone.Alerts);
        }

        [Fact]
        public void AWrongPasswordIsRefused()
        {
            // The admin's email with the center's password is refused, and the login page stays.
            SignIn("admin@tracking.example", "center");
            Assert.Equal("الاسم او كلمة المرور خاطئه", LastAlert(1).Message);
            Assert.IsType<LoginUserPg>(Phone.Screen);
        }

        [Fact]
        public void ANewAccountSignsUpAndThenSignsInAsAClient()
        {
            OpenSignUp();
            FillSignUp("new@tracking.example", "secret", "secret");
            Tap("Register");
            // After the success alert the app returns to the login page, where the new account
            // signs in as a client.
            Assert.Equal("تم الحفظ بنجاح", LastAlert(1).Message);
            WaitForScreen<LoginUserPg>();
            Type("clientName", "new@tracking.example");
            Type("clientPass", "secret");
            Tap("SIGN IN");
            WaitForScreen<Client_myProfile>();
        }

        [Fact]
        public void SignUpRefusesAMissingFieldADifferentConfirmationAndATakenEmail()
        {
            OpenSignUp();
            // An empty confirmation counts as a missing field, before the two passwords are
            // compared.
            FillSignUp("new@tracking.example", "secret", "");
            Tap("Register");
            Assert.Equal("الرجاء ادخال كافة الحقول", LastAlert(1).Message);
            // The confirmation differs only in letter case and is still refused, so the comparison
            // is case-sensitive.
            FillSignUp("new@tracking.example", "secret", "secreT");
            Tap("Register");
            Assert.Equal("كلمة المرور غير متطابقة", LastAlert(2).Message);
            // FillSignUp retypes all five fields on the same page each time, so the previous
            // attempts leave nothing behind.
            FillSignUp("client@tracking.example", "secret", "secret");
            Tap("Register");
            Assert.Equal("هذا البريد موجود من قبل", LastAlert(3).Message);
            Assert.IsType<SignUp>(Phone.Screen);
        }

        [Fact]
        public void AForgottenPasswordIsSentOnlyToAnEmailWithAnAccount()
        {
            Tap("SIGN IN");
            WaitForScreen<LoginUserPg>();
            Tap("Forgot password");
            WaitForScreen<ForgetPassword>();
            Type("userEmail", "nobody@tracking.example");
            Tap("Send Password");
            Assert.Equal("هذا البريد غير مسجل", LastAlert(1).Message);
            Type("userEmail", "client@tracking.example");
            Tap("Send Password");
            Assert.Equal("تم ارسال الباسوورد الي ايميلك", LastAlert(2).Message);
        }

        [Fact]
        public void WithTheNetworkLostSignInSignUpAndForgottenPasswordTellTheUser()
        {
            OpenSignUp();
            FillSignUp("new@tracking.example", "secret", "secret");
            StopApi();
            Tap("Register");
            Assert.Equal("حدث خطأ", LastAlert(1).Message);

            Tap("I have an account");
            WaitForScreen<LoginUserPg>();
            Type("clientName", "client@tracking.example");
            Type("clientPass", "client");
            Tap("SIGN IN");
            // A failed sign-in with the API stopped shows a different message from the network
            // alert of sign-up, and the forgotten-password page shows the same one.
            Assert.Equal("هناك خطأ ما", LastAlert(2).Message);
            Assert.IsType<LoginUserPg>(Phone.Screen);

            Tap("Forgot password");
            WaitForScreen<ForgetPassword>();
            Type("userEmail", "client@tracking.example");
            Tap("Send Password");
            Assert.Equal("هناك خطأ ما", LastAlert(3).Message);
        }

        /// <summary>
        /// Sign-up is reached from the search page through the login page.
        /// </summary>
        static void OpenSignUp()
        {
            Tap("SIGN IN");
            WaitForScreen<LoginUserPg>();
            Tap("SignUp");
            WaitForScreen<SignUp>();
        }

        static void FillSignUp(string email, string password, string confirmation)
        {
            Type("userName", "New Client");
            Type("userMobile", "0500000009");
            Type("userEmail", email);
            Type("userPassword", password);
            Type("confirmPassword", confirmation);
        }
    }
}
