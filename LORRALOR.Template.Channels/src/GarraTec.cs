/*
 * Builds a filled-in PDF bonus agreement for the record an appointment's X3 link points to, stores
 * it as a new D1 document record and returns that document's key. Each method runs the same steps
 * in order. It reads the linked record's fields and the single FI record linked to it, then loads
 * a PDF template into memory and fills its form fields with iTextSharp. It flattens the form,
 * creates the D1 record, saves the PDF bytes into it and links it back to the source record. The
 * two methods differ in template id, the fields read and written, and the file name suffix. Inside
 * the try, any exception becomes the key for record id "0" rather than reaching the caller.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using iTextSharp.text.pdf;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Extensions;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Links;
using update.Crm.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Channels;

namespace LORRALOR.Template.Channels
{
    [Channel]
    partial class GarraTec : Channel
    {

        private const string LogFacilityName = "GarraTec";
        private RecordUid MAID;
        /// <summary>
        /// Creates the "_1_" variant of the bonus agreement and returns the new document's key. The
        /// result is a key in both the success and the failure case, so callers cannot tell the two
        /// apart by catching an exception.
        /// </summary>
        [ChannelMethod]
        public string CHBonus1(IChannelWriter writer, AppointmentRecordOptions options)
        {
            // This check sits before the try, so a null options reaches the caller as an
            // exception. Every later failure is caught below and answered with the fallback key.
            if (options == null)
                throw new ArgumentNullException("options");
            // Taken before the try so the catch block can still reach the documents service.
            IServiceLocator locator = Services;
            try
            {


                // The exception thrown here is caught by this method's own catch, so a missing or
                // invalid link yields the fallback key rather than an error.
                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }

                // ID of the template
                var templateID = RecordUid.Parse("D1", "x00000003000004ed");

                // X4 link
                var x4RecUid = RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());

                // The info area comes from the link itself, so the read goes to whichever area the
                // link names, and the same id builds x4RecUid above.
                var x4service = locator.GetInfoAreaService(options.X3Link.InfoAreaId);
                // Read the X4 record
                var readCmd = x4service.CreateCommand<IReadCommand>();
                readCmd.RecordId = options.X3Link.RecordId;

                // The list covers every field number that is read from x4Result further down. A
                // new PDF mapping that reads another field needs its number added here too.
                readCmd.OutputFields.Add(new int[] { 7045, 7088,
                88, 7087, 7047, 7089, 7084,
                7059, 7044, 7043, 7042, 7041, 7033, 7032, 7031, 7030, 7028, 7027,
                7021, 7020, 7013, 7012, 7011, 7010, 7006, 7000,
                76, 75, 74, 65, 64, 49, 48, 47, 42, 41,
                23, 22, 21, 20, 7016, 7081
                });

                // x4Result is the one record addressed by the link. All the Get, GetDate and
                // GetCatalogText calls below read from it.
                var x4Result = readCmd.Execute();

                // Result field for X4
                var findResult = locator.FromInfoArea("FI").Select(2, 3, 7, 8, 10)
                .LinkedTo(LinkTools.CreateLink(x4RecUid)).LimitTo(1).Execute();

                // LimitTo(1) means at most one linked FI record is returned. Its fields 2, 10, 3,
                // 7 and 8 feed the address block, and field 2 also feeds the file name. No check
                // is made here, so a failure while reading it ends in the catch's fallback key.
                var result = findResult.FirstBusinessObjectOrDefault();

                // Store stream
                Stream docStream = new MemoryStream();


                // Get template with specific id
                var docService = locator.Get<IDocumentsService>();
                // LoadDocument writes the template bytes into docStream, which leaves the stream
                // positioned after what was written.
                docService.LoadDocument(templateID, docStream);

                // Output with its fields completed
                using (var outputStream = new MemoryStream())
                {
                    #region Template

                    // Rewinds the stream, because PdfReader must start at the first byte of the
                    // template.
                    docStream.Position = 0;
                    // The stamper reads the template and writes the modified PDF into
                    // outputStream. Nothing reaches outputStream until Close is called below.
                    PdfReader reader = new PdfReader(docStream);
                    PdfStamper stamper = new PdfStamper(reader, outputStream);
                    // Form fields are addressed by their names in the template. If a name is not
                    // present there, iTextSharp's SetField returns false without throwing, so a
                    // renamed template field is silently left empty.
                    AcroFields Fields = stamper.AcroFields;

                    // Add results to the fields             
                    Fields.SetField("Firma", result.Get(2).ToString());
                    Fields.SetField("Straße", result.Get(10).ToString());
                    Fields.SetField("HDLNummer", result.Get(3).ToString());
                    // Joins fields 7 and 8 with one space, for example "12345" and "Town" become
                    // "12345 Town".
                    Fields.SetField("PLZ_Ort", result.Get(7).ToString() + " " + result.Get(8).ToString());

                    // Only the years of the two dates are used. For validity from 2023-03-01 to
                    // 2024-02-28, jahr becomes "2023/2024".
                    var Gültigab = x4Result.GetDate(65).Year;
                    var Gültigbis = x4Result.GetDate(64).Year;
                    var jahr = Gültigab.ToString();
                    // Two dates in the same year produce a single year such as "2023". An end year
                    // before the start year also keeps only the start year.
                    if (Gültigab < Gültigbis)
                        jahr = Gültigab + "/" + Gültigbis;

                    // The same jahr string is repeated three times in the closing sentence of the
                    // appendix list.
                    Fields.SetField("Jahr", jahr);

                    // Each template field takes the string form of one record field; the pairing
                    // lives only in these calls.
                    Fields.SetField("teur5", x4Result.Get(7044).ToString());
                    Fields.SetField("teur4", x4Result.Get(7043).ToString());
                    Fields.SetField("ab5", x4Result.Get(7042).ToString());
                    Fields.SetField("ab4", x4Result.Get(7041).ToString());
                    Fields.SetField("stufeproz5", x4Result.Get(7033).ToString());
                    Fields.SetField("stufeproz4", x4Result.Get(7032).ToString());
                    Fields.SetField("stufeteur5", x4Result.Get(7031).ToString());
                    Fields.SetField("stufeteur4", x4Result.Get(7030).ToString());

                    Fields.SetField("FM_Ort_Datum", x4Result.Get(7045).ToString());
                    Fields.SetField("TST_partnernr", x4Result.Get(7028).ToString());
                    Fields.SetField("TST_plzort", x4Result.Get(7027).ToString());
                    // GetCatalogText supplies the catalog's display text rather than the stored
                    // catalog value, unlike the Get calls around it.
                    Fields.SetField("TST_pb", x4Result.GetCatalogText(7021).ToString());
                    Fields.SetField("TST_gb", x4Result.GetCatalogText(7020).ToString());

                    Fields.SetField("teur3", x4Result.Get(7013).ToString());
                    Fields.SetField("teur2", x4Result.Get(7012).ToString());
                    Fields.SetField("teur1", x4Result.Get(7011).ToString());
                    Fields.SetField("ab1", x4Result.Get(7010).ToString());
                    Fields.SetField("Allgemein2", x4Result.Get(7006).ToString());
                    Fields.SetField("Allgemein", x4Result.Get(7000).ToString());

                    Fields.SetField("stufeproz3", x4Result.Get(76).ToString());
                    Fields.SetField("stufeproz2", x4Result.Get(75).ToString());
                    Fields.SetField("stufeproz1", x4Result.Get(74).ToString());

                    // These two fields receive the full ToString text of the dates as Get returns
                    // it, whereas Jahr above uses only their years.
                    Fields.SetField("gültigab", x4Result.Get(65).ToString());
                    Fields.SetField("gültigbis", x4Result.Get(64).ToString());

                    Fields.SetField("stufeteur3", x4Result.Get(49).ToString());
                    Fields.SetField("stufeteur2", x4Result.Get(48).ToString());
                    Fields.SetField("stufeteur1", x4Result.Get(47).ToString());
                    Fields.SetField("ab3", x4Result.Get(42).ToString());
                    Fields.SetField("ab2", x4Result.Get(41).ToString());

                    Fields.SetField("TST_vp", x4Result.GetCatalogText(7016).ToString());
                    Fields.SetField("TST_zahlung", x4Result.GetCatalogText(22).ToString());
                    Fields.SetField("TST_bvart", x4Result.GetCatalogText(21).ToString());
                    Fields.SetField("TST_herkunft", x4Result.GetCatalogText(20).ToString());
                    Fields.SetField("HF_SUB_Text", x4Result.Get(7081).ToString()); // Fuß

                    // The two introductions differ only in the clause that names the connected
                    // businesses listed in the appendix.
                    string fuss = "durch den Händler und dessen in der Anlage Angeschlossene Betriebe aufgeführten Betriebe an die LORRALOR/Nordleasing vermittelten Finanzierungs- und Leasingverträge nachfolgende Boni. Zum besseren Verständnis werden zunächst die zentralen Begriffe der Vereinbarung erläutert und anschließend die Voraussetzungen zur Erreichung der Boni beschrieben.";
                    string fuss2 = "durch den Händler an die LORRALOR/Nordleasing vermittelten Finanzierungs- und Leasingverträge nachfolgende Boni. Zum besseren Verständnis werden zunächst die zentralen Begriffe der Vereinbarung erläutert und anschließend die Voraussetzungen zur Erreichung der Boni beschrieben.";


                    // The comparison is exact and case-sensitive, so any value other than "J",
                    // including an empty one, selects fuss2. The same flag 7089 also adds its own
                    // line to the appendix list below.
                    if (x4Result.Get(7089).ToString() == "J")
                        Fields.SetField("EinleitungBonus", fuss);
                    else
                        Fields.SetField("EinleitungBonus", fuss2);

                    // This text is used only when none of the seven flags tested next equals "J".
                    string anlagen = "- Keine Anlagen";
                    // Any one of the seven flags being "J" switches the text to a generated list
                    // of appendices.
                    if ((x4Result.Get(7059).ToString() == "J") || (x4Result.Get(7084).ToString() == "J") || (x4Result.Get(7088).ToString() == "J")
                        || (x4Result.Get(88).ToString() == "J") || (x4Result.Get(7087).ToString() == "J") || (x4Result.Get(7047).ToString() == "J")
                        || (x4Result.Get(7089).ToString() == "J"))
                    {
                        // Every appended line is prefixed with a line break, so the generated text
                        // starts with an empty line.
                        anlagen = "";
                        // The order of the lines follows the order of these ifs, not the order of
                        // the fields. For example, 7059 and 88 set give a Steigerungsbonus line
                        // and then a Loyalitätsbonus line, followed by the closing sentence.
                        if (x4Result.Get(7059).ToString() == "J")
                            anlagen = anlagen + System.Environment.NewLine + "- Anlage Steigerungsbonus";
                        if (x4Result.Get(7084).ToString() == "J")
                            anlagen = anlagen + System.Environment.NewLine + "- Anlage Plus 50% Versicherungsprovision";
                        if (x4Result.Get(7088).ToString() == "J")
                            anlagen = anlagen + System.Environment.NewLine + "- Anlage JuhuAuto";
                        if (x4Result.Get(88).ToString() == "J")
                            anlagen = anlagen + System.Environment.NewLine + "- Anlage Loyalitätsbonus";
                        if (x4Result.Get(7087).ToString() == "J")
                            anlagen = anlagen + System.Environment.NewLine + "- Anlage Doppelter Bonus";
                        if (x4Result.Get(7047).ToString() == "J")
                            anlagen = anlagen + System.Environment.NewLine + "- Anlage Remarketing";
                        if (x4Result.Get(7089).ToString() == "J")
                            anlagen = anlagen + System.Environment.NewLine + "- Anlage Angeschlossene Betriebe";
                        // This closing sentence is appended once after the listed appendices and
                        // names jahr three times, e.g. "Bonusvereinbarung 2023/2024".
                        anlagen = anlagen + System.Environment.NewLine + "Die jeweilige vorstehend aufgeführte Anlage ist Bestandteil dieser Bonusvereinbarung " + jahr + ". Sofern Regelungen in einer der Anlagen Regelungen dieser Bonusvereinbarung " + jahr + " widersprechen, gehen die Regelungen der Anlage den Regelungen dieser Bonusvereinbarung " + jahr + " vor.";
                    }


                    // The field receives either the default text or the generated list built
                    // above.
                    Fields.SetField("Anlagen", anlagen);

                    // Flattening turns the filled fields into static page content, so the stored
                    // PDF no longer has editable form fields.
                    stamper.FormFlattening = true;

                    // Close writes the finished PDF into outputStream and, by iTextSharp's
                    // default, closes that stream too. It has to run before the bytes are taken
                    // out below.
                    stamper.Close();

                    #endregion

                    // ToArray still works on a closed MemoryStream. The copy gives SaveDocument a
                    // fresh stream that is open and readable from position 0.
                    MemoryStream ms = new MemoryStream(outputStream.ToArray());
                    ms.Position = 0;

                    // Matches every character except ASCII letters, digits, space, hyphen,
                    // underscore and the six German umlauts. ß is not in the set, so it is
                    // replaced as well.
                    Regex rgx = new Regex("[^a-zA-Z0-9 \\-_äöüÄÖÜ]");

                    // Creat new Command, name and saving the file
                    var dInfoAreaService = locator.GetInfoAreaService("D1");
                    // The D1 record has to exist first, because SaveDocument and the link both
                    // need the Uid it has after Execute.
                    var newCmd = dInfoAreaService.CreateCommand<INewCommand>();

                    // The name joins "Bonus", the start year and "_1_" with the cleaned field 2.
                    // For example, "Müller & Söhne GmbH" with a 2023 start gives
                    // "Bonus2023_1_Müller   Söhne GmbH.pdf", where the ampersand becomes a space
                    // between the two existing ones.
                    newCmd.BusinessObject = new Documents(locator)
                    {
                        Name = "Bonus" + string.Format("{0:yyyy}", x4Result.GetDate(65)) + "_1_" + rgx.Replace(result.Get(2).ToString(), " ") + ".pdf",
                    };
                    newCmd.Execute();

                    // Stores the flattened PDF bytes as the content of the record just created.
                    docService.SaveDocument(newCmd.BusinessObject.Uid, ms);

                    // Create link to X4
                    var x4link = DocumentsTools.CreateLink(locator, x4RecUid, newCmd.BusinessObject.Uid);

                    // return collect uid
                    return docService.ToDocumentKey(newCmd.BusinessObject.Uid);
                };

            }
            catch (Exception)
            {
                // The fallback key is built from a fixed D1 record id and returned for any
                // exception raised inside the try, including the missing-link case.
                var erruid = RecordUid.Parse("D1", "0");
                var serrdoc = locator.Get<IDocumentsService>();
                // return document(app) key
                return serrdoc.ToDocumentKey(erruid);
            }

        }
        /// <summary>
        /// Creates the "_4_" variant with the same steps, order and failure handling as CHBonus1.
        /// It uses another template, reads more record fields and fills the extra product and staff
        /// fields that template contains.
        /// </summary>
        public string CHBonus4(IChannelWriter writer, AppointmentRecordOptions options)
        {
            // As in CHBonus1, a null options is thrown to the caller because this check lies
            // outside the try.
            if (options == null)
                throw new ArgumentNullException("options");
            IServiceLocator locator = Services;
            try
            {
                // Caught by this method's catch, so an invalid link yields the fallback key.
                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }

                //ID of the template
                var templateID = RecordUid.Parse("D1", "x00000003000004f0");

                //X4 link
                var x4RecUid = RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());

                // The area and record id both come from the link, matching how x4RecUid is built
                // above.
                var x4service = locator.GetInfoAreaService(options.X3Link.InfoAreaId);
                //Read the X4 record
                var readCmd = x4service.CreateCommand<IReadCommand>();
                readCmd.RecordId = options.X3Link.RecordId;

                // The list covers every field read below, including the extra numbers for this
                // template's product and staff fields. Any new mapping must add its number here.
                readCmd.OutputFields.Add(new int[] { 7045, 7088,
                88, 7087, 7047, 7089, 7084,
                7059, 7080, 7044, 7043, 7042, 7041, 7034, 7033, 7032, 7031, 7030, 7028, 7027,
                7026, 7025, 7022, 7021, 7020, 7013, 7012, 7011, 7010, 7006, 7000,
                76, 75, 74, 65, 64, 63, 49, 48, 47, 42, 41,
                23, 22, 21, 20, 7016, 7052, 7053, 7049, 7050, 7051, 7056, 7081
                });

                var x4Result = readCmd.Execute();

                // Result field for X4
                var findResult = locator.FromInfoArea("FI").Select(2, 3, 7, 8, 10)
                .LinkedTo(LinkTools.CreateLink(x4RecUid)).LimitTo(1).Execute();

                // At most one FI record is returned. Its fields 2, 10, 3, 7 and 8 feed the address
                // block and field 2 feeds the file name, with any failure ending in the fallback
                // key.
                var result = findResult.FirstBusinessObjectOrDefault();
                #region Dokument

                //Store stream
                Stream docStream = new MemoryStream();


                //Get template with specific id
                var docService = locator.Get<IDocumentsService>();
                // Leaves docStream positioned after the written template bytes, hence the rewind
                // before PdfReader.
                docService.LoadDocument(templateID, docStream);

                //Output with its fields completed
                using (var outputStream = new MemoryStream())
                {

                    #region Template

                    docStream.Position = 0;
                    PdfReader reader = new PdfReader(docStream);
                    PdfStamper stamper = new PdfStamper(reader, outputStream);
                    // SetField returns false for a name missing from this template, so mismatched
                    // names fail silently rather than with an error.
                    AcroFields Fields = stamper.AcroFields;

                    // Add results to the fields             
                    Fields.SetField("Firma", result.Get(2).ToString());
                    Fields.SetField("Straße", result.Get(10).ToString());
                    Fields.SetField("HDLNummer", result.Get(3).ToString());
                    // For example, "12345" and "Town" become "12345 Town".
                    Fields.SetField("PLZ_Ort", result.Get(7).ToString() + " " + result.Get(8).ToString());


                    Fields.SetField("teur5", x4Result.Get(7044).ToString());
                    Fields.SetField("teur4", x4Result.Get(7043).ToString());
                    Fields.SetField("ab5", x4Result.Get(7042).ToString());
                    Fields.SetField("ab4", x4Result.Get(7041).ToString());
                    // This template has product fields the other lacks. They are filled from 7034
                    // here and from 63, 7022, 7025 and 7026 and 7049 to 7056 further down.
                    Fields.SetField("Produktbonus", x4Result.Get(7034).ToString());
                    Fields.SetField("stufeproz5", x4Result.Get(7033).ToString());
                    Fields.SetField("stufeproz4", x4Result.Get(7032).ToString());
                    Fields.SetField("stufeteur5", x4Result.Get(7031).ToString());
                    Fields.SetField("stufeteur4", x4Result.Get(7030).ToString());

                    Fields.SetField("TST_partnernr", x4Result.Get(7028).ToString());
                    Fields.SetField("TST_plzort", x4Result.Get(7027).ToString());
                    Fields.SetField("Formulartext2", x4Result.Get(7026).ToString());
                    Fields.SetField("Formulartext1", x4Result.Get(7025).ToString());
                    Fields.SetField("FML_ProdText", x4Result.Get(7022).ToString());

                    // Catalog fields are written as their display text, not as stored values.
                    Fields.SetField("TST_pb", x4Result.GetCatalogText(7021).ToString());
                    Fields.SetField("TST_gb", x4Result.GetCatalogText(7020).ToString());

                    Fields.SetField("teur3", x4Result.Get(7013).ToString());
                    Fields.SetField("teur2", x4Result.Get(7012).ToString());
                    Fields.SetField("teur1", x4Result.Get(7011).ToString());
                    Fields.SetField("ab1", x4Result.Get(7010).ToString());
                    Fields.SetField("Allgemein2", x4Result.Get(7006).ToString());
                    Fields.SetField("Allgemein", x4Result.Get(7000).ToString());

                    Fields.SetField("stufeproz3", x4Result.Get(76).ToString());
                    Fields.SetField("stufeproz2", x4Result.Get(75).ToString());
                    Fields.SetField("stufeproz1", x4Result.Get(74).ToString());

                    // These two fields get the full text of the dates, while Jahr below uses only
                    // their years.
                    Fields.SetField("gültigab", x4Result.Get(65).ToString());
                    Fields.SetField("gültigbis", x4Result.Get(64).ToString());
                    // Produktquote is read from field 63, which appears only in this method's read
                    // list.
                    Fields.SetField("Produktquote", x4Result.Get(63).ToString());

                    Fields.SetField("stufeteur3", x4Result.Get(49).ToString());
                    Fields.SetField("stufeteur2", x4Result.Get(48).ToString());
                    Fields.SetField("stufeteur1", x4Result.Get(47).ToString());
                    Fields.SetField("ab3", x4Result.Get(42).ToString());
                    Fields.SetField("ab2", x4Result.Get(41).ToString());

                    // The order of SetField calls does not matter, since each call writes a
                    // separate form field before Close.
                    Fields.SetField("FM_Ort_Datum", x4Result.Get(7045).ToString());
                    Fields.SetField("TST_vp", x4Result.GetCatalogText(7016).ToString());
                    Fields.SetField("TST_zahlung", x4Result.GetCatalogText(22).ToString());
                    Fields.SetField("TST_bvart", x4Result.GetCatalogText(21).ToString());
                    Fields.SetField("TST_herkunft", x4Result.GetCatalogText(20).ToString());
                    Fields.SetField("Produktanteil2", x4Result.Get(7052).ToString());
                    Fields.SetField("Produktbonus2", x4Result.Get(7053).ToString());
                    Fields.SetField("versstaff1", x4Result.Get(7049).ToString());
                    Fields.SetField("versstaff2", x4Result.Get(7050).ToString());
                    Fields.SetField("versstaff3", x4Result.Get(7051).ToString());
                    Fields.SetField("HF_Prod_ab", x4Result.Get(7056).ToString());
                    Fields.SetField("HF_SUB_Text", x4Result.Get(7081).ToString()); // Fuß

                    // As in CHBonus1, validity from 2023 to 2024 gives "2023/2024", and matching
                    // years give "2023".
                    var Gültigab = x4Result.GetDate(65).Year;
                    var Gültigbis = x4Result.GetDate(64).Year;
                    var jahr = Gültigab.ToString();
                    if (Gültigab < Gültigbis)
                        jahr = Gültigab + "/" + Gültigbis;

                    Fields.SetField("Jahr", jahr);


                    string fuss = "durch den Händler und dessen in der Anlage Angeschlossene Betriebe aufgeführten Betriebe an die LORRALOR/Nordleasing vermittelten Finanzierungs- und Leasingverträge nachfolgende Boni. Zum besseren Verständnis werden zunächst die zentralen Begriffe der Vereinbarung erläutert und anschließend die Voraussetzungen zur Erreichung der Boni beschrieben.";
                    string fuss2 = "durch den Händler an die LORRALOR/Nordleasing vermittelten Finanzierungs- und Leasingverträge nachfolgende Boni. Zum besseren Verständnis werden zunächst die zentralen Begriffe der Vereinbarung erläutert und anschließend die Voraussetzungen zur Erreichung der Boni beschrieben.";


                    // Only an exact "J" in 7089 selects the longer introduction with the clause
                    // about connected businesses.
                    if (x4Result.Get(7089).ToString() == "J")
                        Fields.SetField("EinleitungBonus", fuss);
                    else
                        Fields.SetField("EinleitungBonus", fuss2);


                    // Used unless at least one of the seven flags below equals "J".
                    string anlagen = "- Keine Anlagen";
                    if ((x4Result.Get(7059).ToString() == "J") || (x4Result.Get(7084).ToString() == "J") || (x4Result.Get(7088).ToString() == "J")
                        || (x4Result.Get(88).ToString() == "J") || (x4Result.Get(7087).ToString() == "J") || (x4Result.Get(7047).ToString() == "J")
                        || (x4Result.Get(7089).ToString() == "J"))
                    {
                        // Each appended line starts with a line break, so the list text opens with
                        // an empty line. The lines follow the order of these ifs.
                        anlagen = "";
                        if (x4Result.Get(7059).ToString() == "J")
                            anlagen = anlagen + System.Environment.NewLine + "- Anlage Steigerungsbonus";
                        if (x4Result.Get(7084).ToString() == "J")
                            anlagen = anlagen + System.Environment.NewLine + "- Anlage Plus 50% Versicherungsprovision";
                        if (x4Result.Get(7088).ToString() == "J")
                            anlagen = anlagen + System.Environment.NewLine + "- Anlage JuhuAuto";
                        if (x4Result.Get(88).ToString() == "J")
                            anlagen = anlagen + System.Environment.NewLine + "- Anlage Loyalitätsbonus";
                        if (x4Result.Get(7087).ToString() == "J")
                            anlagen = anlagen + System.Environment.NewLine + "- Anlage Doppelter Bonus";
                        if (x4Result.Get(7047).ToString() == "J")
                            anlagen = anlagen + System.Environment.NewLine + "- Anlage Remarketing";
                        if (x4Result.Get(7089).ToString() == "J")
                            anlagen = anlagen + System.Environment.NewLine + "- Anlage Angeschlossene Betriebe";
                        // The closing sentence names jahr three times and is appended once after
                        // all listed appendices.
                        anlagen = anlagen + System.Environment.NewLine + "Die jeweilige vorstehend aufgeführte Anlage ist Bestandteil dieser Bonusvereinbarung " + jahr + ". Sofern Regelungen in einer der Anlagen Regelungen dieser Bonusvereinbarung " + jahr + " widersprechen, gehen die Regelungen der Anlage den Regelungen dieser Bonusvereinbarung " + jahr + " vor.";
                    }

                    Fields.SetField("Anlagen", anlagen);

                    // Flattening stores the fields as fixed page content rather than editable form
                    // fields.
                    stamper.FormFlattening = true;

                    // Close finishes writing the PDF into outputStream and closes it. The bytes
                    // are then copied out with ToArray, which still works on a closed
                    // MemoryStream.
                    stamper.Close();

                    #endregion

                    // Copies the bytes into a fresh stream at position 0, ready for SaveDocument.
                    MemoryStream ms = new MemoryStream(outputStream.ToArray());
                    ms.Position = 0;

                    // Each character outside ASCII letters, digits, space, hyphen, underscore and
                    // umlauts becomes a space.
                    Regex rgx = new Regex("[^a-zA-Z0-9 \\-_äöüÄÖÜ]");

                    // Creat new Command, name and saving the file
                    var dInfoAreaService = locator.GetInfoAreaService("D1");
                    // The record must be created first so that its Uid exists for saving and
                    // linking.
                    var newCmd = dInfoAreaService.CreateCommand<INewCommand>();

                    // Differs from CHBonus1 only in the "_4_" part, e.g. "Bonus2023_4_Müller
                    // Söhne GmbH.pdf".
                    newCmd.BusinessObject = new Documents(locator)
                    {
                        Name = "Bonus" + string.Format("{0:yyyy}", x4Result.GetDate(65)) + "_4_" + rgx.Replace(result.Get(2).ToString(), " ") + ".pdf",
                    };
                    newCmd.Execute();

                    // Stores the finished PDF as the content of the new D1 record.
                    docService.SaveDocument(newCmd.BusinessObject.Uid, ms);

                    // Create link to X4
                    var x4link = DocumentsTools.CreateLink(locator, x4RecUid, newCmd.BusinessObject.Uid);

                    //return collect uid
                    return docService.ToDocumentKey(newCmd.BusinessObject.Uid);
                };
            }

            catch (Exception)
            {
                // Any exception inside the try leads here, and the caller receives the key of this
                // fixed D1 record id instead of the new document's key.
                var erruid = RecordUid.Parse("D1", "0");
                var serrdoc = locator.Get<IDocumentsService>();
                //return document(app) key
                return serrdoc.ToDocumentKey(erruid);
            }



            #endregion
        }

    }
}
