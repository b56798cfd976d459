/*
 * Admin page for registering a new center. When it is built, it fetches the category list from the
 * API and binds it to a picker. Each pick stores the category's Id in the shared static
 * publicValues.myCategID and shows it in a label. The add button builds a Center from the entry
 * fields plus that stored Id and posts it as JSON. It then turns the response status into alerts,
 * and on OK it replaces the main page with AdminMaster.
 */
using GarvaVia.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarvaVia.AdminViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdminAddNewCenter : ContentPage
    {
        public AdminAddNewCenter()
        {
            InitializeComponent();
            // Started without being awaited, so the constructor returns and the page can show
            // before the picker has items.
            downloadData();

        }

        #region download Data
        
            async Task downloadData()
        {
            string url = publicValues.ApiUrl + "Categories/";
            HttpClient client = new HttpClient();
            var json = await client.GetStringAsync(url);
            List<myCategory> items = JsonConvert.DeserializeObject<List<myCategory>>(json);
           

            // Builds a new myCategory for each downloaded item, copying its Id, Category1,
            // Create_Date, Notes and Status.
            List<myCategory> categories =items.Select(categ => new myCategory()
            {
                Id = categ.Id,
                Category1 = categ.Category1,
                Create_Date = categ.Create_Date,
                Notes = categ.Notes,
                Status = categ.Status,

            }).ToList();

            CategoriesSelect.ItemsSource = categories;
            
            // Setting SelectedItem changes the picker's index and raises SelectedIndexChanged, so
            // myCategID is stored with no user action; an empty list gives null here.
            CategoriesSelect.SelectedItem = categories.FirstOrDefault();
        }

        


        private void CategoriesSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedCategSelect = (sender as Picker).SelectedItem as myCategory;
            // On a null selection, myCategID keeps whatever value it last held, and the label
            // below still shows that value.
            if (selectedCategSelect != null)
            {
                publicValues.myCategID =selectedCategSelect.Id;
                //setting to public values class
            }
            Center_Category.Text = publicValues.myCategID.ToString();
        }


        #endregion download Data

        async void BTN_AddCenter_Clicked(object sender, EventArgs e)
        {
            // No category is chosen before the categories have come, or where there are none.
            if (CategoriesSelect.SelectedItem == null)
            {
                await DisplayAlert("خطأ", "الرجاء ادخال كافة الحقول", "موافق");
                return;
            }
            //fill table info
            Center center = new Center();
            center.Center_email = Center_email.Text;
            center.center_Name = center_Name.Text;
            // Taken from shared static state, which the picker's chosen category wrote.
            center.Center_Category = publicValues.myCategID;
            center.Center_Address = Center_Address.Text;
            center.Center_Mobile = Center_Mobile.Text;
            center.Responsible_Person = Responsible_Person.Text;

            // Fields with no input on the form are sent as empty strings and zero totals.
            center.Payment = "";
            center.Notes = "";
            center.Status = "";
            center.Total_Requests =0;
            center.Total_Paid =0;
            center.Remain =0;
            
            // Uses the device's local clock, not a server time.
            center.Create_Date = DateTime.Now;

            ///API INTIGRATION
            string url = publicValues.ApiUrl + "Centers/PostCenter/";
            HttpClient client = new HttpClient();

            HttpContent CenterinJson = new StringContent(JsonConvert.SerializeObject(center), Encoding.UTF8, "application/json");

            HttpResponseMessage post_response;
            // Only the send itself is guarded; an exception here shows a generic error and leaves
            // the form as filled.
            try
            {
                post_response = await client.PostAsync(url, CenterinJson);
            }
            catch (Exception)
            {
                await DisplayAlert("خطا", "حدث خطأ", "موافق");
                return;
            }
            // Only 200 counts as saved; 403 is reported as an email that already exists, 304 as a
            // request not sent, and any other status as a generic error.
            if (post_response.StatusCode == HttpStatusCode.OK)
            {

                await DisplayAlert("رسالة", "تم حفظ الحاله بنجاح", "موافق");
                // Replacing MainPage discards this page rather than navigating back from it.
                Application.Current.MainPage = new AdminMaster();
            }
            else if (post_response.StatusCode == HttpStatusCode.Forbidden)
            {
                await DisplayAlert("خطا", "هذا البريد موجود من قبل", "موافق");
            }
            else if (post_response.StatusCode == HttpStatusCode.NotModified)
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
