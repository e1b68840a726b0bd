/*
 * Builds bonus PDFs from stored templates for the record reached through options.X3Link. Each of
 * the five channel methods reads selected fields of that record, queries the first FI record
 * linked to it, loads a PDF form from the D1 document store, fills and flattens its fields with
 * iTextSharp, then creates a new D1 document record, saves the PDF under that record's uid, links
 * it to the X3 record and returns its document key. The methods share no state beyond the Services
 * property. They differ only in template uid, fields read and written, and the file-name infix. A
 * null options throws, while any later failure returns the document key of D1 record "0" instead
 * of a real document.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using update.Crm.Links;
using update.Web.Base.Contracts.Channels;
using update.Web.Channels;
using update.Web.Base.Contracts;
using update.Crm.Extensions;
using update.Crm.Contracts.Extensions;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.xml;
using update.Lib.Extensions;
using update.Crm.Lib;
using update.Crm.BusinessObjects;

namespace LORRALOR.Template.Channels
{
    internal partial class GarraTec : Channel
    {
        /// <summary>
        /// Channel method for printing procedure: Zusatzbonus OFL/LBLB
        /// </summary>
        
        public string CHZusatzOFLBLB(IChannelWriter writer, AppointmentRecordOptions options) {
            // The null check sits before the try block, so a missing options object reaches the
            // caller as ArgumentNullException rather than being turned into the error key.
            if (options == null)
                throw new ArgumentNullException("options");
            // Captured before the try so the catch block can still reach the documents service
            // when the try fails early.
            var services = Services;
            // Any exception in this block returns the error key: a missing link, a failed read, no
            // linked FI record, or a failed template load or save. A null partner from
            // FirstBusinessObjectOrDefault fails at the first company.Get call and lands here
            // too.
            try
            {
                // An absent or invalid link is raised as an exception only so that control jumps
                // to the catch and the method yields the error key; nothing is read or created in
                // that case.
                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }
                // Fixed uid of the D1 record whose stored file is the fillable PDF template for
                // this procedure; each method carries its own template uid.
                var templateUid = update.Crm.Contracts.RecordUid.Parse("D1", "x000000030001cf5e");
                // The X3 uid is built from the link's info area and record id and is used twice:
                // to find the linked FI record and to link the new document back to the X3 record.
                var x3Uid = update.Crm.Contracts.RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());
                var x3Service = services.GetInfoAreaService(options.X3Link.InfoAreaId);
                var x3Command = x3Service.CreateCommand<update.Crm.Contracts.InfoAreaServices.IReadCommand>();
                x3Command.RecordId = options.X3Link.RecordId;
                // Only fields 64 and 65 are read. Any other field number passed to x3Record.Get
                // later must be added here first.
                x3Command.OutputFields.Add(64, 65);
                // Executes the read for the single record id taken from the link; the result feeds
                // both the form fields and the year in the file name.
                var x3Record = x3Command.Execute();
                // Asks FI for fields 2, 3, 7, 8 and 10 of records linked to the X3 uid, capped at
                // one row. These are exactly the company fields written into the form and the file
                // name, so a further company field must be added to this Select as well.
                var companies = services.FromInfoArea("FI").Select(2, 3, 7, 8, 10).LinkedTo(LinkTools.CreateLink(x3Uid)).LimitTo(1).Execute();
                var company = companies.FirstBusinessObjectOrDefault();
                // Receives the template bytes from LoadDocument and is then read back by
                // PdfReader.
                Stream templateStream = new MemoryStream();
                var documentsService = services.Get<update.Crm.Contracts.Services.IDocumentsService>();
                documentsService.LoadDocument(templateUid, templateStream);
                using (MemoryStream outputVorlageMemoryStreamA = new MemoryStream()) {
                    // Rewinds to the start so PdfReader sees the whole template, whatever position
                    // LoadDocument left the stream at.
                    templateStream.Position = 0;
                    PdfReader reader = new PdfReader(templateStream);
                    // The stamper reads the template and writes the modified PDF into
                    // outputVorlageMemoryStreamA, whose using block bounds that stream's lifetime.
                    PdfStamper stamper = new PdfStamper(reader, outputVorlageMemoryStreamA);
                    AcroFields fields = stamper.AcroFields;
                    // Names must match the template's form fields exactly, including ß and
                    // umlauts; iTextSharp's SetField returns false and changes nothing for a name
                    // the form lacks, and that result is not checked here.
                    fields.SetField("Firma", company.Get(2).ToString());
                    fields.SetField("Straße", company.Get(10).ToString());
                    fields.SetField("HDLNummer", company.Get(3).ToString());
                    // Fields 7 and 8 are joined with one space, so values "A" and "B" print as "A
                    // B".
                    fields.SetField("PLZ_Ort", company.Get(7).ToString() + " " + company.Get(8).ToString());
                    // Get(..).ToString() prints the value's default string form; if Get returned
                    // null, the ToString call would throw and the catch would answer with the
                    // error key.
                    fields.SetField("gültigbis", x3Record.Get(64).ToString());
                    fields.SetField("gültigab", x3Record.Get(65).ToString());
                    // Must be set before Close: flattening turns the filled fields into fixed page
                    // content, so the saved PDF can no longer be edited as a form.
                    stamper.FormFlattening = true;
                    // Closing the stamper writes the finished PDF and, by iTextSharp's default,
                    // also closes outputVorlageMemoryStreamA.
                    stamper.Close();
                    // ToArray still works on a closed MemoryStream, so the bytes are copied into a
                    // fresh readable stream, rewound next, for SaveDocument.
                    MemoryStream outputVorlageMemoryStream = new MemoryStream(outputVorlageMemoryStreamA.ToArray());
                    outputVorlageMemoryStream.Position = 0;
                    // Characters outside this class become a space in the company part of the file
                    // name. The class holds letters, digits, umlauts and the range from space to
                    // underscore, so "Café X" becomes "Caf  X".
                    Regex rgx = new Regex("[^a-zA-Z0-9 -_äöüÄÖÜ]");
                    // The new D1 record is created first because SaveDocument needs its uid; the
                    // file content is attached only afterwards.
                    var command = services.GetInfoAreaService("D1").CreateCommand<update.Crm.Contracts.InfoAreaServices.INewCommand>();
                    // Name is "Bonus", the four-digit year of date field 65, "_ZvOFLBLB_", the
                    // cleaned company name and ".pdf"; for year Y and company "X" it reads
                    // "BonusY_ZvOFLBLB_X.pdf".
                    var newDocument = command.BusinessObject = new update.Crm.BusinessObjects.Documents(services) {
                        Name = "Bonus" + string.Format("{0:yyyy}", x3Record.GetDate(65)) + "_ZvOFLBLB_" + rgx.Replace(company.Get(2).ToString(), " ") + ".pdf"
                    };
                    // newDocument and command.BusinessObject are the same object, so the uid used
                    // by SaveDocument and by the link below is the same one.
                    command.Execute();
                    documentsService.SaveDocument(command.BusinessObject.Uid, outputVorlageMemoryStream);
                    // Ties the new document to the X3 record whose uid was built from
                    // options.X3Link.
                    var documentLink = DocumentsTools.CreateLink(services, x3Uid, newDocument.Uid);
                    var documentService = services.Get<update.Crm.Contracts.Services.IDocumentsService>();
                    // Returns the key of the newly created D1 record, the same kind of key the
                    // catch block builds for record "0".
                    return documentService.ToDocumentKey(newDocument.Uid);
                }
            }
            catch(Exception)
            {
                // Builds a uid for record id "0" in D1, so the caller gets a document key string
                // instead of an exception raised inside the try.
                var errorRecordUid = update.Crm.Contracts.RecordUid.Parse("D1", "0");
                var documentService = services.Get<update.Crm.Contracts.Services.IDocumentsService>();
                return documentService.ToDocumentKey(errorRecordUid);
            }
        }

        /// <summary>
        /// Channel method for printing procedure: Bestandsbonus
        /// </summary>

        public string CHBestandBo(IChannelWriter writer, AppointmentRecordOptions options)
        {
            // As in the other methods, only a null options escapes as an exception.
            if (options == null)
                throw new ArgumentNullException("options");
            var services = Services;
            try
            {
                // Without a valid link there is no X3 record to read, so this branch goes straight
                // to the error key.
                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }
                // This procedure has its own template; the flow after this line matches
                // CHZusatzOFLBLB.
                var templateUid = update.Crm.Contracts.RecordUid.Parse("D1", "x000000030002e0dd");
                var x3Uid = update.Crm.Contracts.RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());
                var x3Service = services.GetInfoAreaService(options.X3Link.InfoAreaId);
                var x3Command = x3Service.CreateCommand<update.Crm.Contracts.InfoAreaServices.IReadCommand>();
                x3Command.RecordId = options.X3Link.RecordId;
                // Field 65 supplies only the year in the file name, while 7068, 7069 and 70 fill
                // BestTEUR, BestProz and BStichtag.
                x3Command.OutputFields.Add(64, 65, 7068, 7069, 70);
                var x3Record = x3Command.Execute();
                // Uses the same five FI fields as the other methods, because the company block of
                // every form is identical.
                var companies = services.FromInfoArea("FI").Select(2, 3, 7, 8, 10).LinkedTo(LinkTools.CreateLink(x3Uid)).LimitTo(1).Execute();
                var company = companies.FirstBusinessObjectOrDefault();
                Stream templateStream = new MemoryStream();
                var documentsService = services.Get<update.Crm.Contracts.Services.IDocumentsService>();
                documentsService.LoadDocument(templateUid, templateStream);
                using (MemoryStream outputVorlageMemoryStreamA = new MemoryStream())
                {
                    templateStream.Position = 0;
                    PdfReader reader = new PdfReader(templateStream);
                    PdfStamper stamper = new PdfStamper(reader, outputVorlageMemoryStreamA);
                    AcroFields fields = stamper.AcroFields;
                    fields.SetField("Firma", company.Get(2).ToString());
                    fields.SetField("Straße", company.Get(10).ToString());
                    fields.SetField("HDLNummer", company.Get(3).ToString());
                    fields.SetField("PLZ_Ort", company.Get(7).ToString() + " " + company.Get(8).ToString());
                    // The three X3 values take the place of the validity dates printed by the
                    // other procedures; no gültigab or gültigbis field is filled here.
                    fields.SetField("BestTEUR", x3Record.Get(7068).ToString());
                    fields.SetField("BestProz", x3Record.Get(7069).ToString());
                    fields.SetField("BStichtag", x3Record.Get(70).ToString());
                    stamper.FormFlattening = true;
                    // Close must come before the copy below, since it is what writes the stamped
                    // PDF into the output stream.
                    stamper.Close();
                    MemoryStream outputVorlageMemoryStream = new MemoryStream(outputVorlageMemoryStreamA.ToArray());
                    outputVorlageMemoryStream.Position = 0;
                    Regex rgx = new Regex("[^a-zA-Z0-9 -_äöüÄÖÜ]");
                    var command = services.GetInfoAreaService("D1").CreateCommand<update.Crm.Contracts.InfoAreaServices.INewCommand>();
                    // The infix "_Bestandsbonus_" distinguishes these files from the other
                    // procedures' output in the same year.
                    var newDocument = command.BusinessObject = new update.Crm.BusinessObjects.Documents(services)
                    {
                        Name = "Bonus" + string.Format("{0:yyyy}", x3Record.GetDate(65)) + "_Bestandsbonus_" + rgx.Replace(company.Get(2).ToString(), " ") + ".pdf"
                    };
                    command.Execute();
                    // Saves the rewound copy, not outputVorlageMemoryStreamA, which the stamper
                    // has already closed.
                    documentsService.SaveDocument(command.BusinessObject.Uid, outputVorlageMemoryStream);
                    var documentLink = DocumentsTools.CreateLink(services, x3Uid, newDocument.Uid);
                    var documentService = services.Get<update.Crm.Contracts.Services.IDocumentsService>();
                    return documentService.ToDocumentKey(newDocument.Uid);
                }
            }
            catch (Exception)
            {
                // Same error key as in the other methods, so a caller cannot tell from the key
                // which step failed.
                var errorRecordUid = update.Crm.Contracts.RecordUid.Parse("D1", "0");
                var documentService = services.Get<update.Crm.Contracts.Services.IDocumentsService>();
                return documentService.ToDocumentKey(errorRecordUid);
            }
        }

        /// <summary>
        /// Channel method for printing procedure: Zusatzbonus LSP
        /// </summary>

        public string CHZusatzLSP(IChannelWriter writer, AppointmentRecordOptions options)
        {
            if (options == null)
                throw new ArgumentNullException("options");
            var services = Services;
            try
            {
                // The link check is repeated in every method because each one reads its X3 record
                // independently.
                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }
                // Template uid for this procedure; changing it points the method at a different
                // stored form.
                var templateUid = update.Crm.Contracts.RecordUid.Parse("D1", "x000000030001cf72");
                var x3Uid = update.Crm.Contracts.RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());
                var x3Service = services.GetInfoAreaService(options.X3Link.InfoAreaId);
                var x3Command = x3Service.CreateCommand<update.Crm.Contracts.InfoAreaServices.IReadCommand>();
                x3Command.RecordId = options.X3Link.RecordId;
                // Adds field 79 to the two date fields; 79 fills the form field "gesellschafter".
                x3Command.OutputFields.Add(64, 65, 79);
                var x3Record = x3Command.Execute();
                var companies = services.FromInfoArea("FI").Select(2, 3, 7, 8, 10).LinkedTo(LinkTools.CreateLink(x3Uid)).LimitTo(1).Execute();
                var company = companies.FirstBusinessObjectOrDefault();
                Stream templateStream = new MemoryStream();
                var documentsService = services.Get<update.Crm.Contracts.Services.IDocumentsService>();
                documentsService.LoadDocument(templateUid, templateStream);
                using (MemoryStream outputVorlageMemoryStreamA = new MemoryStream())
                {
                    templateStream.Position = 0;
                    PdfReader reader = new PdfReader(templateStream);
                    PdfStamper stamper = new PdfStamper(reader, outputVorlageMemoryStreamA);
                    AcroFields fields = stamper.AcroFields;
                    fields.SetField("Firma", company.Get(2).ToString());
                    fields.SetField("Straße", company.Get(10).ToString());
                    fields.SetField("HDLNummer", company.Get(3).ToString());
                    fields.SetField("PLZ_Ort", company.Get(7).ToString() + " " + company.Get(8).ToString());
                    fields.SetField("gültigbis", x3Record.Get(64).ToString());
                    fields.SetField("gültigab", x3Record.Get(65).ToString());
                    // This is the only field that differs from CHZusatzOFLBLB and CHZusatzOFL; the
                    // company block and the dates are the same.
                    fields.SetField("gesellschafter", x3Record.Get(79).ToString());
                    stamper.FormFlattening = true;
                    stamper.Close();
                    MemoryStream outputVorlageMemoryStream = new MemoryStream(outputVorlageMemoryStreamA.ToArray());
                    outputVorlageMemoryStream.Position = 0;
                    Regex rgx = new Regex("[^a-zA-Z0-9 -_äöüÄÖÜ]");
                    var command = services.GetInfoAreaService("D1").CreateCommand<update.Crm.Contracts.InfoAreaServices.INewCommand>();
                    // Infix "_ZvLSP_"; the year still comes from field 65, so it must be in the
                    // read list above.
                    var newDocument = command.BusinessObject = new update.Crm.BusinessObjects.Documents(services)
                    {
                        Name = "Bonus" + string.Format("{0:yyyy}", x3Record.GetDate(65)) + "_ZvLSP_" + rgx.Replace(company.Get(2).ToString(), " ") + ".pdf"
                    };
                    command.Execute();
                    documentsService.SaveDocument(command.BusinessObject.Uid, outputVorlageMemoryStream);
                    var documentLink = DocumentsTools.CreateLink(services, x3Uid, newDocument.Uid);
                    var documentService = services.Get<update.Crm.Contracts.Services.IDocumentsService>();
                    return documentService.ToDocumentKey(newDocument.Uid);
                }
            }
            catch (Exception)
            {
                // Returns the error key for any failure after the options check, including a
                // missing template or a missing FI link.
                var errorRecordUid = update.Crm.Contracts.RecordUid.Parse("D1", "0");
                var documentService = services.Get<update.Crm.Contracts.Services.IDocumentsService>();
                return documentService.ToDocumentKey(errorRecordUid);
            }
        }

        /// <summary>
        /// Channel method for printing procedure: Zusatzbonus OFL
        /// </summary>

        public string CHZusatzOFL(IChannelWriter writer, AppointmentRecordOptions options)
        {
            if (options == null)
                throw new ArgumentNullException("options");
            var services = Services;
            try
            {
                // An invalid link ends here, before any template is loaded or record created.
                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }
                // Same fields and form names as CHZusatzOFLBLB; only this template uid and the
                // "_ZvOFL_" infix differ.
                var templateUid = update.Crm.Contracts.RecordUid.Parse("D1", "x000000030001d0a6");
                var x3Uid = update.Crm.Contracts.RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());
                var x3Service = services.GetInfoAreaService(options.X3Link.InfoAreaId);
                var x3Command = x3Service.CreateCommand<update.Crm.Contracts.InfoAreaServices.IReadCommand>();
                x3Command.RecordId = options.X3Link.RecordId;
                // Both fields are needed: 64 and 65 fill the validity dates, and 65 also yields
                // the year.
                x3Command.OutputFields.Add(64, 65);
                var x3Record = x3Command.Execute();
                var companies = services.FromInfoArea("FI").Select(2, 3, 7, 8, 10).LinkedTo(LinkTools.CreateLink(x3Uid)).LimitTo(1).Execute();
                var company = companies.FirstBusinessObjectOrDefault();
                Stream templateStream = new MemoryStream();
                var documentsService = services.Get<update.Crm.Contracts.Services.IDocumentsService>();
                documentsService.LoadDocument(templateUid, templateStream);
                using (MemoryStream outputVorlageMemoryStreamA = new MemoryStream())
                {
                    templateStream.Position = 0;
                    PdfReader reader = new PdfReader(templateStream);
                    PdfStamper stamper = new PdfStamper(reader, outputVorlageMemoryStreamA);
                    AcroFields fields = stamper.AcroFields;
                    fields.SetField("Firma", company.Get(2).ToString());
                    fields.SetField("Straße", company.Get(10).ToString());
                    fields.SetField("HDLNummer", company.Get(3).ToString());
                    fields.SetField("PLZ_Ort", company.Get(7).ToString() + " " + company.Get(8).ToString());
                    fields.SetField("gültigbis", x3Record.Get(64).ToString());
                    fields.SetField("gültigab", x3Record.Get(65).ToString());
                    stamper.FormFlattening = true;
                    // After Close the stamper cannot be used again; all SetField calls must come
                    // before it.
                    stamper.Close();
                    MemoryStream outputVorlageMemoryStream = new MemoryStream(outputVorlageMemoryStreamA.ToArray());
                    outputVorlageMemoryStream.Position = 0;
                    Regex rgx = new Regex("[^a-zA-Z0-9 -_äöüÄÖÜ]");
                    var command = services.GetInfoAreaService("D1").CreateCommand<update.Crm.Contracts.InfoAreaServices.INewCommand>();
                    var newDocument = command.BusinessObject = new update.Crm.BusinessObjects.Documents(services)
                    {
                        Name = "Bonus" + string.Format("{0:yyyy}", x3Record.GetDate(65)) + "_ZvOFL_" + rgx.Replace(company.Get(2).ToString(), " ") + ".pdf"
                    };
                    command.Execute();
                    documentsService.SaveDocument(command.BusinessObject.Uid, outputVorlageMemoryStream);
                    var documentLink = DocumentsTools.CreateLink(services, x3Uid, newDocument.Uid);
                    var documentService = services.Get<update.Crm.Contracts.Services.IDocumentsService>();
                    return documentService.ToDocumentKey(newDocument.Uid);
                }
            }
            catch (Exception)
            {
                // Failure in any step, including SaveDocument after the record was created, lands
                // here.
                var errorRecordUid = update.Crm.Contracts.RecordUid.Parse("D1", "0");
                var documentService = services.Get<update.Crm.Contracts.Services.IDocumentsService>();
                return documentService.ToDocumentKey(errorRecordUid);
            }
        }

        /// <summary>
        /// Channel method for printing procedure: Zusatzbonus 50
        /// </summary>

        public string CHZusatz50(IChannelWriter writer, AppointmentRecordOptions options)
        {
            if (options == null)
                throw new ArgumentNullException("options");
            var services = Services;
            try
            {
                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }
                // The parentheses around Parse have no effect; this is simply the template uid for
                // this procedure.
                var templateUid = (update.Crm.Contracts.RecordUid.Parse("D1", "x0000000100020e82"));
                var x3Uid = update.Crm.Contracts.RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());
                var x3Service = services.GetInfoAreaService(options.X3Link.InfoAreaId);
                var x3Command = x3Service.CreateCommand<update.Crm.Contracts.InfoAreaServices.IReadCommand>();
                x3Command.RecordId = options.X3Link.RecordId;
                // Reads 22 fields, and each one written below must appear in this list; field 64
                // is not read, so this form prints no end date.
                x3Command.OutputFields.Add(7092, 7045, 7040, 7039, 7038, 7037, 7036, 7035, 7021, 7020, 76, 75, 74, 65, 49, 48, 47, 23, 22, 21, 20, 5);
                var x3Record = x3Command.Execute();
                var companies = services.FromInfoArea("FI").Select(2, 3, 7, 8, 10).LinkedTo(LinkTools.CreateLink(x3Uid)).LimitTo(1).Execute();
                var company = companies.FirstBusinessObjectOrDefault();
                Stream templateStream = new MemoryStream();
                var documentsService = services.Get<update.Crm.Contracts.Services.IDocumentsService>();
                documentsService.LoadDocument(templateUid, templateStream);
                using (MemoryStream outputVorlageMemoryStreamA = new MemoryStream())
                {
                    templateStream.Position = 0;
                    PdfReader reader = new PdfReader(templateStream);
                    PdfStamper stamper = new PdfStamper(reader, outputVorlageMemoryStreamA);
                    // The company fields come from the FI query, while the rest of the form comes
                    // from X3 fields.
                    AcroFields fields = stamper.AcroFields;
                    fields.SetField("Firma", company.Get(2).ToString());
                    fields.SetField("Straße", company.Get(10).ToString());
                    fields.SetField("HDLNummer", company.Get(3).ToString());
                    fields.SetField("PLZ_Ort", company.Get(7).ToString() + " " + company.Get(8).ToString());
                    fields.SetField("FM_Ort_Datum", x3Record.Get(7045).ToString());
                    // The HF_Stufe fields take 7035 to 7040: 7040 fills HF_Stufe3_200, and the
                    // numbers fall as the level and amount fall, down to 7035 for HF_Stufe1_100.
                    fields.SetField("HF_Stufe3_200", x3Record.Get(7040).ToString());
                    fields.SetField("HF_Stufe2_200", x3Record.Get(7039).ToString());
                    fields.SetField("HF_Stufe1_200", x3Record.Get(7038).ToString());
                    fields.SetField("HF_Stufe3_100", x3Record.Get(7037).ToString());
                    fields.SetField("HF_Stufe2_100", x3Record.Get(7036).ToString());
                    fields.SetField("HF_Stufe1_100", x3Record.Get(7035).ToString());
                    // Fields 7021, 7020, 22, 21 and 20 go through GetCatalogText rather than Get;
                    // a null result would make ToString throw and end in the error key.
                    fields.SetField("TST_pb", x3Record.GetCatalogText(7021).ToString());
                    fields.SetField("TST_gb", x3Record.GetCatalogText(7020).ToString());
                    fields.SetField("gültigab", x3Record.Get(65).ToString());
                    // stufeproz1 to stufeproz3 come from 74 to 76, and stufeteur1 to stufeteur3
                    // from 47 to 49, both ascending with the level number.
                    fields.SetField("stufeproz3", x3Record.Get(76).ToString());
                    fields.SetField("stufeproz2", x3Record.Get(75).ToString());
                    fields.SetField("stufeproz1", x3Record.Get(74).ToString());
                    fields.SetField("stufeteur3", x3Record.Get(49).ToString());
                    fields.SetField("stufeteur2", x3Record.Get(48).ToString());
                    fields.SetField("stufeteur1", x3Record.Get(47).ToString());
                    fields.SetField("TST_vp", x3Record.Get(23).ToString());
                    fields.SetField("TST_zahlung", x3Record.GetCatalogText(22).ToString());
                    fields.SetField("TST_bvart", x3Record.GetCatalogText(21).ToString());
                    fields.SetField("TST_herkunft", x3Record.GetCatalogText(20).ToString());
                    fields.SetField("TST_laufnr", x3Record.Get(5).ToString());
                    // Each SetField targets a different form field, so their order does not change
                    // the result.
                    fields.SetField("Bonusumsatz", x3Record.Get(7092).ToString());
                    stamper.FormFlattening = true;
                    stamper.Close();
                    MemoryStream outputVorlageMemoryStream = new MemoryStream(outputVorlageMemoryStreamA.ToArray());
                    outputVorlageMemoryStream.Position = 0;
                    Regex rgx = new Regex("[^a-zA-Z0-9 -_äöüÄÖÜ]");
                    var command = services.GetInfoAreaService("D1").CreateCommand<update.Crm.Contracts.InfoAreaServices.INewCommand>();
                    // Infix "_Anlage_Loyalitätsbonus_" keeps its ä, since the regex cleans only
                    // the company part.
                    var newDocument = command.BusinessObject = new update.Crm.BusinessObjects.Documents(services)
                    {
                        Name = "Bonus" + string.Format("{0:yyyy}", x3Record.GetDate(65)) + "_Anlage_Loyalitätsbonus_" + rgx.Replace(company.Get(2).ToString(), " ") + ".pdf"
                    };
                    command.Execute();
                    documentsService.SaveDocument(command.BusinessObject.Uid, outputVorlageMemoryStream);
                    var documentLink = DocumentsTools.CreateLink(services, x3Uid, newDocument.Uid);
                    var documentService = services.Get<update.Crm.Contracts.Services.IDocumentsService>();
                    // On success the new key is returned from inside the using block, which
                    // disposes outputVorlageMemoryStreamA on the way out.
                    return documentService.ToDocumentKey(newDocument.Uid);
                }
            }
            catch (Exception)
            {
                // Every failure inside the try yields this same key, built from D1 record "0".
                var errorRecordUid = update.Crm.Contracts.RecordUid.Parse("D1", "0");
                var documentService = services.Get<update.Crm.Contracts.Services.IDocumentsService>();
                return documentService.ToDocumentKey(errorRecordUid);
            }
        }
    }
}
