/*
 * Hosts one web view and gives callers load, reload and back or forward navigation on it. It also
 * hands mailto links to the device instead of loading them. Handlers are attached in the
 * constructor, once the XAML has built the view.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.ComponentModel;
using PropertyChangingEventArgs = Xamarin.Forms.PropertyChangingEventArgs;

using Plugin.Multilingual;
using elvoro.Helpers;

namespace elvoro
{
    public partial class WebPage : ContentPage
    {
        public WebPage()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates mainWebView.
            this.mainWebView.Navigating += webOnNavigating;
            this.mainWebView.Navigated += webOnEndNavigating;

            this.mainWebView.PropertyChanged += w_PropertyChanged;
            this.mainWebView.PropertyChanging += w_PropertyChanging;


        }



        public void Refresh()
        {
             // Reloads by assigning the current address again. This needs the source to be a URL
             // source, such as one set through loadURL; otherwise the cast gives null.
             var source = mainWebView.Source as UrlWebViewSource;
             mainWebView.Source = source.Url;

        }


        public void loadURL(string url){
            // The string becomes a URL web view source through the library's implicit conversion.
            mainWebView.Source = url;
        }


        public Boolean CanGoForward()
        {
            return mainWebView.CanGoForward;
        }

        public Boolean CanGoBackward()
        {
            return mainWebView.CanGoBack;
        }

        public void GoForward()
        {
            
              mainWebView.GoForward() ;

        }
        public void GoBack()
        {
            
              mainWebView.GoBack();
        

        }

        void webOnNavigating(object sender, WebNavigatingEventArgs e)
        {
            // Mailto links go to the device's mail handler. Cancelling keeps the web view on its
            // current page instead of trying to load the link.
            if (e.Url.StartsWith("mailto"))
            {
                Device.OpenUri(new Uri(e.Url));
                e.Cancel = true;
            }
        }

        void webOnEndNavigating(object sender, WebNavigatedEventArgs e)
        {

        }

        private void w_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void w_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
        }
    }
}
