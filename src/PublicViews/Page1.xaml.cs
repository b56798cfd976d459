using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarvaVia.PublicViews 
{ 
	[Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class Page1 : Xamarin.Forms.ContentPage
	{
		public Page1()
		{
			// Builds the button, labels and colour resources declared in Page1.xaml.
			InitializeComponent();
		}
	}
}
