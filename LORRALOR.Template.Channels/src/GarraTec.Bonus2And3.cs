/*
 * Fills PDF form templates from CRM data and stores the results as new documents. Each public
 * method reads the record behind the X3 link in the options and the first FI record linked to it.
 * It copies their values into the AcroForm fields of a fixed template stored as a D1 document,
 * flattens the form and saves the PDF as a new D1 document linked back to the X3 record. CHBonus2
 * and CHBonus3 follow the same steps. They differ only in the template record, five extra fields
 * that CHBonus3 reads and writes, and the "_2_" or "_3_" tag in the file name. Both return the new
 * document's key, or, when anything inside their try block throws, the key built for D1 record id
 * "0".
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using update.Crm;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Extensions;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Lib;
using update.Crm.Links;
using update.Web.Base.Contracts.Channels;
using update.Web.Channels;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using iTextSharp.text.pdf;

namespace LORRALOR.Template.Channels
{
    internal partial class GarraTec : Channel
    {

        /// <summary>
        /// Creates the "_2_" variant by reading the X3 record and its first linked FI record,
        /// stamping their values into the template and saving the flattened PDF as a linked D1
        /// document, then returns that document's key. A null options throws before the try block
        /// and reaches the caller; every later failure is turned into the fallback key by the
        /// catch.
        /// </summary>
        public string CHBonus2(IChannelWriter writer, AppointmentRecordOptions options)

        {
            if (options == null) throw new ArgumentNullException("options");
            var services = Services;

            try

            {

                // This exception is thrown inside the try block, so the caller never sees it and
                // gets the fallback key from the catch instead.
                if (options.X3Link == null || options.X3Link.IsValid == false)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }
                // Fixed D1 record holding the PDF template for this variant; CHBonus3 loads a
                // different one.
                var templateDocumentUid = RecordUid.Parse("D1", "x00000003000004ee");

                // Uid form of the X3 record, used both to find the linked FI record and to link
                // the finished document back to it.
                var x3Uid = RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());

                var infoAreaService = services.GetInfoAreaService(options.X3Link.InfoAreaId);
                var readCommand = infoAreaService.CreateCommand<IReadCommand>();
                readCommand.RecordId = options.X3Link.RecordId;
                // Each field number that the SetField calls below read from x3 appears in this
                // list; a new form field taken from x3 needs its number added here too.
                readCommand.OutputFields.Add(new[] { 7044, 7043, 7042, 7041, 7033, 7032, 7031, 7030, 7028, 7027, 7021, 7020, 7015, 7014, 7013, 7012, 7011, 7010, 7009, 7008, 7007, 7006, 7004, 7000, 76, 75, 74, 65, 64, 62, 51, 50, 49, 48, 47, 45, 42, 41, 40, 39, 38, 23, 22, 21, 20, 7016, 7052, 7053, 7049, 7050, 7051, 7056 });
                var x3 = readCommand.Execute();

                // Fetches fields 2, 3, 7, 8 and 10 of at most one FI record linked to the X3
                // record; they fill Firma, HDLNummer, PLZ_Ort and Straße below.
                var x3FindCommand = services.FromInfoArea("FI").Select(2, 3, 7, 8, 10).LinkedTo(LinkTools.CreateLink(x3Uid)).LimitTo(1).Execute();
                var x3Result = x3FindCommand.FirstBusinessObjectOrDefault();

                Stream templateDocumentStream = new MemoryStream();
                var documentService = services.Get<IDocumentsService>();
                documentService.LoadDocument(templateDocumentUid, templateDocumentStream);
                using (MemoryStream documentOutputStream = new MemoryStream())
                {

                    //load template document
                    templateDocumentStream.Position = 0;
                    // Writing into a MemoryStream advances its position, so the rewind above is
                    // needed for PdfReader to read the template from its first byte.
                    PdfReader reader = new PdfReader(templateDocumentStream);

                    //create output document
                    PdfStamper stamper = new PdfStamper(reader, documentOutputStream);

                    // SetField names must match the template's AcroForm field names exactly,
                    // including ß and umlauts; iTextSharp's SetField returns false for an unknown
                    // name instead of throwing, so a mismatch silently leaves that field empty.
                    AcroFields fields = stamper.AcroFields;

                    fields.SetField("Firma", x3Result.Get(2).ToString());
                    fields.SetField("Straße", x3Result.Get(10).ToString());
                    fields.SetField("HDLNummer", x3Result.Get(3).ToString());
                    // Joins FI fields 7 and 8 with one space, e.g. "12345" and "Town" give "12345
                    // Town".
                    fields.SetField("PLZ_Ort", x3Result.Get(7).ToString() + " " + x3Result.Get(8).ToString());
                    fields.SetField("teur5", x3.Get(7044).ToString());
                    fields.SetField("teur4", x3.Get(7043).ToString());
                    fields.SetField("ab5", x3.Get(7042).ToString());
                    fields.SetField("ab4", x3.Get(7041).ToString());
                    fields.SetField("stufeproz5", x3.Get(7033).ToString());
                    fields.SetField("stufeproz4", x3.Get(7032).ToString());
                    fields.SetField("stufeteur5", x3.Get(7031).ToString());
                    fields.SetField("stufeteur4", x3.Get(7030).ToString());
                    fields.SetField("TST_partnernr", x3.Get(7028).ToString());
                    fields.SetField("TST_plzort", x3.Get(7027).ToString());
                    // Catalog fields (7021 and 7020 here, 7016, 22, 21 and 20 further down) are
                    // written as the text from GetCatalogText rather than the value Get returns.
                    fields.SetField("TST_pb", x3.GetCatalogText(7021).ToString());
                    fields.SetField("TST_gb", x3.GetCatalogText(7020).ToString());
                    fields.SetField("versquotext3", x3.Get(7015).ToString());
                    fields.SetField("versquotext2", x3.Get(7014).ToString());
                    fields.SetField("teur3", x3.Get(7013).ToString());
                    fields.SetField("teur2", x3.Get(7012).ToString());
                    fields.SetField("teur1", x3.Get(7011).ToString());
                    fields.SetField("ab1", x3.Get(7010).ToString());
                    fields.SetField("Allgemein2", x3.Get(7006).ToString());
                    fields.SetField("versquotext1", x3.Get(7004).ToString());
                    fields.SetField("Allgemein", x3.Get(7000).ToString());
                    fields.SetField("stufeproz3", x3.Get(76).ToString());
                    fields.SetField("stufeproz2", x3.Get(75).ToString());
                    fields.SetField("stufeproz1", x3.Get(74).ToString());
                    // X3 field 65 also supplies the year used in the saved file name.
                    fields.SetField("gültigab", x3.Get(65).ToString());
                    fields.SetField("gültigbis", x3.Get(64).ToString());
                    fields.SetField("versqou3", x3.Get(62).ToString());
                    fields.SetField("versqou2", x3.Get(51).ToString());
                    fields.SetField("versqou1", x3.Get(50).ToString());
                    fields.SetField("stufeteur3", x3.Get(49).ToString());
                    fields.SetField("stufeteur2", x3.Get(48).ToString());
                    fields.SetField("stufeteur1", x3.Get(47).ToString());
                    fields.SetField("Versbontext", x3.Get(45).ToString());
                    fields.SetField("ab3", x3.Get(42).ToString());
                    fields.SetField("ab2", x3.Get(41).ToString());
                    fields.SetField("ab32", x3.Get(40).ToString());
                    fields.SetField("ab22", x3.Get(39).ToString());
                    fields.SetField("ab12", x3.Get(38).ToString());
                    fields.SetField("TST_vp", x3.GetCatalogText(7016).ToString());
                    fields.SetField("TST_zahlung", x3.GetCatalogText(22).ToString());
                    fields.SetField("TST_bvart", x3.GetCatalogText(21).ToString());
                    fields.SetField("TST_herkunft", x3.GetCatalogText(20).ToString());
                    fields.SetField("Produktanteil2", x3.Get(7052).ToString());
                    fields.SetField("Produktbonus2", x3.Get(7053).ToString());
                    fields.SetField("versstaff1", x3.Get(7049).ToString());
                    fields.SetField("versstaff2", x3.Get(7050).ToString());
                    fields.SetField("versstaff3", x3.Get(7051).ToString());
                    fields.SetField("HF_Prod_ab", x3.Get(7056).ToString());

                    // Flattening turns the filled fields into fixed page content when the stamper
                    // closes, so the saved PDF is no longer an editable form. Close must come
                    // before ToArray because it is what writes the finished PDF into
                    // documentOutputStream.
                    stamper.FormFlattening = true;
                    stamper.Close();


                    //upload document into inline storage and return document key.
                    MemoryStream ms = new MemoryStream(documentOutputStream.ToArray());
                    // ToArray works even on a closed MemoryStream, so the bytes are copied into a
                    // new stream that SaveDocument can read from the start.
                    ms.Position = 0;

                    // Every character other than ASCII letters, digits, space, hyphen, underscore
                    // and the six umlauts becomes a space; ß is not kept, so "Straße" becomes
                    // "Stra e".
                    Regex rgx = new Regex("[^a-zA-Z0-9 \\-_äöüÄÖÜ]");
                    IInfoAreaService docInfoAreaService = services.GetInfoAreaService("D1");
                    INewCommand newDocumentCommand = docInfoAreaService.CreateCommand<INewCommand>();


                    // The name is "Bonus", the four-digit year of X3 field 65, "_2_", the cleaned
                    // FI field 2 and ".pdf". For example, "Alpha & Co." becomes "Alpha   Co " ('&'
                    // and '.' each turn into a space), giving "Bonus" + year + "_2_Alpha   Co
                    // .pdf".
                    newDocumentCommand.BusinessObject = new Documents(services) { Name = "Bonus" + string.Format("{0:yyyy}", x3.GetDate(65)) + "_2_" + rgx.Replace(x3Result.Get(2).ToString(), " ") + ".pdf", };
                    // Execute creates the D1 record whose Uid is then used to store the PDF bytes,
                    // link the document and build the returned key, so it must run before those
                    // steps.
                    newDocumentCommand.Execute();

                    documentService.SaveDocument(newDocumentCommand.BusinessObject.Uid, ms);

                    RecordId documentUid;
                    documentUid = (RecordId)newDocumentCommand.BusinessObject.Uid;
                    // Links the new document to the X3 record it was built from.
                    var linkedDocumentUid = DocumentsTools.CreateLink(services, x3Uid, documentUid);

                    var serverTime = services.Get<IDocumentsService>();
                    // Returns the key of the newly saved document; serverTime is simply another
                    // IDocumentsService obtained from services.
                    return serverTime.ToDocumentKey(newDocumentCommand.BusinessObject.Uid);
                }
            }
            catch (Exception ex)
            {
                // Fallback for any exception in the try block: the key built for D1 record id "0"
                // is returned in place of a generated document, so callers receive a key rather
                // than an exception.
                var templateDocumentUid2 = RecordUid.Parse("D1", "0");

                var documentService2 = services.Get<IDocumentsService>();
                return documentService2.ToDocumentKey(templateDocumentUid2);
            }
        }

        /// <summary>
        /// Creates the "_3_" variant with the same steps as CHBonus2, using its own template
        /// record. It also fills Produktbonus, Formulartext2, Formulartext1, FML_ProdText and
        /// Produktquote from X3 fields 7034, 7026, 7025, 7022 and 63.
        /// </summary>
        public string CHBonus3(IChannelWriter writer, AppointmentRecordOptions options)

        {
            if (options == null) throw new ArgumentNullException("options");
            var services = Services;

            try

            {

                // As in CHBonus2, this throw is caught below and becomes the fallback key.
                if (options.X3Link == null || options.X3Link.IsValid == false)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }
                // Template record for this variant, distinct from the one CHBonus2 loads.
                var templateDocumentUid = RecordUid.Parse("D1", "x00000003000004ef");

                var x3Uid = RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());

                var infoAreaService = services.GetInfoAreaService(options.X3Link.InfoAreaId);
                var readCommand = infoAreaService.CreateCommand<IReadCommand>();
                readCommand.RecordId = options.X3Link.RecordId;
                // Same list as CHBonus2 plus 7034, 7026, 7025, 7022 and 63 for the extra form
                // fields.
                readCommand.OutputFields.Add(new[] { 7044, 7043, 7042, 7041, 7034, 7033, 7032, 7031, 7030, 7028, 7027, 7026, 7025, 7022, 7021, 7020, 7015, 7014, 7013, 7012, 7011, 7010, 7009, 7008, 7007, 7006, 7004, 7000, 76, 75, 74, 65, 64, 63, 62, 51, 50, 49, 48, 47, 45, 42, 41, 40, 39, 38, 23, 22, 21, 20, 7016, 7052, 7053, 7049, 7050, 7051 , 7056});
                var x3 = readCommand.Execute();

                // Same FI lookup as CHBonus2, supplying the Firma, HDLNummer, PLZ_Ort and Straße
                // fields.
                var x3FindCommand = services.FromInfoArea("FI").Select(2, 3, 7, 8, 10).LinkedTo(LinkTools.CreateLink(x3Uid)).LimitTo(1).Execute();
                var x3Result = x3FindCommand.FirstBusinessObjectOrDefault();

                Stream templateDocumentStream = new MemoryStream();
                var documentService = services.Get<IDocumentsService>();
                documentService.LoadDocument(templateDocumentUid, templateDocumentStream);
                using (MemoryStream documentOutputStream = new MemoryStream())
                {

                    //load template document
                    templateDocumentStream.Position = 0;
                    // The rewind above lets PdfReader start at the first byte LoadDocument wrote.
                    PdfReader reader = new PdfReader(templateDocumentStream);

                    //create output document
                    PdfStamper stamper = new PdfStamper(reader, documentOutputStream);

                    AcroFields fields = stamper.AcroFields;

                    fields.SetField("Firma", x3Result.Get(2).ToString());
                    fields.SetField("Straße", x3Result.Get(10).ToString());
                    fields.SetField("HDLNummer", x3Result.Get(3).ToString());
                    fields.SetField("PLZ_Ort", x3Result.Get(7).ToString() + " " + x3Result.Get(8).ToString());
                    fields.SetField("teur5", x3.Get(7044).ToString());
                    fields.SetField("teur4", x3.Get(7043).ToString());
                    fields.SetField("ab5", x3.Get(7042).ToString());
                    fields.SetField("ab4", x3.Get(7041).ToString());
                    // First of the fields CHBonus2 does not set; Formulartext2, Formulartext1,
                    // FML_ProdText and Produktquote follow further down.
                    fields.SetField("Produktbonus", x3.Get(7034).ToString());
                    fields.SetField("stufeproz5", x3.Get(7033).ToString());
                    fields.SetField("stufeproz4", x3.Get(7032).ToString());
                    fields.SetField("stufeteur5", x3.Get(7031).ToString());
                    fields.SetField("stufeteur4", x3.Get(7030).ToString());
                    fields.SetField("TST_partnernr", x3.Get(7028).ToString());
                    fields.SetField("TST_plzort", x3.Get(7027).ToString());
                    fields.SetField("Formulartext2", x3.Get(7026).ToString());
                    fields.SetField("Formulartext1", x3.Get(7025).ToString());
                    fields.SetField("FML_ProdText", x3.Get(7022).ToString());
                    fields.SetField("TST_pb", x3.GetCatalogText(7021).ToString());
                    fields.SetField("TST_gb", x3.GetCatalogText(7020).ToString());
                    fields.SetField("versquotext3", x3.Get(7015).ToString());
                    fields.SetField("versquotext2", x3.Get(7014).ToString());
                    fields.SetField("teur3", x3.Get(7013).ToString());
                    fields.SetField("teur2", x3.Get(7012).ToString());
                    fields.SetField("teur1", x3.Get(7011).ToString());
                    fields.SetField("ab1", x3.Get(7010).ToString());
                    fields.SetField("Allgemein2", x3.Get(7006).ToString());
                    fields.SetField("versquotext1", x3.Get(7004).ToString());
                    fields.SetField("Allgemein", x3.Get(7000).ToString());
                    fields.SetField("stufeproz3", x3.Get(76).ToString());
                    fields.SetField("stufeproz2", x3.Get(75).ToString());
                    fields.SetField("stufeproz1", x3.Get(74).ToString());
                    fields.SetField("gültigab", x3.Get(65).ToString());
                    fields.SetField("gültigbis", x3.Get(64).ToString());
                    fields.SetField("Produktquote", x3.Get(63).ToString());
                    fields.SetField("versqou3", x3.Get(62).ToString());
                    fields.SetField("versqou2", x3.Get(51).ToString());
                    fields.SetField("versqou1", x3.Get(50).ToString());
                    fields.SetField("stufeteur3", x3.Get(49).ToString());
                    fields.SetField("stufeteur2", x3.Get(48).ToString());
                    fields.SetField("stufeteur1", x3.Get(47).ToString());
                    fields.SetField("Versbontext", x3.Get(45).ToString());
                    fields.SetField("ab3", x3.Get(42).ToString());
                    fields.SetField("ab2", x3.Get(41).ToString());
                    fields.SetField("ab32", x3.Get(40).ToString());
                    fields.SetField("ab22", x3.Get(39).ToString());
                    fields.SetField("ab12", x3.Get(38).ToString());
                    fields.SetField("TST_vp", x3.GetCatalogText(7016).ToString());
                    fields.SetField("TST_zahlung", x3.GetCatalogText(22).ToString());
                    fields.SetField("TST_bvart", x3.GetCatalogText(21).ToString());
                    fields.SetField("TST_herkunft", x3.GetCatalogText(20).ToString());
                    fields.SetField("Produktanteil2", x3.Get(7052).ToString());
                    fields.SetField("Produktbonus2", x3.Get(7053).ToString());
                    fields.SetField("versstaff1", x3.Get(7049).ToString());
                    fields.SetField("versstaff2", x3.Get(7050).ToString());
                    fields.SetField("versstaff3", x3.Get(7051).ToString());
                    fields.SetField("HF_Prod_ab", x3.Get(7056).ToString());

                    // Flattening and closing must precede ToArray so that the output stream holds
                    // the complete, non-editable PDF.
                    stamper.FormFlattening = true;
                    stamper.Close();


                    //upload document into inline storage and return document key.
                    MemoryStream ms = new MemoryStream(documentOutputStream.ToArray());
                    // The bytes of the closed output stream are copied into a new stream that
                    // SaveDocument reads from the start.
                    ms.Position = 0;

                    // Same cleanup as CHBonus2: any character outside letters, digits, space,
                    // hyphen, underscore and umlauts becomes a space.
                    Regex rgx = new Regex("[^a-zA-Z0-9 \\-_äöüÄÖÜ]");
                    IInfoAreaService docInfoAreaService = services.GetInfoAreaService("D1");
                    INewCommand newDocumentCommand = docInfoAreaService.CreateCommand<INewCommand>();


                    // Same naming as CHBonus2 but tagged "_3_", so the two variants for one FI
                    // record and year get different names.
                    newDocumentCommand.BusinessObject = new Documents(services) { Name = "Bonus" + string.Format("{0:yyyy}", x3.GetDate(65)) + "_3_" + rgx.Replace(x3Result.Get(2).ToString(), " ") + ".pdf", };
                    newDocumentCommand.Execute();

                    documentService.SaveDocument(newDocumentCommand.BusinessObject.Uid, ms);

                    RecordId documentUid;
                    documentUid = (RecordId)newDocumentCommand.BusinessObject.Uid;
                    // Links the new document to the X3 record it was built from.
                    var linkedDocumentUid = DocumentsTools.CreateLink(services, x3Uid, documentUid);

                    var serverTime = services.Get<IDocumentsService>();
                    return serverTime.ToDocumentKey(newDocumentCommand.BusinessObject.Uid);
                }
            }
            catch (Exception ex)
            {
                // Any exception in the try block ends here and returns the key built for D1 record
                // id "0" instead of a generated document.
                var templateDocumentUid2 = RecordUid.Parse("D1", "0");

                var documentService2 = services.Get<IDocumentsService>();
                return documentService2.ToDocumentKey(templateDocumentUid2);
            }
        }

    }



}
