/*
 * Holds the data the main page binds to: the navigation items, the settings entry and the six
 * language choices, each with a culture name in LANG. The constructor builds these lists and
 * preselects the language saved under "id" without applying it. Setting selectedLanguage later
 * calls updateValues. That saves the culture name, switches the app culture, reloads the "webPage"
 * view with the translated start link and then re-sets every title so the bound lists show the new
 * language.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Plugin.Multilingual;
using Xamarin.Forms;
using elvoro.Helpers;

namespace elvoro{
    class MainPageVM : INotifyPropertyChanged
    {
        private ListViewItem _selectedLanguage;

        public event PropertyChangedEventHandler PropertyChanged;

        public IEnumerable<ListViewItem> itemsListView { get; set; }
        public IEnumerable<ListViewItem> itemsSettings { get; set; }
        public IEnumerable<ListViewItem> itemsLanguages { get; set; }
        /// <summary>
        /// The setter accepts null. In that case updateValues skips saving the culture and
        /// reloading the web view, and only refreshes the titles.
        /// </summary>
        public ListViewItem selectedLanguage
        {
            get{return _selectedLanguage;}
            set{
                _selectedLanguage = value;
                updateValues();}
        }

        public MainPageVM()
        {
            List<ListViewItem> itemsListas = new List<ListViewItem>();
            itemsListas.Add(new ListViewItem { Title = "general", IconSource = "general.png", URL = "generalLink" });
            itemsListas.Add(new ListViewItem { Title = "mymobilityactions", IconSource = "courses.png", URL = "mymobilityactionsLink" });
            itemsListas.Add(new ListViewItem { Title = "profile", IconSource = "profile.png", URL = "profileLink" });
            itemsListas.Add(new ListViewItem { Title = "about", IconSource = "about.png", URL = "aboutLink" });
            itemsListView = itemsListas;

            List<ListViewItem> itemsSettingsList = new List<ListViewItem>();
            itemsSettingsList.Add(new ListViewItem { Title = "language", IconSource = "settings.png", URL = "" });
            itemsSettings = itemsSettingsList;

            List<ListViewItem> itemsLanguagesList = new List<ListViewItem>();
            // The LANG values must be valid culture names, because updateValues and the App
            // constructor both pass them to CultureInfo.
            itemsLanguagesList.Add(new ListViewItem { Title = "de", IconSource = "DE.png", LANG = "de-DE" });
            itemsLanguagesList.Add(new ListViewItem { Title = "en", IconSource = "EN.png", LANG = "en-GB" });
            itemsLanguagesList.Add(new ListViewItem { Title = "es", IconSource = "ES.png", LANG = "es-ES" });
            itemsLanguagesList.Add(new ListViewItem { Title = "fr", IconSource = "FR.png", LANG = "fr-FR" });
            itemsLanguagesList.Add(new ListViewItem { Title = "it", IconSource = "IT.png", LANG = "it-IT" });
            itemsLanguagesList.Add(new ListViewItem { Title = "pt", IconSource = "PT.png", LANG = "pt-PT" });
            // If no entry's LANG equals the saved value, or nothing is saved, the selection stays
            // null.
            if (Application.Current.Properties.ContainsKey("id"))
            {
                var language = Application.Current.Properties["id"] as string;
                foreach (ListViewItem item in itemsLanguagesList)
                {
                    if (language == item.LANG)
                    {
                        // The backing field is set directly instead of the property, so
                        // construction does not call updateValues. Nothing is saved, the culture
                        // is not changed and the web view is not reloaded.
                        _selectedLanguage = item;
                        break;
                    }
                }
            }
            itemsLanguages = itemsLanguagesList;
        }

        /// <summary>
        /// Sets every title again, so its binding reads it in the current language.
        /// </summary>
        private void updateTitles()
        {
            foreach (ListViewItem item in itemsListView){
                item.Title = item._title;
            }
            foreach (ListViewItem item in itemsSettings){
                item.Title = item._title;
            }
            foreach (ListViewItem item in itemsLanguages){
                item.Title = item._title;
            }
        }

        public void updateValues(){
            if(_selectedLanguage != null){
                // This stores the culture name under the same "id" key the App constructor reads.
                // For example, choosing "fr" saves "fr-FR".
                Application.Current.Properties["id"] = _selectedLanguage.LANG;
                CrossMultilingual.Current.CurrentCultureInfo = new CultureInfo(_selectedLanguage.LANG);
            // The culture is switched before this lookup so that Translate on the next line
            // resolves "generalLink" in the newly chosen language. The main page must contain an
            // element named "webPage".
            WebPage wp = Application.Current.MainPage.FindByName<WebPage>("webPage");
            var uri = "generalLink".Translate();
            wp.loadURL(uri);
            }
            
            // Runs whether or not a language is selected, so the titles always reflect the current
            // culture.
            updateTitles();
        }
    }
}
