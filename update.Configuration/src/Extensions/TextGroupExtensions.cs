using System.Linq;
using update.Configuration.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using LanguageText = update.Configuration.Contracts.LanguageText;

namespace update.Configuration.Extensions
{
    public static class TextGroupExtensions
    {
        /// <summary>
        /// Returns the default <see cref="TextEntry.Text">text</see> stored in a <see cref="TextEntry"/>
        /// container
        /// </summary>
        /// <param name="entry">a <see cref="TextEntry"/> container holding the text to be returned</param>
        /// <returns>this method will return a <see cref="string"/></returns>
        public static string GetText([CanBeNull] this TextEntry entry)
        {
            return entry == null ? null : entry.Text;
        }

        /// <summary>
        /// Falls back to defaultText both when entry is null and when its Text is null.
        /// </summary>
        public static string GetText([CanBeNull] this TextEntry entry, string defaultText)
        {
            string text = entry == null ? defaultText : entry.Text;
            return text ?? defaultText;
        }

        public static string GetText([CanBeNull] this TextEntry entry, LanguageUid crmLanguage)
        {
            if (entry == null)
                return null;

            if (entry.LanguageTexts == null || entry.LanguageTexts.Length == 0)
                return entry.Text;

            foreach (LanguageText languageText in entry.LanguageTexts)
            {
                // The first language text for crmLanguage wins; with no match the default Text is
                // used.
                if (languageText.CrmLanguage.Equals(crmLanguage))
                    return languageText.Text;
            }

            return entry.Text;
        }


        /// <summary>
        /// Enumerates the text entries in the <paramref name="textGroup"/> and returns the text part of any <see cref="TextEntry"/>
        /// </summary>
        /// <param name="textGroup">a <see cref="TextGroup"/> providing access to a collection of <see cref="TextEntry"/> containers</param>
        /// <returns>A collection of <see cref="string">text</see> values extracted from the <see cref="TextEntry">TextGroups TextEntry container</see> or null, 
        /// if the <paramref name="textGroup"/> argument was null</returns>
        [CanBeNull]
        public static string[] GetTexts([CanBeNull] this TextGroup textGroup)
        {
            if (textGroup == null)
                return null;

            if (textGroup.Texts == null || textGroup.Texts.Length == 0)
                return new string[] { };

            // The result keeps the same length and positions as Texts; a null entry gives a null
            // text.
            string[] texts = new string[textGroup.Texts.Length];
            // ReSharper disable once PossibleNullReferenceException
            for (int index = 0; index < textGroup.Texts.Length; index++)
                texts[index] = textGroup.Texts[index] == null ? null : textGroup.Texts[index].Text;

            return texts;
        }

        [CanBeNull]
        public static string[] GetTexts([CanBeNull] this TextGroup textGroup, LanguageUid crmLanguage)
        {
            if (textGroup == null)
                return null;

            if (textGroup.Texts == null || textGroup.Texts.Length == 0)
                return new string[] { };

            // Null entries in Texts are passed through as null, because GetText accepts a null
            // entry.
            return textGroup.Texts.Select(text => text.GetText(crmLanguage)).ToArray();
        }

        /// <summary>
        /// Returns a a single text value that is stored in a <see cref="TextEntry">container object</see>
        /// </summary>
        /// <param name="textGroup">a  <see cref="TextGroup"/> container providing access to an arbitrary
        /// collection of <see cref="TextEntry"> containers</see></param>
        /// <param name="textIndex">contains the zero-based text index</param>
        /// <param name="defaultValue">contains the default value that should be returned, if either the 
        /// <paramref name="textGroup"/> object is empty, the <paramref name="textIndex"/> is out of range 
        /// or the text value in the <see cref="TextEntry"/> is null. To enforce that an exception will 
        /// be thrown if any necessary container object couldn't be found, the caller can also provider
        /// a null value.</param>
        public static string GetText([CanBeNull] this TextGroup textGroup, int textIndex, string defaultValue)
        {
            if (textGroup == null)
                return defaultValue;

            // Only the upper bound is checked; a negative textIndex throws, and so does a null
            // entry at a valid index.
            if (textGroup.Texts == null || textIndex >= textGroup.Texts.Length)
                return defaultValue;

            return textGroup.Texts[textIndex].Text ?? defaultValue;
        }

        public static string GetTextAliasFromMeaning([CanBeNull] this TextEntry entry)
        {
            string meaning = entry == null || entry.Meaning == null ? null : entry.Meaning;
            if (meaning == null)
                return null;

            // Returns the part before the first colon, e.g. "abc:def" gives "abc"; a meaning
            // without a colon is returned unchanged.
            int colonIndex = meaning.IndexOf(':');
            if (colonIndex >= 0)
                return meaning.Substring(0, colonIndex);

            return meaning;
        }

    }

}
