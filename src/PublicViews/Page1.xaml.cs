/*
 * Content page whose layout comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarvaVia.PublicViews 
{ 
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Page1 : ContentPage
	{
		public Page1()
		{
			// Builds the XAML-declared controls; without this the page stays empty.
			InitializeComponent();
		}
	}
}
