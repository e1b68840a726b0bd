/*
 * Serializes text groups, text entries, language texts and text uids. The two public TextGroup
 * writers share a private Feed, which writes the element header and calls the given feeder only
 * when Texts is non-null. That means a null Texts leaves out the "texts" array or "keys" object.
 * The IConfiguration extensions look a group up by name through an ITextGroupService and write its
 * strings as plain arrays.
 */
using System;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;
using Action = System.Action;

namespace update.Configuration.Web.Extensions
{
    public static class TextGroupsExtensions
    {
        public static void Feed( this TextGroup textGroup, IChannelWriter writer, string name=null )
        {
            textGroup.Feed( writer, name, () =>
            {
                writer.WriteArrayStart( "texts" );
                foreach (TextEntry textEntry in textGroup.Texts)
                {
                    // A null entry or null text becomes an empty string, so each array position
                    // still matches the entry's index.
                    writer.Write( textEntry?.Text ?? string.Empty );
                }
                writer.WriteArrayEnd();
            } );
        }

        public static void FeedKeys( this TextGroup textGroup, IChannelWriter writer, string name =null )
        {
            textGroup.Feed( writer, name, () =>
            {
                writer.WriteElementStart( "keys" );
                for (int i = 0; i < textGroup.Texts.Length; i++)
                {
                    // Each alias maps to its index. For example, the entry at index 2 writes its
                    // alias with the value 2.
                    writer.Write(textGroup.Texts[i].GetTextAliasFromMeaning(), i);
                }
                writer.WriteElementEnd();
            } );
        }

        /// <summary>
        /// This private overload differs from the public ones by its Action parameter. A null name
        /// makes the element name "textGroup".
        /// </summary>
        private static void Feed( this TextGroup textGroup, IChannelWriter writer, string name, Action feeder)
        {
            writer.WriteElementStart( name ?? "textGroup" );
            writer.Write( "unitId", textGroup.UnitId );
            writer.Write( "name", textGroup.Name );
            if (textGroup.Texts != null)
            {
                feeder();
            }
            writer.WriteElementEnd();
        }

        public static void FeedTexts( this IConfiguration config, IChannelWriter writer, string textGroupName )
        {
            ITextGroupService txtGroupService = config.Application.CreateUnitService<ITextGroupService>( config );
            TextGroup txtGroup = txtGroupService.GetUnit( textGroupName );
            writer.WriteArrayStart( textGroupName );
            // When the group is not found, the result is an empty array that still carries the
            // group's name.
            string[] txts = txtGroup == null ? null : txtGroup.GetTexts();
            if (txts != null)
            {
                foreach (string txt in txts)
                {
                    writer.Write( txt ?? string.Empty );
                }
            }
            writer.WriteArrayEnd();
        }

        public static void Feed( this IConfiguration config, IChannelWriter writer, string textGroupName)
        {
            // This writes a positional array: the group name first, then a nested "Texts" array. A
            // missing group gives its name followed by an empty array.
            writer.WriteArrayStart( textGroupName );
            writer.Write( textGroupName);
            writer.WriteArrayStart("Texts");
            ITextGroupService txtGroupService = config.Application.CreateUnitService<ITextGroupService>( config );
            TextGroup txtGroup = txtGroupService.GetUnit( textGroupName );
            string[] txts = txtGroup == null ? null : txtGroup.GetTexts();
            if (txts != null)
            {
                foreach (string txt in txts)
                {
                    writer.Write( txt ?? string.Empty );
                }
            }
            writer.WriteArrayEnd();
            writer.WriteArrayEnd();
        }

        public static void Feed( this TextEntry textEntry,IChannelWriter writer, string elementName = null )
        {
            writer.WriteElementStart( elementName ?? "textEntry" );
            writer.Write( "text", textEntry.Text );
            // The uid is nested under its default element name "textUid".
            textEntry.TextUid.Feed( writer );
            writer.Write( "meaning", textEntry.Meaning );
            if (textEntry.LanguageTexts != null)
            {
                writer.WriteArrayStart( "languageTexts" );
                foreach (LanguageText lanText in textEntry.LanguageTexts)
                {
                   lanText.Feed(writer);
                }
                writer.WriteArrayEnd();
            }
            writer.WriteElementEnd();
        }

        public static void Feed( this LanguageText languageText, IChannelWriter writer, string elementName = null )
        {
            writer.WriteElementStart( elementName ?? "languageText" );
            // The language is written as its string form.
            writer.Write( "crmLanguage", languageText.CrmLanguage.ToString() );
            writer.Write( "text", languageText.Text );
            writer.WriteElementEnd();
        }

        public static void Feed( this TextUid textUid, IChannelWriter writer, string elementName = null )
        {
            writer.WriteElementStart( elementName ?? "textUid" );
            writer.Write( "textGroupId", textUid.TextGroupId );
            writer.Write( "textId", textUid.TextId );
            writer.WriteElementEnd();
        }
    }
}
