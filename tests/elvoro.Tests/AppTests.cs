using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Plugin.Multilingual;
using Xamarin.Forms;
using Xunit;
using elvoro.Phone;

// Application.Current and the current culture are shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace elvoro.Tests
{
    // Each job through new App(), as the platform stand-in joins it; taps set SelectedItem or
    // activate a ToolbarItem.
    public class AppTests : IDisposable
    {
        App app;
        MainPage page;
        MasterPage master;
        WebPage webPage;
        WebView webView;

        public AppTests()
        {
            // The file is deleted before start, so no language saved by an earlier test or run is
            // restored; the test that needs one writes the file itself and calls start again.
            File.Delete(PhonePlatform.PropertiesFile);
            // The culture is set before App is built, because MainPage translates its first link
            // in its constructor.
            CrossMultilingual.Current.CurrentCultureInfo = new CultureInfo("en-GB");
            start();
        }

        public void Dispose()
        {
            File.Delete(PhonePlatform.PropertiesFile);
        }

        void start()
        {
            PhonePlatform.Init();
            app = new App();
            page = (MainPage)app.MainPage;
            master = (MasterPage)page.Master;
            webPage = page.FindByName<WebPage>("webPage");
            webView = (WebView)webPage.Content;
            // The control is not stored: its handlers on the WebView's events keep it alive as
            // long as the view.
            new BrowserControl(webView);
        }

        static string[] titles(ListView list)
        {
            return list.ItemsSource.Cast<ListViewItem>().Select(item => item.Title).ToArray();
        }

        static void tap(ListView list, int row)
        {
            list.SelectedItem = list.ItemsSource.Cast<object>().ElementAt(row);
        }

        void tap(string toolbarItem)
        {
            ((IMenuItemController)webPage.ToolbarItems.Single(item => item.Text == toolbarItem)).Activate();
        }

        string shown()
        {
            return ((UrlWebViewSource)webView.Source).Url;
        }

        [Fact]
        public void StartShowsEnglishMenuAndGeneralPage()
        {
            Assert.Equal(new[] { "General", "My mobility actions", "Profile", "About" }, titles(master.ListView));
            Assert.Equal("https://example.org/en/general", shown());
        }

        [Fact]
        public void MenuEntryOpensItsPageAndClosesDrawer()
        {
            page.IsPresented = true;
            // Row 2 of the English menu is Profile, so the en/profile link is expected.
            tap(master.ListView, 2);
            Assert.Equal("https://example.org/en/profile", shown());
            Assert.False(page.IsPresented);
            Assert.Null(master.ListView.SelectedItem);
        }

        [Fact]
        public void SettingsShowsAndHidesLanguages()
        {
            tap(master.Settings, 0);
            Assert.True(master.ListViewLanguages.IsVisible);
            tap(master.Settings, 0);
            Assert.False(master.ListViewLanguages.IsVisible);
        }

        [Fact]
        public void ChoosingLanguageSavesAndTranslates()
        {
            tap(master.ListViewLanguages, 0);
            // Row 0 of the languages list is German, so the choice is saved under the key id, and
            // the menu and page are translated at once.
            Assert.Equal("de-DE", Application.Current.Properties["id"]);
            Assert.Equal(new[] { "Allgemein", "Meine Mobilitätsaktionen", "Profil", "Über" }, titles(master.ListView));
            Assert.Equal("https://example.org/de/general", shown());
        }

        [Fact]
        public void NextStartRestoresSavedLanguage()
        {
            // The file is written in the key=value-a-line form that PhonePlatform reads; start
            // then builds a new App that restores French.
            File.WriteAllText(PhonePlatform.PropertiesFile, "id=fr-FR\n");
            start();
            Assert.Equal(new[] { "Général", "Mes actions de mobilité", "Profil", "À propos" }, titles(master.ListView));
        }

        [Fact]
        public void BackForwardOnlyWhenPossibleAndRefreshReloads()
        {
            var controller = (IWebViewController)webView;
            int backs = 0, forwards = 0, loads = 0;
            controller.GoBackRequested += (sender, e) => backs++;
            controller.GoForwardRequested += (sender, e) => forwards++;
            webView.Navigating += (sender, e) => loads++;

            // Nothing is behind the first page, so Back must raise no GoBackRequested.
            tap("Back");
            Assert.Equal(0, backs);
            tap(master.ListView, 2);
            tap("Back");
            Assert.Equal(1, backs);
            Assert.Equal("https://example.org/en/general", shown());
            tap("Forward");
            // The second Forward finds nothing after Profile, so only one request is counted.
            tap("Forward");
            Assert.Equal(1, forwards);
            Assert.Equal("https://example.org/en/profile", shown());

            // The count is reset so that only the reload is counted: Refresh must raise exactly
            // one Navigating and stay on the same address.
            loads = 0;
            tap("Refresh");
            Assert.Equal(1, loads);
            Assert.Equal("https://example.org/en/profile", shown());
        }

        [Fact]
        public void MailLinkGoesToDeviceOthersLoad()
        {
            var console = Console.Out;
            var device = new StringWriter();
            Console.SetOut(device);
            var mail = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, null, "mailto:info@example.org");
            var web = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, null, "https://example.org/en/about");
            ((IWebViewController)webView).SendNavigating(mail);
            ((IWebViewController)webView).SendNavigating(web);
            Console.SetOut(console);
            // The mailto navigation is expected to be cancelled and handed to the device, which
            // PhonePlatform prints to the console captured above, while the web address goes on to
            // load.
            Assert.True(mail.Cancel);
            Assert.Contains("mailto:info@example.org", device.ToString());
            Assert.False(web.Cancel);
        }
    }
}
