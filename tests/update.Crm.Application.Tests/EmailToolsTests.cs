/*
 * Calls EmailTools directly for recipient-kind parsing and for domain conversion. It reaches the
 * placeholder converter of LegacyTools only by reflection, looking that type up by full name in
 * the assembly that holds EmailTools. Each test pins input strings to exact outputs, so any change
 * in mapping, case handling or placeholder syntax fails an equality check.
 */
using update.Crm.Contracts.Catalogs;
using update.Crm.Lib;
using Xunit;

namespace update.Crm.Application.Tests
{
    /// <summary>
    /// The e-mail rules the application layer carries: participation names, international domains and
    /// legacy placeholders in e-mail templates.
    /// </summary>
    public class EmailToolsTests
    {
        [Fact]
        public void ParticipationTypeParsesRecipientKindsNamesAndRejectsUnknown()
        {
            ParticipationType type;
            // "BCC" here and "cc" below are matched whatever their case. They map to Informational
            // and Optional, and "required" maps to To.
            Assert.True(EmailTools.TryParseParticipationType("BCC", out type));
            Assert.Equal(ParticipationType.Informational, type);
            Assert.True(EmailTools.TryParseParticipationType("cc", out type));
            Assert.Equal(ParticipationType.Optional, type);
            Assert.True(EmailTools.TryParseParticipationType("required", out type));
            Assert.Equal(ParticipationType.To, type);
            // A number is not accepted as an enum value. An unknown word fails, and null returns
            // false rather than throwing.
            Assert.False(EmailTools.TryParseParticipationType("7", out type));
            Assert.False(EmailTools.TryParseParticipationType("someone", out type));
            Assert.False(EmailTools.TryParseParticipationType(null, out type));
        }

        [Fact]
        public void InternationalDomainBecomesAscii()
        {
            // Only the part after '@' is converted, to its IDNA (Punycode) ASCII form. Text
            // without '@' comes back unchanged, and null becomes the empty string.
            Assert.Equal("anna@xn--mller-kva.example", EmailTools.FixInternationalDomainName("anna@müller.example"));
            Assert.Equal("no-domain", EmailTools.FixInternationalDomainName("no-domain"));
            Assert.Equal(string.Empty, EmailTools.FixInternationalDomainName(null));
        }

        [Fact]
        public void LegacyPlaceholdersBecomeBraces()
        {
            // GetMethod finds a public method by name, and Invoke with a null target calls it as
            // static.
            var convert = typeof(EmailTools).Assembly.GetType("update.Crm.Lib.LegacyTools").GetMethod("ConvertPlaceholders");
            // "%3" becomes "{3}", and "%VAR:Offer;" becomes "{Offer}" once the "%VAR:" prefix and
            // the trailing ';' are removed.
            Assert.Equal("Dear {3} {4}, see {Offer}", convert.Invoke(null, new object[] { "Dear %3 %4, see %VAR:Offer;" }));
            // The "/VAR:name;" form is converted the same way as "%VAR:name;".
            Assert.Equal("{Rep} wrote", convert.Invoke(null, new object[] { "/VAR:Rep; wrote" }));
        }
    }
}
