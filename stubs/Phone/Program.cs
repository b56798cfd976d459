// The phone stand-in's start: it creates the app's App as a phone would, against the API at the
// address given (by default the API stand-in on this machine), and prints the first screen.
using System;
using System.Linq;
using System.Threading;
using Xamarin.Forms;

namespace PhoneStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            var apiUrl = args.FirstOrDefault() ?? "http://127.0.0.1:5000/api/";
            Phone.Start(apiUrl);
            // The first screen is printed once its list has come from the API.
            for (var waited = 0; waited < 100 && !ListsLoaded(); waited++)
                Thread.Sleep(100);
            Console.Write(Phone.Print());
            return ListsLoaded() ? 0 : 1;
        }

        static bool ListsLoaded()
        {
            var page = Phone.Screen;
            return Phone.Run(() => page.Descendants().OfType<ListView>().All(list => list.ItemsSource != null));
        }
    }
}
