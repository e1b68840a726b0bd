/*
 * Holds one message's translations keyed by LanguageUid. Load takes the id from the "code"
 * attribute and one translation from each "message" child.
 */
namespace update.Lib
{
	using System;
	using System.Collections.Generic;
    using System.Xml;
	
	using update.Lib.Contracts;
    using update.Lib.Xml;

	internal class LocalizedString
	{
		public LocalizedString() 
		{
			Translations = new Dictionary<LanguageUid, string>();
		}
		
		public IDictionary<LanguageUid, string> Translations { get; private set; }
		
		public string Id { get; set; }
		
		public void AddString(LanguageUid language, string translation) 
		{
			// An existing translation for the same language is overwritten.
			Translations[language] = translation;
		}

        public void Load(XmlNode node)
        {
            var id = node.GetAttributeValue("code", (string) null);
            Id = id;
            
            var xmlNodeList = node.SelectNodes("message");
            if (xmlNodeList != null)
            {
                foreach (XmlNode xmlNode in xmlNodeList)
                {
                    // When the language attribute is missing, the default language's name is used.
                    // Enum.Parse is case-sensitive and throws on unknown names.
                    var nodeLanguage = xmlNode.GetAttributeValue("language", LocalizedStringDictionary.DefaultLanguage.ToString());

                    //check for languageno
                    var language = (LanguageCode) Enum.Parse(typeof (LanguageCode), nodeLanguage);
                    // When languageNo is absent or empty, the number is 0. Int32.Parse throws on
                    // non-numeric text.
                    var languageNo = 0;
                    var strLanguageNo = xmlNode.GetAttributeValue("languageNo", (string) null);
                    if (!string.IsNullOrEmpty(strLanguageNo))
                    {
                        languageNo = Int32.Parse(strLanguageNo);
                    }
                    var culture = new LanguageUid(language, languageNo);
                    // A later message with the same language and number replaces an earlier one.
                    Translations[culture] = xmlNode.InnerText;
                }
            }
        }
	}
}
