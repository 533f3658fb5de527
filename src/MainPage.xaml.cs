/*
 * Links the drawer's lists and the toolbar to the web page. The constructor loads the translated
 * general link and subscribes to both lists' ItemSelected events. A menu tap loads that item's URL
 * and closes the drawer, a settings tap shows or hides the languages list, and the back, forward
 * and refresh handlers pass on to webPage.
 */
using System;
using Xamarin.Forms;
using elvoro.Helpers;

namespace elvoro
{
    public partial class MainPage : MasterDetailPage
    {
        public MainPage()
        {
            InitializeComponent();

            webPage.loadURL("generalLink".Translate());
            masterPage.ListView.ItemSelected += onMenuSelected;
            masterPage.Settings.ItemSelected += onSettingsSelected;
        }

        /// <summary>
        /// Opens the chosen page and closes the drawer; clearing the selection raises this again
        /// with null, which does nothing.
        /// </summary>
        void onMenuSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as ListViewItem;
            if (item == null)
            {
                return;
            }
            webPage.loadURL(item.URL);
            // Clearing the selection means a later tap on the same entry is a new selection, so it
            // opens that page again.
            masterPage.ListView.SelectedItem = null;
            IsPresented = false;
        }

        void onSettingsSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
            {
                return;
            }
            // The list is toggled rather than shown, so a second tap on a settings row hides the
            // languages list again.
            masterPage.ListViewLanguages.IsVisible = !masterPage.ListViewLanguages.IsVisible;
            masterPage.Settings.SelectedItem = null;
        }

        void onBack(object sender, EventArgs e)
        {
            // The guard makes Back with no earlier page do nothing, so no GoBackRequested is
            // raised then.
            if (webPage.CanGoBackward())
            {
                webPage.GoBack();
            }
        }

        void onForward(object sender, EventArgs e)
        {
            if (webPage.CanGoForward())
            {
                webPage.GoForward();
            }
        }

        void onRefresh(object sender, EventArgs e)
        {
            webPage.Refresh();
        }
    }
}
