using System;

namespace elvoro.Helpers
{
    /// <summary>
    /// Lets a key be translated as "key".Translate(), with the rules of TranslateExtension.Translate.
    /// </summary>
    public static class StringExtensions
    {
        public static String Translate(this String t)
        {
            return TranslateExtension.Translate(t);
        }
    }
}
