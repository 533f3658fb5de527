/*
 * Looks up localized strings in an embedded resource table for the culture the multilingual plugin
 * reports, falling back to the key itself when no entry exists. XAML uses it as a markup
 * extension, with Text as its content, and code calls the static Translate; both share one
 * resource manager.
 */
using System;
using System.Reflection;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Multilingual;

namespace elvoro.Helpers
{
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        const string ResourceId = "elvoro.AppResources";

        /// <summary>
        /// Created on first lookup and then shared by every instance and by Translate.
        /// </summary>
        static readonly Lazy<ResourceManager> resmgr = new Lazy<ResourceManager>(() => new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly));

        public string Text { get; set; }

        public static String Translate(String t) {

            // A null key yields an empty string without a lookup.
            if(t==null){ return ""; }

            var ci = CrossMultilingual.Current.CurrentCultureInfo;
            var translation = resmgr.Value.GetString(t, ci);
            if (translation == null)
            {
                // A key with no entry is shown as-is, so untranslated text stays readable.
                translation = t; 
            }
            return translation;
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null )
            {
                return "";
            }

            var ci = CrossMultilingual.Current.CurrentCultureInfo;
            var translation = resmgr.Value.GetString(Text, ci);
            if (translation == null)
            {
                translation = Text; 
            }
            return translation;
        }
    }
}
