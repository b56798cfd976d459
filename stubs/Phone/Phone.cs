// A stand-in for the phone: it starts the app as a phone does, answers its alerts, opens its
// addresses, and tells which page is on screen. No device and no renderer are rebuilt.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GarvaVia;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneStandIn
{
    /// <summary>
    /// One alert as the phone showed it.
    /// </summary>
    public class Alert
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string Button { get; set; }

        public override string ToString() => Title + ": " + Message + " [" + Button + "]";
    }

    /// <summary>
    /// Alerts, addresses and errors all come on the main thread, so its lists need no lock.
    /// </summary>
    public static class Phone
    {
        static readonly object alertSubscriber = new object();
        static MainThread main;

        /// <summary>
        /// The alerts shown since the app started, first to last.
        /// </summary>
        public static List<Alert> Alerts { get; } = new List<Alert>();

        /// <summary>
        /// The addresses that Device.OpenUri handed to the browser since the app started.
        /// </summary>
        public static List<string> OpenedAddresses { get; } = new List<string>();

        /// <summary>
        /// What went wrong on the main thread that would have stopped the app on a phone.
        /// </summary>
        public static List<Exception> Errors { get; } = new List<Exception>();

        /// <summary>
        /// Points the app at the API and starts it as a phone does: new App() on the main thread.
        /// </summary>
        public static Application Start(string apiUrl)
        {
            if (main == null)
            {
                main = new MainThread();
                var platform = new PhonePlatform(main);
                Device.PlatformServices = platform;
                DependencyService.RegisterSingleton<ISystemResourcesProvider>(platform);
                // The subscriber is kept here, since MessagingCenter holds it weakly.
                MessagingCenter.Subscribe<Page, AlertArguments>(alertSubscriber, Page.AlertSignalName, (page, alert) => ShowAlert(alert));
            }
            Alerts.Clear();
            OpenedAddresses.Clear();
            Errors.Clear();
            publicValues.ApiUrl = apiUrl;
            return Run(() =>
            {
                var app = new App();
                // The platform draws each page as it is shown; a drawn page can show alerts.
                Show(app.MainPage);
                app.DescendantAdded += (sender, e) => Show(e.Element);
                app.ModalPushed += (sender, e) => Show(e.Modal);
                app.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == nameof(Application.MainPage))
                        DropModals(app);
                };
                Application.Current = app;
                return app;
            });
        }

        /// <summary>
        /// Runs f on the phone's main thread, as a tap does, and gives back its result.
        /// </summary>
        public static T Run<T>(Func<T> f) => main.Run(f);

        public static void Run(Action action) => main.Run(() => { action(); return 0; });

        /// <summary>
        /// The page on screen: the top modal page, else MainPage, and inside it the shown detail,
        /// navigation page or tab.
        /// </summary>
        public static Page Screen => Run(() =>
        {
            Page page = TopPage(Application.Current);
            while (true)
            {
                Page inner = page is FlyoutPage flyout ? flyout.Detail
                    : page is NavigationPage navigation ? navigation.CurrentPage
                    : page is TabbedPage tabbed ? tabbed.CurrentPage
                    : null;
                if (inner == null)
                    return page;
                page = inner;
            }
        });

        /// <summary>
        /// The phone's Back button: the page on top handles it first, else its modal page closes.
        /// </summary>
        public static void Back() => Run(() =>
        {
            var navigation = Application.Current.MainPage.Navigation;
            if (!TopPage(Application.Current).SendBackButtonPressed() && navigation.ModalStack.Count > 0)
                navigation.PopModalAsync();
        });

        /// <summary>
        /// The page on top: the last modal page, else MainPage.
        /// </summary>
        static Page TopPage(Application app)
        {
            var modals = app.MainPage.Navigation.ModalStack;
            return modals.Count > 0 ? modals[modals.Count - 1] : app.MainPage;
        }

        /// <summary>
        /// The screen as text: its labels, buttons, entries, pickers and each list's rows.
        /// </summary>
        public static string Print()
        {
            var page = Screen;
            return Run(() =>
            {
                var text = new StringBuilder();
                text.AppendLine("== " + (page.Title ?? page.GetType().Name) + " (" + page.GetType().Name + ")");
                PrintElement(page, text);
                return text.ToString();
            });
        }

        static void PrintElement(Element element, StringBuilder text)
        {
            switch (element)
            {
                case Label label when !string.IsNullOrEmpty(label.Text):
                    text.AppendLine(label.Text);
                    break;
                case Button button:
                    text.AppendLine("[" + button.Text + "]");
                    break;
                case Entry entry:
                    text.AppendLine(entry.Placeholder + ": " + entry.Text);
                    break;
                case Picker picker:
                    text.AppendLine(picker.Title + ": " + (picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : "")
                        + " of " + string.Join(", ", picker.Items));
                    break;
                case ListView list:
                    foreach (var cell in ((ITemplatedItemsView<Cell>)list).TemplatedItems)
                        PrintRow(cell, text);
                    return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
                PrintElement(child, text);
        }

        static void PrintRow(Cell cell, StringBuilder text)
        {
            var row = new StringBuilder();
            if (cell is TextCell textCell)
                row.Append(textCell.Text + " | " + textCell.Detail);
            else if (cell is ViewCell viewCell)
                row.Append(string.Join(" | ", viewCell.View.Descendants().OfType<Label>().Select(l => l.Text)));
            text.AppendLine("- " + row);
        }

        static void ShowAlert(AlertArguments alert)
        {
            var shown = new Alert { Title = alert.Title, Message = alert.Message, Button = alert.Cancel };
            Alerts.Add(shown);
            Console.WriteLine("alert: " + shown);
            // The pages' alerts have one button; pressing it closes the alert.
            alert.SetResult(false);
        }

        internal static void Opened(Uri uri)
        {
            OpenedAddresses.Add(uri.AbsoluteUri);
            Console.WriteLine("browser opens: " + uri.AbsoluteUri);
        }

        internal static void Failed(Exception e)
        {
            Errors.Add(e);
            Console.WriteLine("error: " + e);
        }

        static void Show(Element element)
        {
            foreach (var shown in Enumerable.Prepend(element.Descendants(), element).OfType<VisualElement>())
                shown.IsPlatformEnabled = true;
        }

        /// <summary>
        /// A phone's platform shows a new MainPage alone: the modal pages over the old one go.
        /// </summary>
        static void DropModals(Application app)
        {
            var navigation = app.MainPage?.Navigation;
            while (navigation != null && navigation.ModalStack.Count > 0)
                navigation.PopModalAsync(false);
        }
    }
}
