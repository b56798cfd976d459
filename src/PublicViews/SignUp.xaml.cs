using System;
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace GarvaVia.PublicViews
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class SignUp : ContentPage
	{
		public SignUp ()
		{
			InitializeComponent ();
		}

		void Button_Clicked (object sender, System.EventArgs e)
		{
        }

        async void Handle_Clicked(object sender, System.EventArgs e)
        {
            // The login page opens as a modal on top of this page.
            await Navigation.PushModalAsync(new LoginUserPg());
        }
        
	}
}
