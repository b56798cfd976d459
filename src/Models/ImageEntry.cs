using Xamarin.Forms;

namespace GarvaVia.Models
{
    /// <summary>
    /// An Entry that names the icon drawn beside it; the platform renderer draws the icon.
    /// </summary>
    public class ImageEntry : Entry
    {
        public static readonly BindableProperty ImageProperty =
            BindableProperty.Create(nameof(Image), typeof(string), typeof(ImageEntry), string.Empty);

        public string Image
        {
            get { return (string)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }
    }
}
