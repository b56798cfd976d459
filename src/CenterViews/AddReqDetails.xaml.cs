/*
 * A page that shows a request id passed in by its caller and, on Save, checks that two text fields
 * are filled. It then posts a JSON Request_Status for that id to the API's CenterReq endpoint and
 * reports the outcome with alerts. On success it moves on to CenterMyRequests.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System.Net.Http;
using Newtonsoft.Json;
using System.Text;
using System.Net;
using GarvaVia.Models;
namespace GarvaVia.CenterViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddReqDetails : ContentPage
    {
        public string userName = publicValues.getmyCurrent_user_Name();
        int MyId;
        public AddReqDetails(int reqId)
        {
            InitializeComponent();
            // MyId must be set before showRequestId runs, because that call displays it; it is
            // later sent as Client_Request.
            MyId = reqId;
            showRequestId();
        }

        private void showRequestId()
        {
            req_Id.Text = MyId.ToString();
        }

        async void SaveButton_Clicked(object sender, EventArgs e)
        {
            // Null or empty fields block the post, but whitespace-only text passes because nothing
            // is trimmed.
            if (string.IsNullOrEmpty(stateName.Text) || string.IsNullOrEmpty(details.Text))
            {
                await DisplayAlert("خطأ", "الرجاء ادخال كافة الحقول", "موافق");
            }
            else
            {
                string url = publicValues.ApiUrl + "CenterReq/postmyCenterReq/";
                var client = new HttpClient();

                // Create_Date takes the device's local time from DateTime.Now.
                HttpContent content = new StringContent(
                  JsonConvert.SerializeObject(new Request_Status
                  {
                      Client_Request = MyId,
                      Service_Status = stateName.Text,
                      Status_Details = details.Text,
                      Create_Date = DateTime.Now,
                  }), Encoding.UTF8, "application/json");

                HttpResponseMessage response;
                try
                {
                    // If the request throws, a generic alert is shown and the method returns, so
                    // response is never read unassigned.
                    response = await client.PostAsync(url, content);
                }
                catch (Exception)
                {
                    await DisplayAlert("خطا", "حدث خطأ", "موافق");
                    return;
                }
                // Only status 200 counts as success, so a 201 Created response falls through to
                // the generic error alert.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    await DisplayAlert("رسالة", "تم حفظ الحاله بنجاح", "موافق");
                    // PushAsync stacks a new page on top of this one instead of popping back.
                    await Navigation.PushAsync(new CenterMyRequests());
                }
                else if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    await DisplayAlert("خطا", "لم يتم حفظ الطلب", "موافق");
                }
                else
                {
                    await DisplayAlert("خطا", "حدث خطأ", "موافق");
                }
            }
        }
    }
}
