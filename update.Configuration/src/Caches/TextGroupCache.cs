/*
 * Extends the text group cache with custom texts. After the base entities load, it reads the
 * TextGroupCustomText rows and folds them into one TextGroupText per text id, which holds a text
 * for each language.
 */
using System;
using System.Collections.Generic;
using update.Configuration.Entities;
using update.Lib.Contracts.Annotations;
using update.Configuration.Lib;
using update.Lib.Logging;

namespace update.Configuration.Caches
{
    internal class TextGroupCache : EntityCache<TextGroup>
    {
        /// <summary>
        /// Replaced with an empty dictionary on every Init, so it is non-null afterwards, even for
        /// dummy configurations.
        /// </summary>
        public IDictionary<int, TextGroupText> CustomTexts { get; private set; }

        /// <summary>
        /// Init the entity cache.
        /// </summary>
        /// <param name="config">External configuration loader.</param>
        public override void Init(Configuration config)
        {
            base.Init(config);

            CustomTexts = new Dictionary<int, TextGroupText>();  
            // Dummy configurations skip reading custom texts and keep the empty dictionary.
            if(config.IsDummyConfiguration)
                return;
                      
            IEnumerable<TextGroupCustomText> customTexts = ReadAllEntities<TextGroupCustomText>(config);

            BuildCustomTexts(customTexts);
        }

        private void BuildCustomTexts(IEnumerable<TextGroupCustomText> customTexts)
        {
            if (customTexts == null)
                return;
            
            foreach (var text in customTexts)
            {
                TextGroupText textGroupText;
                // The first row for a text id sets its config id, index, meaning and group. Later
                // rows for the same id only add languages.
                if (!CustomTexts.TryGetValue(text.TextId, out textGroupText))
                {
                    textGroupText = new TextGroupText
                    {
                        ConfigId = text.ConfigId,
                        Id = text.TextId,                        
                        Index = text.Index,
                        Meaning = text.Meaning,
                        TextGroupId = text.TextGroupId                            
                    };
                    CustomTexts.Add(textGroupText.Id, textGroupText);
                } 
                // Meaning is taken from a later row only while it is still null.
                if(textGroupText.Meaning == null && text.Meaning != null)
                    textGroupText.Meaning = text.Meaning;
                // Placeholders are converted through LegacyTools before the text is stored for the
                // row's language.
                textGroupText.SetTextForLanguage(text.LanguageId, LegacyTools.ConvertPlaceholders(text.Text));        
            }
        }
    }
}
