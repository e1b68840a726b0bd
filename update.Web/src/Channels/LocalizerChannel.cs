/*
 * Every method fetches a service from the channel's Services and hands the call straight to it,
 * with no checks or changes of its own: the localizer handles reading and saving texts and listing
 * languages, and the session's data model handles placeholder resolution. The five read methods
 * carry HttpMethodProtection set to NotAllowed. SaveTexts is the only method that keeps the
 * default ChannelMethod attribute. Texts can be addressed in three ways: by a record uid plus a
 * field name, by a stat and sequence number pair, or by a FieldUid.
 */
#region + Using Directives

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using Language = update.Crm.Contracts.Services.Language;
using LocalizedTexts = update.Crm.Contracts.Services.LocalizedTexts;

#endregion

namespace update.Web.Channels;

#region LocalizerChannel

/// <summary>
/// This channel provides reading and saving of localized texts.
/// </summary>
[Channel]
public class LocalizerChannel : Channel
{
    #region + Methods

    [ChannelMethod(HttpMethodProtection = HttpMethodProtectionOptions.NotAllowed)]
    public LocalizedTexts GetTextsForRecord(RecordUid uid, string field)
    {
        var localizer = Services.Get<ICrmLocalizer>();
        return localizer.ReadTexts(uid, field);
    }

    [ChannelMethod(HttpMethodProtection = HttpMethodProtectionOptions.NotAllowed)]
    public LocalizedTexts GetTexts(int statNo, int seqNo)
    {
        var localizer = Services.Get<ICrmLocalizer>();
        // The two integers are packed into a StatSeqNo key. This overload therefore addresses
        // texts by that number pair rather than by a record or a field.
        return localizer.ReadTexts(new StatSeqNo(statNo, seqNo));
    }

    [ChannelMethod(HttpMethodProtection = HttpMethodProtectionOptions.NotAllowed)]
    public LocalizedTexts GetTextsForField(FieldUid field)
    {
        var localizer = Services.Get<ICrmLocalizer>();
        return localizer.ReadTexts(field);
    }

    [ChannelMethod]
    public LocalizedTexts SaveTexts(LocalizedTexts texts)
    {
        var localizer = Services.Get<ICrmLocalizer>();
        localizer.SaveTexts(texts);
        // The caller gets back the same object it sent. Any state that SaveTexts leaves on that
        // object is what the client sees.
        return texts;
    }

    [ChannelMethod(HttpMethodProtection = HttpMethodProtectionOptions.NotAllowed)]
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    public ICollection<Language> GetLanguages()
    {
        var localizer = Services.Get<ICrmLocalizer>();
        return localizer.GetLanguages();
    }

    [ChannelMethod(HttpMethodProtection = HttpMethodProtectionOptions.NotAllowed)]
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    public string ResolvePlaceholders(string text, int languageNo)
    {
        // Placeholders are resolved by the session's data model for the given languageNo, not by
        // the localizer used in the other methods.
        var session = Services.Get<ISession>();
        return session.DataModel.ResolvePlaceholders(text, languageNo);
    }

    #endregion
}

#endregion
