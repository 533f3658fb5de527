/*
 * Exposes three list views of a Xamarin.Forms page through read-only properties so other code can
 * reach them.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace elvoro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterPage : ContentPage
    {
        public ListView ListView { get { return listView; } }
        public ListView Settings { get { return listViewSettings; } }
        public ListView ListViewLanguages { get { return listViewLanguages; } }
        public MasterPage()
        {
            // Builds the page from its XAML, which sets the list views these properties return.
            InitializeComponent();
        }
    }
}
