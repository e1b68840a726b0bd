/*
 * Two channel entry points fill PDF bonus-agreement forms from CRM data and store each result as a
 * new document linked to the record the channel was called for. Each method reads one record
 * through the X3 link and a linked FI record, loads a fixed D1 template, fills its AcroForm fields
 * with iTextSharp and flattens them. It then creates a D1 record, saves the PDF bytes under that
 * record's Uid and links it back. Both methods share only the injected Services. Any exception
 * inside the try block is turned into a fallback document key instead of being thrown.
 */
using System;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Lib;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Links;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Extensions;
using update.Crm.Contracts.Links;
using update.Crm.Extensions;
using update.Crm.BusinessObjects;
using System.IO;
using iTextSharp.text.pdf;
using update.Lib.Extensions;
using update.Lib.Contracts.Services;
using update.Web.Base.Contracts.Channels;
using update.Web.Channels;
using System.Text.RegularExpressions;

namespace LORRALOR.Template.Channels
{
    internal partial class GarraTec : Channel
    {
        /// <summary>
        /// Produces the fuller of the two forms and returns the document key of the newly stored
        /// PDF. Besides plain field copies, it derives the year text, picks one of two introduction
        /// paragraphs and builds the attachments list from yes/no fields. On any failure it returns
        /// the key built for record id "0" in D1.
        /// </summary>
        public string CHBonus4FFS(IChannelWriter writer, AppointmentRecordOptions options)
        {

            // This check sits outside the try block, so a null options argument reaches the caller
            // as ArgumentNullException rather than turning into the fallback key.
            if (options == null) throw new ArgumentNullException("options");
            var services = Services;

            try
            {

                // Unlike the null check above, this exception is thrown inside the try block, so a
                // missing or invalid link ends in the catch and yields the fallback key.
                if ((options.X3Link == null) || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }
                // Fixed D1 record holding the PDF template for this form; the other method uses a
                // different template record.
                RecordUid uid_Vorlage = RecordUid.Parse("D1", "x0000000300000427");
                // Uid of the calling record, used both to find the linked FI record and as the
                // link target for the new document.
                RecordUid link = RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());



                // The read runs against whatever info area the X3 link points to, so the field
                // numbers below must exist there.
                var firmaservice = services.GetInfoAreaService(options.X3Link.InfoAreaId);
                var firmacommand = firmaservice.CreateCommand<IReadCommand>();
                firmacommand.RecordId = options.X3Link.RecordId;
                // Every field read through firma_bo below has to be listed here, because Get only
                // sees the requested output fields.
                firmacommand.OutputFields.Add(7047,
                                    7087,
                                    7088,
                                    88,
                                    7089,
                                    7084,
                                    7059,
                                    7016,
                                    7081,
                                    7045,
                                    7044,
                                    7043,
                                    7042,
                                    7041,
                                    7034,
                                    7033,
                                    7032,
                                    7031,
                                    7030,
                                    7028,
                                    7027,
                                    7026,
                                    7025,
                                    7022,
                                    7021,
                                    7020,
                                    7016,
                                    7013,
                                    7012,
                                    7011,
                                    7010,
                                    7006,
                                    7000,
                                    76,
                                    75,
                                    74,
                                    65,
                                    64,
                                    63,
                                    49,
                                    48,
                                    47,
                                    42,
                                    41,
                                    22,
                                    21,
                                    20,
                                    7052,
                                    7053,
                                    7049,
                                    7050,
                                    7051,
                                    7056
                                    );

                // firma_bo supplies the bonus terms, firmaBO below supplies the address block.
                var firma_bo = firmacommand.Execute();

                // Reads the name, number, postal and street fields of the first FI record linked
                // to the calling record; LimitTo(1) keeps only one even if several are linked.
                var resultsFirma = (services.FromInfoArea("FI")
                    .Select(2, 3, 7, 8, 10)
                    .LinkedTo(LinkTools.CreateLink(link))
                    .LimitTo(1)
                    .Execute());

                // If no FI record is linked, the later Get calls on firmaBO fail and the method
                // ends in the catch.
                var firmaBO = resultsFirma.FirstBusinessObjectOrDefault();


                // Not disposed here; the template bytes live only until PdfReader has parsed them.
                var documentStream = new MemoryStream();
                IDocumentsService docService = services.Get<IDocumentsService>();
                // LoadDocument leaves the stream position at its end, which is why it is rewound
                // before reading.
                docService.LoadDocument(uid_Vorlage, documentStream);


                // pdfstream receives the stamped output; its bytes are copied out before the using
                // block ends.
                using (MemoryStream pdfstream = new MemoryStream())
                {

                    // PdfReader reads from the current position, so without this rewind it would
                    // see no data.
                    documentStream.Position = 0;
                    PdfReader reader = new PdfReader(documentStream);
                    // The stamper copies the template into pdfstream while allowing its form
                    // fields to be changed.
                    PdfStamper stamper = new PdfStamper(reader, pdfstream);
                    AcroFields fields = stamper.AcroFields;



                    // SetField names must match the template's field names exactly; a name the
                    // template lacks is not filled.
                    fields.SetField("Firma", firmaBO.Get(2).ToString());
                    fields.SetField("Straße", firmaBO.Get(10).ToString());
                    fields.SetField("HDLNummer", firmaBO.Get(3).ToString());
                    // Postal code and city share one form field, joined by a space, e.g. "12345"
                    // and "Stadt" give "12345 Stadt".
                    fields.SetField("PLZ_Ort", firmaBO.Get(7).ToString() + " " + firmaBO.Get(8).ToString());
                    fields.SetField("FM_Ort_Datum", firma_bo.Get(7045).ToString());
                    fields.SetField("teur5", firma_bo.Get(7044).ToString());
                    fields.SetField("teur4", firma_bo.Get(7043).ToString());
                    fields.SetField("ab5", firma_bo.Get(7042).ToString());
                    fields.SetField("ab4", firma_bo.Get(7041).ToString());
                    fields.SetField("Produktbonus", firma_bo.Get(7034).ToString());
                    fields.SetField("stufeproz5", firma_bo.Get(7033).ToString());
                    fields.SetField("stufeproz4", firma_bo.Get(7032).ToString());
                    fields.SetField("stufeteur5", firma_bo.Get(7031).ToString());
                    fields.SetField("stufeteur4", firma_bo.Get(7030).ToString());
                    fields.SetField("TST_partnernr", firma_bo.Get(7028).ToString());
                    fields.SetField("TST_plzort", firma_bo.Get(7027).ToString());
                    fields.SetField("Formulartext2", firma_bo.Get(7026).ToString());
                    fields.SetField("Formulartext1", firma_bo.Get(7025).ToString());
                    fields.SetField("FML_ProdText", firma_bo.Get(7022).ToString());
                    // Fields 7021, 7020, 7016, 22, 21 and 20 go through GetCatalogText, so the
                    // form shows catalog text rather than what Get returns for them.
                    fields.SetField("TST_pb", firma_bo.GetCatalogText(7021).ToString());
                    fields.SetField("TST_gb", firma_bo.GetCatalogText(7020).ToString());
                    fields.SetField("TST_vp", firma_bo.GetCatalogText(7016).ToString());
                    fields.SetField("teur3", firma_bo.Get(7013).ToString());
                    fields.SetField("teur2", firma_bo.Get(7012).ToString());
                    fields.SetField("teur1", firma_bo.Get(7011).ToString());
                    fields.SetField("ab1", firma_bo.Get(7010).ToString());
                    fields.SetField("Allgemein2", firma_bo.Get(7006).ToString());
                    fields.SetField("Allgemein", firma_bo.Get(7000).ToString());
                    fields.SetField("stufeproz3", firma_bo.Get(76).ToString());
                    fields.SetField("stufeproz2", firma_bo.Get(75).ToString());
                    fields.SetField("stufeproz1", firma_bo.Get(74).ToString());
                    fields.SetField("gültigab", firma_bo.Get(65).ToString());
                    fields.SetField("gültigbis", firma_bo.Get(64).ToString());
                    fields.SetField("Produktquote", firma_bo.Get(63).ToString());
                    fields.SetField("stufeteur3", firma_bo.Get(49).ToString());
                    fields.SetField("stufeteur2", firma_bo.Get(48).ToString());
                    fields.SetField("stufeteur1", firma_bo.Get(47).ToString());
                    fields.SetField("ab3", firma_bo.Get(42).ToString());
                    fields.SetField("ab2", firma_bo.Get(41).ToString());
                    fields.SetField("TST_zahlung", firma_bo.GetCatalogText(22).ToString());
                    fields.SetField("TST_bvart", firma_bo.GetCatalogText(21).ToString());
                    fields.SetField("TST_herkunft", firma_bo.GetCatalogText(20).ToString());
                    fields.SetField("Produktanteil2", firma_bo.Get(7052).ToString());
                    fields.SetField("Produktbonus2", firma_bo.Get(7053).ToString());
                    fields.SetField("versstaff1", firma_bo.Get(7049).ToString());
                    fields.SetField("versstaff2", firma_bo.Get(7050).ToString());
                    fields.SetField("versstaff3", firma_bo.Get(7051).ToString());
                    fields.SetField("HF_Prod_ab", firma_bo.Get(7056).ToString());
                    fields.SetField("HF_SUB_Text", firma_bo.Get(7081).ToString());


                    // Only the years of fields 65 and 64 matter here; the full values were already
                    // written to gültigab and gültigbis.
                    int gültigkeitbegin = firma_bo.GetDate(65).Year;
                    int gültigkeitend = firma_bo.GetDate(64).Year;

                    string jahr = gültigkeitbegin.ToString();
                    // A span is shown only when the end year is later: 2023 and 2024 give
                    // "2023/2024", 2024 and 2024 give "2024", and an end year before the start
                    // year also gives just the start year.
                    if (gültigkeitbegin < gültigkeitend) jahr = gültigkeitbegin + "/" + gültigkeitend;

                    // The same jahr text is reused three times in the attachments paragraph below.
                    fields.SetField("Jahr", jahr);

                    // Two introduction variants differ only in whether the attached businesses
                    // listed in the appendix are named as brokers too.
                    string bezugsatz_strukturiert = "durch den Händler und dessen in der Anlage Angeschlossene Betriebe aufgeführten Betriebe an die LORRALOR/ALD LF vermittelten Finanzierungs- und Leasingverträge nachfolgende Boni. " +
                    "Zum besseren Verständnis werden zunächst die zentralen Begriffe der Vereinbarung erläutert und anschließend die Voraussetzungen zur Erreichung der Boni beschrieben.";
                    string bezugsatz_unstrukturiert = "durch den Händler an die LORRALOR/ALD LF vermittelten Finanzierungs- und Leasingverträge nachfolgende Boni. " +
                    "Zum besseren Verständnis werden zunächst die zentralen Begriffe der Vereinbarung erläutert und anschließend die Voraussetzungen zur Erreichung der Boni beschrieben.";

                    // Field 7089 equal to "J" selects the variant naming attached businesses; any
                    // other value, including empty, selects the plain one. The same flag also adds
                    // an attachment line below.
                    if (firma_bo.Get(7089).ToString() == "J") fields.SetField("EinleitungBonus", bezugsatz_strukturiert);
                    else fields.SetField("EinleitungBonus", bezugsatz_unstrukturiert);

                    // Default text, kept when none of the seven yes/no fields below is "J".
                    string anlagen = "- Keine Anlagen";
                    // The comparisons are exact and case-sensitive, so only "J" counts; "j" or
                    // "Ja" are treated as no.
                    if (firma_bo.Get(7059).ToString() == "J" || firma_bo.Get(7084).ToString() == "J" || firma_bo.Get(7088).ToString() == "J"
                        || firma_bo.Get(88).ToString() == "J" || firma_bo.Get(7087).ToString() == "J" || firma_bo.Get(7047).ToString() == "J"
                        || firma_bo.Get(7089).ToString() == "J")
                    {
                        // Each line below starts with a newline, so the resulting text begins with
                        // a line break, and the lines keep this fixed order whatever order the
                        // flags are set in.
                        anlagen = "";
                        if (firma_bo.Get(7059).ToString() == "J") anlagen = anlagen + System.Environment.NewLine + "- Anlage Steigerungsbonus";
                        if (firma_bo.Get(7084).ToString() == "J") anlagen = anlagen + System.Environment.NewLine + "- Anlage Plus 50% Versicherungsprovision";
                        if (firma_bo.Get(7088).ToString() == "J") anlagen = anlagen + System.Environment.NewLine + "- Anlage JuhuAuto";
                        if (firma_bo.Get(88).ToString() == "J") anlagen = anlagen + System.Environment.NewLine + "- Anlage Loyalitätsbonus";
                        if (firma_bo.Get(7087).ToString() == "J") anlagen = anlagen + System.Environment.NewLine + "- Anlage Doppelter Bonus";
                        if (firma_bo.Get(7047).ToString() == "J") anlagen = anlagen + System.Environment.NewLine + "- Anlage Remarketing";
                        if (firma_bo.Get(7089).ToString() == "J") anlagen = anlagen + System.Environment.NewLine + "- Anlage Angeschlossene Betriebe";

                        // Appends a blank line and a paragraph giving the attachments precedence,
                        // e.g. with only 88 and 7047 set the field reads: newline, "- Anlage
                        // Loyalitätsbonus", newline, "- Anlage Remarketing", blank line, then this
                        // paragraph with jahr inserted.
                        anlagen = anlagen + System.Environment.NewLine + System.Environment.NewLine + 
                            "Die jeweilige vorstehend aufgeführte Anlage ist Bestandteil dieser Bonusvereinbarung " + jahr + ". Sofern Regelungen " +
                            "in einer der Anlagen Regelungen dieser Bonusvereinbarung " + jahr + " widersprechen, gehen die Regelungen der Anlage " +
                            "den Regelungen dieser Bonusvereinbarung " + jahr + " vor.";
                    }
                    // Written once with either the default or the built list, so the field is
                    // never left empty.
                    fields.SetField("Anlagen", anlagen);




                    // Flattening turns the filled fields into fixed page content, so the stored
                    // PDF can no longer be edited as a form.
                    stamper.FormFlattening = true;
                    // Close writes the finished PDF into pdfstream and closes it as well, which is
                    // why the bytes are copied with ToArray, still valid on a closed MemoryStream.
                    stamper.Close();

                    // A fresh, readable stream over the copied bytes, rewound so SaveDocument
                    // reads from the start.
                    MemoryStream documentstream = new MemoryStream(pdfstream.ToArray());
                    documentstream.Position = 0;

                    // Matches every character that is not an ASCII letter, digit, space,
                    // underscore, hyphen or German umlaut; used to keep the file name plain.
                    Regex rgx = new Regex(@"[^a-zA-Z0-9 _\-äöüÄÖÜ]");

                    var command = services.GetInfoAreaService("D1").CreateCommand<INewCommand>();

                    RecordUid documentuid;
                    // Name is built from the year of field 65, a fixed middle part and the cleaned
                    // FI name, each unwanted character becoming one space: for year 2024 and name
                    // "A&B Kfz." the tail becomes "A B Kfz .pdf".
                    command.BusinessObject = new update.Crm.BusinessObjects.Documents(services) { Name = @"Bonus" + String.Format("{0:yyyy}", firma_bo.GetDate(65)) + @"_4_Subaru_" + rgx.Replace(firmaBO.Get(2).ToString(), " ") + @".pdf" };

                    // Execute creates the D1 record, and its Uid is then used to store the content
                    // and create the link.
                    command.Execute();

                    // Stores the flattened PDF as the content of the record just created.
                    docService.SaveDocument(command.BusinessObject.Uid, documentstream);

                    // Link the new document to the originating record
                    documentuid = DocumentsTools.CreateLink(services, link, (RecordId)command.BusinessObject.Uid);

                    var documentsService = services.Get<IDocumentsService>();

                    // Returns the key of the new document; the success path exits here from inside
                    // the using block, so pdfstream is still disposed.
                    return documentsService.ToDocumentKey(command.BusinessObject.Uid);

                }
            }

            catch (Exception)
            {


                // Fallback for any exception in the try block: a key built from record id "0" in
                // D1 is returned instead of an error, so the caller gets a string in every case
                // except a null options argument.
                RecordUid ResultDocument = RecordUid.Parse("D1", "0");
                var documentsService = services.Get<IDocumentsService>();

                return documentsService.ToDocumentKey(ResultDocument);
            }

        }




        /// <summary>
        /// Produces the second form with the same flow as CHBonus4FFS, but from another template
        /// and with its own field set. It fills only direct field copies: no year text, no
        /// introduction choice and no attachments list are written.
        /// </summary>
        public string CHBonus2FFS(IChannelWriter writer, AppointmentRecordOptions options)
        {

            // As in CHBonus4FFS, null options escape the try block and are thrown to the caller.
            if (options == null) throw new ArgumentNullException("options");
            var services = Services;

            try
            {

                // Thrown inside the try block, so an invalid link returns the fallback key instead
                // of an exception.
                if ((options.X3Link == null) || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }
                // Different D1 template record from CHBonus4FFS; its form must contain the field
                // names set below.
                RecordUid uid_Vorlage = RecordUid.Parse("D1", "x0000000300000425");
                RecordUid link = RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());

                var firmaservice = services.GetInfoAreaService(options.X3Link.InfoAreaId);
                var firmacommand = firmaservice.CreateCommand<IReadCommand>();
                firmacommand.RecordId = options.X3Link.RecordId;
                // Besides the shared fields, this list adds 7015, 7014, 7009, 7008, 7007, 7004,
                // 62, 51, 50, 45, 40, 39 and 38 for the fields this template carries.
                firmacommand.OutputFields.Add(7045,
                                    7044,
                                    7043,
                                    7042,
                                    7041,
                                    7033,
                                    7032,
                                    7031,
                                    7030,
                                    7028,
                                    7027,
                                    7021,
                                    7021,
                                    7020,
                                    7016,
                                    7015,
                                    7014,
                                    7013,
                                    7012,
                                    7011,
                                    7010,
                                    7009,
                                    7008,
                                    7007,
                                    7006,
                                    7004,
                                    7000,
                                    76,
                                    75,
                                    74,
                                    65,
                                    64,
                                    62,
                                    51,
                                    50,
                                    49,
                                    48,
                                    47,
                                    45,
                                    42,
                                    41,
                                    40,
                                    39,
                                    38,
                                    22,
                                    21,
                                    20,
                                    7052,
                                    7053,
                                    7049,
                                    7050,
                                    7051,
                                    7056
                                    );

                var firma_bo = firmacommand.Execute();

                // Same lookup as in CHBonus4FFS: the first linked FI record supplies name, number
                // and address.
                var resultsFirma = (services.FromInfoArea("FI")
                    .Select(2, 3, 7, 8, 10)
                    .LinkedTo(LinkTools.CreateLink(link))
                    .LimitTo(1)
                    .Execute());

                var firmaBO = resultsFirma.FirstBusinessObjectOrDefault();


                var documentStream = new MemoryStream();
                IDocumentsService docService = services.Get<IDocumentsService>();
                docService.LoadDocument(uid_Vorlage, documentStream);


                using (MemoryStream pdfstream = new MemoryStream())
                {

                    documentStream.Position = 0;
                    PdfReader reader = new PdfReader(documentStream);
                    PdfStamper stamper = new PdfStamper(reader, pdfstream);
                    AcroFields fields = stamper.AcroFields;


                    // The address block and the tier fields up to TST_vp match CHBonus4FFS; the
                    // fields from versquotext3 on are specific to this template.
                    fields.SetField("Firma", firmaBO.Get(2).ToString());
                    fields.SetField("Straße", firmaBO.Get(10).ToString());
                    fields.SetField("HDLNummer", firmaBO.Get(3).ToString());
                    fields.SetField("PLZ_Ort", firmaBO.Get(7).ToString() + " " + firmaBO.Get(8).ToString());
                    fields.SetField("FM_Ort_Datum", firma_bo.Get(7045).ToString());
                    fields.SetField("teur5", firma_bo.Get(7044).ToString());
                    fields.SetField("teur4", firma_bo.Get(7043).ToString());
                    fields.SetField("ab5", firma_bo.Get(7042).ToString());
                    fields.SetField("ab4", firma_bo.Get(7041).ToString());
                    fields.SetField("stufeproz5", firma_bo.Get(7033).ToString());
                    fields.SetField("stufeproz4", firma_bo.Get(7032).ToString());
                    fields.SetField("stufeteur5", firma_bo.Get(7031).ToString());
                    fields.SetField("stufeteur4", firma_bo.Get(7030).ToString());
                    fields.SetField("TST_partnernr", firma_bo.Get(7028).ToString());
                    fields.SetField("TST_plzort", firma_bo.Get(7027).ToString());
                    fields.SetField("TST_pb", firma_bo.GetCatalogText(7021).ToString());
                    fields.SetField("TST_gb", firma_bo.GetCatalogText(7020).ToString());
                    fields.SetField("TST_vp", firma_bo.GetCatalogText(7016).ToString());
                    // The versquotext, versqou and Versbontext fields are filled only by this
                    // method.
                    fields.SetField("versquotext3", firma_bo.Get(7015).ToString());
                    fields.SetField("versquotext2", firma_bo.Get(7014).ToString());
                    fields.SetField("teur3", firma_bo.Get(7013).ToString());
                    fields.SetField("teur2", firma_bo.Get(7012).ToString());
                    fields.SetField("teur1", firma_bo.Get(7011).ToString());
                    fields.SetField("ab1", firma_bo.Get(7010).ToString());
                    fields.SetField("Allgemein2", firma_bo.Get(7006).ToString());
                    fields.SetField("versquotext1", firma_bo.Get(7004).ToString());
                    fields.SetField("Allgemein", firma_bo.Get(7000).ToString());
                    fields.SetField("stufeproz3", firma_bo.Get(76).ToString());
                    fields.SetField("stufeproz2", firma_bo.Get(75).ToString());
                    fields.SetField("stufeproz1", firma_bo.Get(74).ToString());
                    fields.SetField("gültigab", firma_bo.Get(65).ToString());
                    fields.SetField("gültigbis", firma_bo.Get(64).ToString());
                    fields.SetField("versqou3", firma_bo.Get(62).ToString());
                    fields.SetField("versqou2", firma_bo.Get(51).ToString());
                    fields.SetField("versqou1", firma_bo.Get(50).ToString());
                    fields.SetField("stufeteur3", firma_bo.Get(49).ToString());
                    fields.SetField("stufeteur2", firma_bo.Get(48).ToString());
                    fields.SetField("stufeteur1", firma_bo.Get(47).ToString());
                    fields.SetField("Versbontext", firma_bo.Get(45).ToString());
                    fields.SetField("ab3", firma_bo.Get(42).ToString());
                    fields.SetField("ab2", firma_bo.Get(41).ToString());
                    // ab32, ab22 and ab12 take fields 40, 39 and 38, separate from ab3, ab2 and
                    // ab1 above.
                    fields.SetField("ab32", firma_bo.Get(40).ToString());
                    fields.SetField("ab22", firma_bo.Get(39).ToString());
                    fields.SetField("ab12", firma_bo.Get(38).ToString());
                    fields.SetField("TST_zahlung", firma_bo.GetCatalogText(22).ToString());
                    fields.SetField("TST_bvart", firma_bo.GetCatalogText(21).ToString());
                    fields.SetField("TST_herkunft", firma_bo.GetCatalogText(20).ToString());
                    fields.SetField("versstaff1", firma_bo.Get(7049).ToString());
                    fields.SetField("versstaff2", firma_bo.Get(7050).ToString());
                    fields.SetField("versstaff3", firma_bo.Get(7051).ToString());


                    // Flattens and closes as in CHBonus4FFS; Close must come before ToArray so
                    // pdfstream holds the complete PDF.
                    stamper.FormFlattening = true;
                    stamper.Close();

                    // Copy of the finished bytes in a new stream, rewound for SaveDocument.
                    MemoryStream documentstream = new MemoryStream(pdfstream.ToArray());
                    documentstream.Position = 0;

                    Regex rgx = new Regex(@"[^a-zA-Z0-9 _\-äöüÄÖÜ]");

                    var command = services.GetInfoAreaService("D1").CreateCommand<INewCommand>();

                    RecordUid documentuid;
                    // Same naming scheme as CHBonus4FFS with "_2_FFS_" as the middle part, e.g.
                    // year 2024 and name "A&B Kfz." give "Bonus2024_2_FFS_A B Kfz .pdf".
                    command.BusinessObject = new update.Crm.BusinessObjects.Documents(services) { Name = @"Bonus" + String.Format("{0:yyyy}", firma_bo.GetDate(65)) + @"_2_FFS_" + rgx.Replace(firmaBO.Get(2).ToString(), " ") + @".pdf" };

                    command.Execute();

                    docService.SaveDocument(command.BusinessObject.Uid, documentstream);

                    // Link the new document to the originating record
                    documentuid = DocumentsTools.CreateLink(services, link, (RecordId)command.BusinessObject.Uid);

                    var documentsService = services.Get<IDocumentsService>();

                    // Key of the new, linked document is the method's result on success.
                    return documentsService.ToDocumentKey(command.BusinessObject.Uid);

                }
            }

            catch (Exception)
            {


                // Any failure inside the try block, including a missing linked FI record or
                // template, yields the key built from record id "0" in D1.
                RecordUid ResultDocument = RecordUid.Parse("D1", "0");
                var documentsService = services.Get<IDocumentsService>();

                return documentsService.ToDocumentKey(ResultDocument);
            }

        }


    }
}
