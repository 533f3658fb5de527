// Stands in for the phone platform: it starts App as a platform head does, shows the screen as text
// and takes typed taps, one a line.
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace elvoro.Phone
{
    static class Program
    {
        const string Usage = "Type one of: settings N, languages N, menu N, a toolbar item's text, link ADDRESS, quit";

        static MasterPage master;
        static WebPage webPage;
        static BrowserControl browser;

        static void Main()
        {
            PhonePlatform.Init();
            var app = new App();
            var page = (MasterDetailPage)app.MainPage;
            master = (MasterPage)page.Master;
            webPage = page.FindByName<WebPage>("webPage");
            // The control is attached by hand here, whereas on a device the platform's renderer
            // takes this role when the WebView is put on screen.
            browser = new BrowserControl((WebView)webPage.Content);
            app.SendStart();
            show();
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (!tap(line.Trim()))
                {
                    Console.WriteLine(Usage);
                }
                show();
            }
            app.SendSleepAsync().Wait();
        }

        static bool tap(string line)
        {
            var words = line.Split(' ', 2);
            if (words.Length == 2 && words[0] == "link")
            {
                browser.Open(words[1].Trim());
                return true;
            }
            var toolbarItem = webPage.ToolbarItems.FirstOrDefault(item => item.Text == line);
            if (toolbarItem != null)
            {
                ((IMenuItemController)toolbarItem).Activate();
                return true;
            }
            var lists = new Dictionary<string, ListView> { { "settings", master.Settings }, { "languages", master.ListViewLanguages }, { "menu", master.ListView } };
            ListView list;
            int row;
            if (words.Length != 2 || !lists.TryGetValue(words[0], out list) || !int.TryParse(words[1], out row))
            {
                return false;
            }
            var items = list.ItemsSource.Cast<object>().ToList();
            if (row < 1 || row > items.Count)
            {
                return false;
            }
            if (!list.IsVisible)
            {
                Console.WriteLine("The " + words[0] + " list is hidden and can't be tapped.");
                return true;
            }
            // Setting SelectedItem raises ItemSelected as a tap does, but not ItemTapped, which
            // only a real tap raises.
            list.SelectedItem = items[row - 1];
            return true;
        }

        static void show()
        {
            showList("Settings", master.Settings);
            if (master.ListViewLanguages.IsVisible)
            {
                showList("Languages", master.ListViewLanguages);
            }
            showList("Menu", master.ListView);
            Console.WriteLine("Toolbar: " + string.Join(" | ", webPage.ToolbarItems.Select(item => item.Text)));
            Console.WriteLine("Web view: " + browser.Url);
            Console.WriteLine();
        }

        /// <summary>
        /// Each row shows the text of its cell's Label, as the bindings set it.
        /// </summary>
        static void showList(string name, ListView list)
        {
            Console.WriteLine(name + ":");
            var cells = list.TemplatedItems;
            for (int i = 0; i < cells.Count; i++)
            {
                var label = ((Grid)((ViewCell)cells[i]).View).Children.OfType<Label>().First();
                Console.WriteLine("  " + (i + 1) + " " + label.Text);
            }
        }
    }
}
