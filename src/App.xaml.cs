/*
 * Applies the language stored under the "id" application property before the XAML is loaded and
 * the main page is created, so both are built in that culture.
 */
using System.Globalization;
using Plugin.Multilingual;
using Xamarin.Forms;

using Xamarin.Forms.Xaml;

namespace elvoro
{
    public partial class App : Application
    {
        public App()
        {
            if (Application.Current.Properties.ContainsKey("id"))
            {
                var language = Application.Current.Properties["id"];
                // The stored value is cast with "as string", so a non-string value becomes null,
                // and CultureInfo throws on null or on an unknown culture name.
                CrossMultilingual.Current.CurrentCultureInfo = new CultureInfo(language as string);
            }
            InitializeComponent();
            
            MainPage = new MainPage();
        }

        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
