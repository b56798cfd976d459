using System;
using System.Linq;
using System.Threading;
using GarvaVia.Api;
using Microsoft.AspNetCore.Builder;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;
using PhoneStandIn;

// Application.Current is one static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GarvaVia.Tests
{
    /// <summary>
    /// Each test starts the API stand-in with a fresh seed on a free loopback port, then the app
    /// on the phone stand-in as its Program does, and uses the pages as a person would.
    /// </summary>
    public abstract class PhoneTest : IDisposable
    {
        readonly WebApplication api;

        protected PhoneTest()
        {
            api = ApiServer.Build(new[] { "--urls", "http://127.0.0.1:0" });
            api.StartAsync().GetAwaiter().GetResult();
            Phone.Start(api.Urls.First() + "/api/");
        }

        public void Dispose()
        {
            StopApi();
            // What would have stopped the app on a phone fails the test.
            Assert.Empty(Phone.Errors);
        }

        /// <summary>
        /// Stops the API, as a phone that has lost its network finds it.
        /// </summary>
        protected void StopApi() => api.StopAsync().GetAwaiter().GetResult();

        /// <summary>
        /// Waits a bounded time until the screen shows what is asked.
        /// </summary>
        protected static void WaitFor(Func<bool> shown, string what)
        {
            for (var waited = 0; waited < 200; waited++)
            {
                if (Phone.Run(shown))
                    return;
                Thread.Sleep(50);
            }
            throw new Xunit.Sdk.XunitException("Not shown: " + what + "\n" + Phone.Print() + string.Join("\n", Phone.Errors));
        }

        protected static T WaitForScreen<T>() where T : Page
        {
            WaitFor(() => Phone.Screen is T, typeof(T).Name);
            return (T)Phone.Screen;
        }

        /// <summary>
        /// The element of the screen with that x:Name, or else a label or button with that text.
        /// </summary>
        protected static T Find<T>(string nameOrText) where T : Element
        {
            var page = Phone.Screen;
            return Phone.Run(() => page.FindByName<T>(nameOrText)
                ?? page.Descendants().OfType<T>().FirstOrDefault(e => (e as Label)?.Text == nameOrText || (e as Button)?.Text == nameOrText));
        }

        protected static void Type(string name, string text) => Phone.Run(() => Find<Entry>(name).Text = text);

        protected static void Tap(string nameOrText)
        {
            var view = Find<View>(nameOrText);
            Phone.Run(() =>
            {
                if (view is Button button)
                    ((IButtonController)button).SendClicked();
                else
                    SendTaps(view);
            });
        }

        /// <summary>
        /// Taps a view that is not a button: its tap gestures take the tap. Runs on the main thread.
        /// </summary>
        protected static void SendTaps(View view)
        {
            foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                tap.SendTapped(view);
        }

        /// <summary>
        /// Chooses the row of a list whose labels show that text, once the list shows it.
        /// </summary>
        protected static void Choose(string listName, string text)
        {
            WaitFor(() => Row(Find<ListView>(listName), text) != null, text + " in " + listName);
            Phone.Run(() =>
            {
                var list = Find<ListView>(listName);
                list.SelectedItem = Row(list, text).BindingContext;
            });
        }

        static Cell Row(ListView list, string text) => ((ITemplatedItemsView<Cell>)list).TemplatedItems
            .FirstOrDefault(cell => Labels(cell).Contains(text));

        protected static string[] Rows(string listName) => Phone.Run(() => ((ITemplatedItemsView<Cell>)Find<ListView>(listName)).TemplatedItems
            .Select(cell => string.Join(" ", Labels(cell)))
            .ToArray());

        /// <summary>
        /// The texts a row shows: a text cell's text, or each label of a view cell.
        /// </summary>
        static string[] Labels(Cell cell) => cell is TextCell t ? new[] { t.Text }
            : ((ViewCell)cell).View.Descendants().OfType<Label>().Select(l => l.Text).ToArray();

        /// <summary>
        /// Opens the drawer's menu entry of the signed-in page.
        /// </summary>
        protected static void Menu(string title)
        {
            var page = Phone.Screen;
            Phone.Run(() =>
            {
                Element master = page;
                while (!(master is FlyoutPage))
                    master = master.Parent;
                var menu = master.FindByName<ListView>("navigationDrawerList");
                menu.SelectedItem = ((System.Collections.IEnumerable)menu.ItemsSource).Cast<object>()
                    .First(item => (string)item.GetType().GetProperty("Title").GetValue(item) == title);
            });
        }

        /// <summary>
        /// Picks the item shown as that text, once the picker lists it.
        /// </summary>
        protected static void Pick(string pickerName, string text)
        {
            WaitFor(() => Find<Picker>(pickerName).Items.Contains(text), text + " in " + pickerName);
            Phone.Run(() =>
            {
                var picker = Find<Picker>(pickerName);
                picker.SelectedIndex = picker.Items.IndexOf(text);
            });
        }

        /// <summary>
        /// Taps the tab of that title on the tabbed page on screen.
        /// </summary>
        protected static void Tab(string title)
        {
            var page = Phone.Screen;
            Phone.Run(() =>
            {
                var tabs = (TabbedPage)page.Parent;
                tabs.CurrentPage = tabs.Children.First(tab => tab.Title == title);
            });
        }

        /// <summary>
        /// Pulls the list down to refresh it, and waits until its spinner stops.
        /// </summary>
        protected static void Refresh(string listName)
        {
            var list = Find<ListView>(listName);
            Phone.Run(() => ((IListViewController)list).SendRefreshing());
            WaitFor(() => !list.IsRefreshing, listName + " refreshed");
        }

        protected static string Text(string name) => Phone.Run(() => Find<Label>(name).Text);

        protected static Alert LastAlert(int count)
        {
            WaitFor(() => Phone.Alerts.Count >= count, "alert " + count);
            return Phone.Alerts[count - 1];
        }

        /// <summary>
        /// Signs in from the first page with the seeded account of that name.
        /// </summary>
        protected static void SignIn(string email, string password)
        {
            WaitForScreen<PublicViews.searchPage>();
            Tap("SIGN IN");
            WaitForScreen<PublicViews.LoginUserPg>();
            Type("clientName", email);
            Type("clientPass", password);
            Tap("SIGN IN");
        }
    }
}
