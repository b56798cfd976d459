/*
 * Form page that collects a service's name, notes, price and status and posts them as JSON to the
 * API's Services endpoint. The constructor starts downloading the signed-in user's center requests
 * to store the center id in the shared publicValues. The save handler awaits that download before
 * setting centerId, then turns the response status into an alert. On OK it replaces the main page
 * with CenterMaster.
 */
namespace GarvaVia.CenterViews
{
    using GarvaVia.Models;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Http;
    using System.Text;
    using System.Threading.Tasks;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CenterAddService : ContentPage
    {
        public CenterAddService()
        {
            InitializeComponent();
            // The signed-in center's id comes with its requests; Save waits for it.
            centerIDLoaded = downloadCenterID();
        }

        /// <summary>
        /// Started once per page and awaited by every save; if the download failed, each await
        /// rethrows that exception, so every save shows the generic error.
        /// </summary>
        Task centerIDLoaded;

        async Task downloadCenterID()
        {
            string url = publicValues.ApiUrl + "CenterReq/getmyCenterReq/" + publicValues.getmyCurrent_user_Name();
            HttpClient client = new HttpClient();
            List<CenterRequest> centerrequests = JsonConvert.DeserializeObject<List<CenterRequest>>(await client.GetStringAsync(url));
            // Only the first request's centId is used; an empty list throws here and faults
            // centerIDLoaded.
            publicValues.CenterID = centerrequests[0].centId;
        }

        private async void BTN_AddService_Clicked(object sender, EventArgs e)
        {
            Myservice s = new Myservice();
            s.Service_Name = Service_Name.Text;
            s.Service_Notes = Notes.Text;
            decimal price;
            // The price is checked before any network call; empty or non-numeric text, parsed
            // under the current culture, shows an alert and stops the save.
            if (!decimal.TryParse(Service_Price.Text, out price))
            {
                await DisplayAlert("خطا", "هذا البيانات غير مقبوله . من فضلك اعد تصحيحها", "موافق");
                return;
            }
            s.Service_Price = price;
            s.Status = Status.Text;
            HttpResponseMessage result;
            try
            {
                // Returns at once when the id has already arrived; otherwise the save waits for
                // it.
                await centerIDLoaded;
                s.centerId = publicValues.CenterID;

                string url = publicValues.ApiUrl + "Services/";
                HttpClient client = new HttpClient();

                HttpContent content = new StringContent(JsonConvert.SerializeObject(s), Encoding.UTF8, "application/json");
                result = await client.PostAsync(url, content);
            }
            catch (Exception)
            {
                await DisplayAlert("خطا", "حدث خطأ", "موافق");
                return;
            }
            if (result.StatusCode == HttpStatusCode.OK)
            {
                await DisplayAlert("رسالة", "تم حفظ الحاله بنجاح", "موافق");
                // Setting MainPage, rather than pushing a page, discards this form and its
                // navigation stack.
                Application.Current.MainPage = new CenterMaster(publicValues.Current_user_Name);
            }
            else if (result.StatusCode == HttpStatusCode.NotAcceptable)
            {
                await DisplayAlert("خطا", "هذا البيانات غير مقبوله . من فضلك اعد تصحيحها", "موافق");
            }
            else if (result.StatusCode == HttpStatusCode.NotModified)
            {
                await DisplayAlert("خطا", "لم يتم ارسال الطلب", "موافق");
            }
            else
            {
                await DisplayAlert("خطا", "حدث خطأ", "موافق");
            }
        }
    }
}
