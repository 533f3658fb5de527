// Stand-in for the Plugin.Multilingual package, which no registry serves here: it holds only what
// the app calls, the current culture, starting from the device's.
using System.Globalization;

namespace Plugin.Multilingual
{
    public class CrossMultilingual
    {
        public static CrossMultilingual Current { get; } = new CrossMultilingual();

        public CultureInfo CurrentCultureInfo { get; set; } = CultureInfo.CurrentUICulture;
    }
}
