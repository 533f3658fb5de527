/*
 * Sets the culture on CrossMultilingual, then checks both entry points of TranslateExtension
 * against four cases: a translated key, a culture falling back to the neutral text, a key with no
 * entry returning itself, and null returning an empty string.
 */
using System.Globalization;
using Plugin.Multilingual;
using Xunit;
using elvoro.Helpers;

namespace elvoro.Tests
{
    // Every title and link goes through these rules; ProvideValue must follow Translate.
    public class TranslateTests
    {
        static void AssertTranslates(string culture, string key, string expected)
        {
            CrossMultilingual.Current.CurrentCultureInfo = new CultureInfo(culture);
            Assert.Equal(expected, TranslateExtension.Translate(key));
            // A null service provider is passed here, so ProvideValue has to work without one.
            Assert.Equal(expected, new TranslateExtension { Text = key }.ProvideValue(null));
        }

        [Fact]
        public void KeyInTheCultureFileGivesItsTranslation()
        {
            AssertTranslates("de-DE", "general", "Allgemein");
        }

        [Fact]
        public void CultureWithoutFileFallsBackToNeutralText()
        {
            AssertTranslates("en-GB", "general", "General");
        }

        [Fact]
        public void KeyWithoutEntryGivesItself()
        {
            AssertTranslates("de-DE", "Back", "Back");
        }

        [Fact]
        public void NullGivesEmpty()
        {
            AssertTranslates("de-DE", null, "");
        }
    }
}
