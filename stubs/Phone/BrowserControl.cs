// Stands in for the phone platform's web view renderer: it plays the browser control of a WebView,
// keeping the history of the addresses seen. No page is fetched; the address is what it shows.
using System.Collections.Generic;
using Xamarin.Forms;

namespace elvoro.Phone
{
    public class BrowserControl
    {
        readonly WebView view;
        readonly IWebViewController controller;
        readonly List<string> history = new List<string>();
        int index = -1;
        WebViewSource shown;

        public BrowserControl(WebView view)
        {
            this.view = view;
            controller = view;
            view.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == WebView.SourceProperty.PropertyName && view.Source != shown)
                {
                    loadSource();
                }
            };
            controller.GoBackRequested += (sender, e) => move(-1, WebNavigationEvent.Back);
            controller.GoForwardRequested += (sender, e) => move(1, WebNavigationEvent.Forward);
            loadSource();
        }

        public string Url
        {
            get { return index < 0 ? "" : history[index]; }
        }

        /// <summary>
        /// A navigation that starts in the browser control, such as a tapped link. An address equal
        /// to the shown one is reloaded and adds no history.
        /// </summary>
        public void Open(string url)
        {
            navigate(url, WebNavigationEvent.NewPage, () =>
            {
                if (url != Url)
                {
                    history.RemoveRange(index + 1, history.Count - index - 1);
                    history.Add(url);
                    index++;
                }
            });
        }

        void loadSource()
        {
            var source = view.Source as UrlWebViewSource;
            if (source != null)
            {
                Open(source.Url);
            }
        }

        void move(int step, WebNavigationEvent kind)
        {
            if (index + step >= 0 && index + step < history.Count)
            {
                navigate(history[index + step], kind, () => index += step);
            }
        }

        /// <summary>
        /// Navigating may cancel; otherwise the history moves, the shown address is set without
        /// loading it again (a Source change to the shown source loads nothing, even when Xamarin.Forms
        /// delays it until an outer Source change ends), and Navigated follows.
        /// </summary>
        void navigate(string url, WebNavigationEvent kind, System.Action commit)
        {
            var source = new UrlWebViewSource { Url = url };
            var navigating = new WebNavigatingEventArgs(kind, source, url);
            controller.SendNavigating(navigating);
            if (navigating.Cancel)
            {
                return;
            }
            commit();
            controller.CanGoBack = index > 0;
            controller.CanGoForward = index < history.Count - 1;
            shown = source;
            ((IElementController)view).SetValueFromRenderer(WebView.SourceProperty, source);
            controller.SendNavigated(new WebNavigatedEventArgs(kind, source, url, WebNavigationResult.Success));
        }
    }
}
