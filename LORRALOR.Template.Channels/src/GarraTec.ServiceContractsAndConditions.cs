/*
 * Fills PDF form templates stored as documents with values from CRM records and sends each filled
 * PDF to the caller as a download. Every public method takes the same path. It checks a link in
 * the options, reads the linked record and the first FI record linked to it, and loads a fixed
 * template into memory. It then sets AcroForm fields through iTextSharp's PdfStamper and copies
 * the finished bytes to the IOutput along with content type and headers. The four
 * CHNeuwagenkonfigurator methods differ only in template record id and download file name, while
 * CHKonditionsblatt uses C015Link, its own template and many contract fields. Success returns
 * "OK"; any exception inside the try returns a document key built by the documents service
 * instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using iTextSharp.text.pdf;
using update.Crm.Contracts;
using update.Crm.Contracts.Extensions;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Crm.Links;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Xml;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Channels;

namespace LORRALOR.Template.Channels
{
    internal partial class GarraTec : Channel
    {


        /// <summary>
        /// Builds the first of the four numbered contract PDFs from the record named by
        /// options.C012Link. A null options throws ArgumentNullException to the caller. Every later
        /// failure, an invalid link included, ends in the catch block and yields a document key
        /// instead of "OK".
        /// </summary>
        public string CHNeuwagenkonfigurator(IOutput output, AppointmentRecordOptions options)
        {
            // This check sits outside the try, so it is the one argument error that reaches the
            // caller as an exception.
            if (options == null)
                throw new ArgumentNullException(nameof(options));
            // Services is read once and reused both inside the try and in the catch, which needs
            // the documents service again.
            var serviceLocator = Services;
            try
            {
                // Both null and IsValid are tested before InfoAreaId or RecordId is touched. The
                // exception thrown here is caught below, so callers see the fallback key and never
                // this message.
                if (options.C012Link == null || !options.C012Link.IsValid)
                {
                    throw new InvalidOperationException("C012Link is required!");
                }

                // Fixed D1 record that holds this variant's PDF template; the other three variants
                // run the same code with their own ids.
                RecordUid recordUid = RecordUid.Parse("D1", "x000000030002decc");
                // The link becomes a RecordUid so that LinkTools.CreateLink can build the filter
                // tying the FI query to this same record.
                var selectRecordUid = RecordUid.Parse(options.C012Link.InfoAreaId, options.C012Link.RecordId.ToString());

                // Reads the linked record directly by id from its own info area; field 7016 of the
                // result later fills the Rechnungsnummer form field.
                var selectInfoArea = serviceLocator.GetInfoAreaService(options.C012Link.InfoAreaId);
                var readDeliveryNote = selectInfoArea.CreateCommand<IReadCommand>();
                readDeliveryNote.RecordId = options.C012Link.RecordId;
                readDeliveryNote.OutputFields.Add(new[] { 7009, 7016, 7017, 7018, 7019 });
                var recDeliveryNote = readDeliveryNote.Execute();

                // Asks for at most one FI record linked to the C012 record, with fields 2, 3, 7,
                // 8, 10 and 132. If several are linked, the query decides which one comes back.
                var selectDealer = serviceLocator.FromInfoArea("FI")
                            .Select(new[] { 2, 3, 7, 8, 10, 132 })
                            .LinkedTo(LinkTools.CreateLink(selectRecordUid))
                            .LimitTo(1).Execute();
                // Every dealer value written into the form below is read from this single record.
                var recordDealer = selectDealer.FirstBusinessObjectOrDefault();


                // The template is held in memory, so no temporary file is involved and PdfReader
                // can read it straight back.
                Stream pdfStream = new MemoryStream();
                var documentService = serviceLocator.Get<update.Crm.Contracts.Services.IDocumentsService>();
                // LoadDocument writes the stored template bytes for recordUid into pdfStream.
                documentService.LoadDocument(recordUid, pdfStream);



                // memstr collects the stamped PDF; its bytes are copied out with ToArray before
                // the block ends and disposes it.
                using (MemoryStream memstr = new MemoryStream())
                {
                    // Writing into a MemoryStream leaves its position after the data. Rewinding
                    // makes PdfReader start at the first byte of the template.
                    pdfStream.Position = 0;
                    PdfReader pdfReader = new PdfReader(pdfStream);

                    // The stamper copies the template from pdfReader into memstr and applies field
                    // changes on the way. The output is complete only after Close.
                    PdfStamper pdfStamper = new PdfStamper(pdfReader, memstr);
                    AcroFields pdfFormFields = pdfStamper.AcroFields;

                    // The template repeats some values in several fields, so each is written once
                    // per copy: field 2 into Firma to Firma3, field 10 into Straße to Straße2,
                    // field 3 into HDLNummer. SetField returns false and writes nothing when the
                    // template lacks a name, so a renamed form field just stays empty.
                    pdfFormFields.SetField("Firma", recordDealer.Get(2).ToString());
                    pdfFormFields.SetField("Firma1", recordDealer.Get(2).ToString());
                    pdfFormFields.SetField("Firma2", recordDealer.Get(2).ToString());
                    pdfFormFields.SetField("Firma3", recordDealer.Get(2).ToString());
                    // Joins dealer fields 7 and 8 with one space, so "12345" and "Sample Town"
                    // give "12345 Sample Town". Ort and Ort1 below take field 8 alone.
                    pdfFormFields.SetField("PLZ_Ort", recordDealer.Get(7).ToString() + " " + recordDealer.Get(8).ToString());
                    pdfFormFields.SetField("PLZ_Ort1", recordDealer.Get(7).ToString() + " " + recordDealer.Get(8).ToString());
                    pdfFormFields.SetField("PLZ_Ort2", recordDealer.Get(7).ToString() + " " + recordDealer.Get(8).ToString());
                    pdfFormFields.SetField("Ort", recordDealer.Get(8).ToString());
                    pdfFormFields.SetField("Ort1", recordDealer.Get(8).ToString());
                    pdfFormFields.SetField("Straße", recordDealer.Get(10).ToString());
                    pdfFormFields.SetField("Straße1", recordDealer.Get(10).ToString());
                    pdfFormFields.SetField("Straße2", recordDealer.Get(10).ToString());
                    pdfFormFields.SetField("HDLNummer", recordDealer.Get(3).ToString());

                    // Each Datum field gets the current local date as two-digit day, two-digit
                    // month and four-digit year, joined by dots. DateTime.Now is read anew for
                    // every field.
                    pdfFormFields.SetField("Datum", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum1", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum2", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum4", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum5", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    // This value comes from the C012 record read first, not from the dealer
                    // record.
                    pdfFormFields.SetField("Rechnungsnummer", recDeliveryNote.Get(7016).ToString());
                    // With flattening off, the filled values stay editable form fields in the
                    // downloaded PDF.
                    pdfStamper.FormFlattening = false;
                    // Close writes the complete stamped document into memstr, so ToArray must come
                    // after it or the bytes are incomplete. ToArray on a MemoryStream still
                    // returns its buffer after the stream has been closed.
                    pdfStamper.Close();

                    // set output:
                    var fileStream = new MemoryStream(memstr.ToArray());

                    // Content-Length comes from the copied buffer, so it equals the number of
                    // bytes CopyTo sends next.
                    output.ContentType = "application/pdf";
                    // The attachment disposition makes browsers save the file rather than show it
                    // inline; this variant's file name ends in Staffel_1.
                    output.Headers.Add("Content-Disposition", "attachment; filename=" + "SOLSARIO-Service-Vertrag-Staffel_1.pdf");
                    output.Headers.Add("Content-Length", fileStream.Length.ToString());
                    // A MemoryStream built from an array starts at position 0, so CopyTo sends the
                    // whole PDF without a rewind.
                    fileStream.CopyTo(output.GetOutputStream());

                    // Callers tell success from failure by comparing the result with "OK", since
                    // the catch returns a document key instead.
                    return "OK";
                }


            }
            catch (Exception ex)
            {
                var documentService = serviceLocator.Get<update.Crm.Contracts.Services.IDocumentsService>();
                return documentService.ToDocumentKey(RecordUid.Parse("D1", "0"));
            }

        }


        /// <summary>
        /// Same steps as CHNeuwagenkonfigurator, with the second template and a Staffel_2 file
        /// name. A change to the field mapping must be repeated in all four variants for their PDFs
        /// to stay alike.
        /// </summary>
        public string CHNeuwagenkonfigurator2(IOutput output, AppointmentRecordOptions options)
        {
            if (options == null)
                throw new ArgumentNullException(nameof(options));
            var serviceLocator = Services;
            try
            {
                // Failing this check jumps to the catch, so the caller gets the fallback key, not
                // the exception.
                if (options.C012Link == null || !options.C012Link.IsValid)
                {
                    throw new InvalidOperationException("C012Link is required!");
                }

                // Template id for this variant; it is the only input value that sets this method
                // apart from the other three.
                RecordUid recordUid = RecordUid.Parse("D1", "x000000030002e034");
                var selectRecordUid = RecordUid.Parse(options.C012Link.InfoAreaId, options.C012Link.RecordId.ToString());


                // Reads the C012 record by id, requesting the same five fields as the first
                // variant.
                var selectInfoArea = serviceLocator.GetInfoAreaService(options.C012Link.InfoAreaId);
                var readDeliveryNote = selectInfoArea.CreateCommand<IReadCommand>();
                readDeliveryNote.RecordId = options.C012Link.RecordId;
                readDeliveryNote.OutputFields.Add(new[] { 7009, 7016, 7017, 7018, 7019 });
                var recDeliveryNote = readDeliveryNote.Execute();


                // Dealer lookup limited to one FI record linked to the C012 record.
                var selectDealer = serviceLocator.FromInfoArea("FI")
                            .Select(new[] { 2, 3, 7, 8, 10, 132 })
                            .LinkedTo(LinkTools.CreateLink(selectRecordUid))
                            .LimitTo(1).Execute();
                var recordDealer = selectDealer.FirstBusinessObjectOrDefault();


                Stream pdfStream = new MemoryStream();
                var documentService = serviceLocator.Get<update.Crm.Contracts.Services.IDocumentsService>();
                // Fills pdfStream with the template bytes that PdfReader parses below.
                documentService.LoadDocument(recordUid, pdfStream);



                using (MemoryStream memstr = new MemoryStream())
                {
                    // Rewind needed because loading left the stream position at its end.
                    pdfStream.Position = 0;
                    PdfReader pdfReader = new PdfReader(pdfStream);

                    PdfStamper pdfStamper = new PdfStamper(pdfReader, memstr);
                    AcroFields pdfFormFields = pdfStamper.AcroFields;


                    // Same dealer-to-field mapping as the first variant: field 2 to Firma copies,
                    // 7 and 8 joined to PLZ_Ort copies, 8 to Ort copies, 10 to Straße copies, 3 to
                    // HDLNummer.
                    pdfFormFields.SetField("Firma", recordDealer.Get(2).ToString());
                    pdfFormFields.SetField("Firma1", recordDealer.Get(2).ToString());
                    pdfFormFields.SetField("Firma2", recordDealer.Get(2).ToString());
                    pdfFormFields.SetField("Firma3", recordDealer.Get(2).ToString());
                    pdfFormFields.SetField("PLZ_Ort", recordDealer.Get(7).ToString() + " " + recordDealer.Get(8).ToString());
                    pdfFormFields.SetField("PLZ_Ort1", recordDealer.Get(7).ToString() + " " + recordDealer.Get(8).ToString());
                    pdfFormFields.SetField("PLZ_Ort2", recordDealer.Get(7).ToString() + " " + recordDealer.Get(8).ToString());
                    pdfFormFields.SetField("Ort", recordDealer.Get(8).ToString());
                    pdfFormFields.SetField("Ort1", recordDealer.Get(8).ToString());
                    pdfFormFields.SetField("Straße", recordDealer.Get(10).ToString());
                    pdfFormFields.SetField("Straße1", recordDealer.Get(10).ToString());
                    pdfFormFields.SetField("Straße2", recordDealer.Get(10).ToString());
                    pdfFormFields.SetField("HDLNummer", recordDealer.Get(3).ToString());

                    // The date text uses the dd.MM.yyyy pattern, where the dots are literal
                    // separators.
                    pdfFormFields.SetField("Datum", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum1", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum2", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum4", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum5", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    // Rechnungsnummer again takes field 7016 from the C012 record.
                    pdfFormFields.SetField("Rechnungsnummer", recDeliveryNote.Get(7016).ToString());

                    // Fields stay editable, as in the first variant.
                    pdfStamper.FormFlattening = false;
                    // After Close, memstr holds the finished PDF bytes.
                    pdfStamper.Close();

                    // set output:
                    var fileStream = new MemoryStream(memstr.ToArray());

                    output.ContentType = "application/pdf";
                    // Download name ends in Staffel_2; the rest of the headers match the other
                    // variants.
                    output.Headers.Add("Content-Disposition", "attachment; filename=" + "SOLSARIO-Service-Vertrag-Staffel_2.pdf");
                    output.Headers.Add("Content-Length", fileStream.Length.ToString());
                    fileStream.CopyTo(output.GetOutputStream());

                    // Success value, matched by callers against the fallback key.
                    return "OK";
                }


            }
            catch (Exception ex)
            {
                // Fallback path: builds the same fixed D1 key as every other method in this class.
                var documentService = serviceLocator.Get<update.Crm.Contracts.Services.IDocumentsService>();
                return documentService.ToDocumentKey(RecordUid.Parse("D1", "0"));
            }
        }


        /// <summary>
        /// Third numbered variant: the same read, fill and stream steps with its own template id
        /// and a Staffel_3 file name.
        /// </summary>
        public string CHNeuwagenkonfigurator3(IOutput output, AppointmentRecordOptions options)
        {
            if (options == null)
                throw new ArgumentNullException(nameof(options));
            var serviceLocator = Services;
            try
            {
                // Fails into the catch when the link is missing or not valid.
                if (options.C012Link == null || !options.C012Link.IsValid)
                {
                    throw new InvalidOperationException("C012Link is required!");
                }

                // Only the template id and the file name distinguish this variant.
                RecordUid recordUid = RecordUid.Parse("D1", "x000000030002e035");
                var selectRecordUid = RecordUid.Parse(options.C012Link.InfoAreaId, options.C012Link.RecordId.ToString());

                // The read targets the C012 record's own info area, and its field 7016 later fills
                // Rechnungsnummer.
                var selectInfoArea = serviceLocator.GetInfoAreaService(options.C012Link.InfoAreaId);
                var readDeliveryNote = selectInfoArea.CreateCommand<IReadCommand>();
                readDeliveryNote.RecordId = options.C012Link.RecordId;
                readDeliveryNote.OutputFields.Add(new[] { 7009, 7016, 7017, 7018, 7019 });
                var recDeliveryNote = readDeliveryNote.Execute();


                // At most one FI record linked to the C012 record supplies the dealer values.
                var selectDealer = serviceLocator.FromInfoArea("FI")
                            .Select(new[] { 2, 3, 7, 8, 10, 132 })
                            .LinkedTo(LinkTools.CreateLink(selectRecordUid))
                            .LimitTo(1).Execute();
                var recordDealer = selectDealer.FirstBusinessObjectOrDefault();


                Stream pdfStream = new MemoryStream();
                var documentService = serviceLocator.Get<update.Crm.Contracts.Services.IDocumentsService>();
                // Template bytes land in pdfStream for PdfReader.
                documentService.LoadDocument(recordUid, pdfStream);



                using (MemoryStream memstr = new MemoryStream())
                {
                    // Rewound so parsing starts at the first byte.
                    pdfStream.Position = 0;
                    PdfReader pdfReader = new PdfReader(pdfStream);

                    PdfStamper pdfStamper = new PdfStamper(pdfReader, memstr);
                    AcroFields pdfFormFields = pdfStamper.AcroFields;


                    // Dealer fields 2, 7, 8, 10 and 3 fill the same form names as in the other
                    // variants.
                    pdfFormFields.SetField("Firma", recordDealer.Get(2).ToString());
                    pdfFormFields.SetField("Firma1", recordDealer.Get(2).ToString());
                    pdfFormFields.SetField("Firma2", recordDealer.Get(2).ToString());
                    pdfFormFields.SetField("Firma3", recordDealer.Get(2).ToString());
                    pdfFormFields.SetField("PLZ_Ort", recordDealer.Get(7).ToString() + " " + recordDealer.Get(8).ToString());
                    pdfFormFields.SetField("PLZ_Ort1", recordDealer.Get(7).ToString() + " " + recordDealer.Get(8).ToString());
                    pdfFormFields.SetField("PLZ_Ort2", recordDealer.Get(7).ToString() + " " + recordDealer.Get(8).ToString());
                    pdfFormFields.SetField("Ort", recordDealer.Get(8).ToString());
                    pdfFormFields.SetField("Ort1", recordDealer.Get(8).ToString());
                    pdfFormFields.SetField("Straße", recordDealer.Get(10).ToString());
                    pdfFormFields.SetField("Straße1", recordDealer.Get(10).ToString());
                    pdfFormFields.SetField("Straße2", recordDealer.Get(10).ToString());
                    pdfFormFields.SetField("HDLNummer", recordDealer.Get(3).ToString());

                    // Current date written in the dd.MM.yyyy pattern to each Datum field.
                    pdfFormFields.SetField("Datum", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum1", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum2", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum4", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum5", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Rechnungsnummer", recDeliveryNote.Get(7016).ToString());

                    // Fields stay editable in the output.
                    pdfStamper.FormFlattening = false;
                    // Must precede ToArray below; until Close, memstr lacks the end of the
                    // document.
                    pdfStamper.Close();

                    // set output:
                    var fileStream = new MemoryStream(memstr.ToArray());

                    output.ContentType = "application/pdf";
                    // Download name for this variant ends in Staffel_3.
                    output.Headers.Add("Content-Disposition", "attachment; filename=" + "SOLSARIO-Service-Vertrag-Staffel_3.pdf");
                    output.Headers.Add("Content-Length", fileStream.Length.ToString());
                    fileStream.CopyTo(output.GetOutputStream());

                    // "OK" signals success.
                    return "OK";
                }


            }
            catch (Exception ex)
            {
                // Any failure returns the fixed D1 document key instead of the PDF.
                var documentService = serviceLocator.Get<update.Crm.Contracts.Services.IDocumentsService>();
                return documentService.ToDocumentKey(RecordUid.Parse("D1", "0"));
            }
        }


        /// <summary>
        /// Fourth numbered variant: same flow, its own template id and a Staffel_4 file name.
        /// </summary>
        public string CHNeuwagenkonfigurator4(IOutput output, AppointmentRecordOptions options)
        {
            if (options == null)
                throw new ArgumentNullException(nameof(options));
            var serviceLocator = Services;
            try
            {
                // Missing or invalid link sends control to the catch.
                if (options.C012Link == null || !options.C012Link.IsValid)
                {
                    throw new InvalidOperationException("C012Link is required!");
                }

                // Template id that sets this variant apart.
                RecordUid recordUid = RecordUid.Parse("D1", "x000000030002e036");
                var selectRecordUid = RecordUid.Parse(options.C012Link.InfoAreaId, options.C012Link.RecordId.ToString());


                // Reads the C012 record; field 7016 fills Rechnungsnummer.
                var selectInfoArea = serviceLocator.GetInfoAreaService(options.C012Link.InfoAreaId);
                var readDeliveryNote = selectInfoArea.CreateCommand<IReadCommand>();
                readDeliveryNote.RecordId = options.C012Link.RecordId;
                readDeliveryNote.OutputFields.Add(new[] { 7009, 7016, 7017, 7018, 7019 });
                var recDeliveryNote = readDeliveryNote.Execute();


                // Fetches one FI record linked to the C012 record for the dealer fields.
                var selectDealer = serviceLocator.FromInfoArea("FI")
                            .Select(new[] { 2, 3, 7, 8, 10, 132 })
                            .LinkedTo(LinkTools.CreateLink(selectRecordUid))
                            .LimitTo(1).Execute();
                var recordDealer = selectDealer.FirstBusinessObjectOrDefault();


                Stream pdfStream = new MemoryStream();
                var documentService = serviceLocator.Get<update.Crm.Contracts.Services.IDocumentsService>();
                // Loads the template into memory.
                documentService.LoadDocument(recordUid, pdfStream);



                using (MemoryStream memstr = new MemoryStream())
                {
                    // Rewind before parsing, as in the other variants.
                    pdfStream.Position = 0;
                    PdfReader pdfReader = new PdfReader(pdfStream);

                    PdfStamper pdfStamper = new PdfStamper(pdfReader, memstr);
                    AcroFields pdfFormFields = pdfStamper.AcroFields;


                    // Dealer values fill the same repeated form names as in the other variants.
                    pdfFormFields.SetField("Firma", recordDealer.Get(2).ToString());
                    pdfFormFields.SetField("Firma1", recordDealer.Get(2).ToString());
                    pdfFormFields.SetField("Firma2", recordDealer.Get(2).ToString());
                    pdfFormFields.SetField("Firma3", recordDealer.Get(2).ToString());
                    pdfFormFields.SetField("PLZ_Ort", recordDealer.Get(7).ToString() + " " + recordDealer.Get(8).ToString());
                    pdfFormFields.SetField("PLZ_Ort1", recordDealer.Get(7).ToString() + " " + recordDealer.Get(8).ToString());
                    pdfFormFields.SetField("PLZ_Ort2", recordDealer.Get(7).ToString() + " " + recordDealer.Get(8).ToString());
                    pdfFormFields.SetField("Ort", recordDealer.Get(8).ToString());
                    pdfFormFields.SetField("Ort1", recordDealer.Get(8).ToString());
                    pdfFormFields.SetField("Straße", recordDealer.Get(10).ToString());
                    pdfFormFields.SetField("Straße1", recordDealer.Get(10).ToString());
                    pdfFormFields.SetField("Straße2", recordDealer.Get(10).ToString());
                    pdfFormFields.SetField("HDLNummer", recordDealer.Get(3).ToString());

                    // Date fields filled with today's date in dd.MM.yyyy form.
                    pdfFormFields.SetField("Datum", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum1", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum2", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum4", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum5", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Rechnungsnummer", recDeliveryNote.Get(7016).ToString());

                    // Leaves the fields editable.
                    pdfStamper.FormFlattening = false;
                    // Finishes the stamped PDF in memstr.
                    pdfStamper.Close();

                    // set output:
                    var fileStream = new MemoryStream(memstr.ToArray());

                    output.ContentType = "application/pdf";
                    // Download name ends in Staffel_4.
                    output.Headers.Add("Content-Disposition", "attachment; filename=" + "SOLSARIO-Service-Vertrag-Staffel_4.pdf");
                    output.Headers.Add("Content-Length", fileStream.Length.ToString());
                    // Sends the full buffer to the output.
                    fileStream.CopyTo(output.GetOutputStream());

                    return "OK";
                }


            }
            catch (Exception ex)
            {
                // Fallback key on any exception inside the try.
                var documentService = serviceLocator.Get<update.Crm.Contracts.Services.IDocumentsService>();
                return documentService.ToDocumentKey(RecordUid.Parse("D1", "0"));
            }
        }

        /// <summary>
        /// Among the methods here, only this one carries [ChannelMethod]. It reads the record named
        /// by options.C015Link and fills the e110 template with dealer and contract values. It then
        /// returns a flattened PDF under a fixed file name, or the fallback key on failure.
        /// </summary>
        [ChannelMethod]
        public string CHKonditionsblatt(IOutput output, AppointmentRecordOptions options)
        {
            if (options == null)
                throw new ArgumentNullException(nameof(options));
            var serviceLocator = Services;
            try
            {
                // This method needs C015Link, not C012Link; a missing or invalid link goes to the
                // catch and yields the fallback key.
                if (options.C015Link == null || !options.C015Link.IsValid)
                {
                    throw new InvalidOperationException("C015Link is required!");
                }

                // Template record for this PDF, distinct from the four numbered variants.
                RecordUid recordUid = RecordUid.Parse("D1", "x000000030002e110");
                var selectRecordUid = RecordUid.Parse(options.C015Link.InfoAreaId, options.C015Link.RecordId.ToString());

                // The contract record is read by id from the info area named in C015Link.
                var selectInfoArea = serviceLocator.GetInfoAreaService(options.C015Link.InfoAreaId);
                var readContarct = selectInfoArea.CreateCommand<IReadCommand>();
                readContarct.RecordId = options.C015Link.RecordId;


                // Every field number read below with Get or GetCatalogText appears in this list.
                readContarct.OutputFields.Add(new[] { 7037, 7013, 7076, 7050, 7025, 7026, 7004, 7051, 7027, 7028, 7005, 7048, 7052, 7053, 7054, 7089, 7090, 7006, 7049, 7007, 7059, 7061, 7062, 7063, 7029, 7067, 7068, 7069, 7030, 7070, 7071, 7072, 7008, 7060, 7064, 7065, 7066, 7031, 7073, 7074, 7075, 7032, 7033, 7034, 7035, 7009 });
                var recContract = readContarct.Execute();

                // The dealer query is linked to the C015 record this time, and only field 2 of its
                // result is written.
                var selectDealer = serviceLocator.FromInfoArea("FI")
                            .Select(new[] { 2, 3, 7, 8, 10, 132 })
                            .LinkedTo(LinkTools.CreateLink(selectRecordUid))
                            .LimitTo(1).Execute();
                // Supplies the Firma value below.
                var recordDealer = selectDealer.FirstBusinessObjectOrDefault();


                Stream pdfStream = new MemoryStream();
                var documentService = serviceLocator.Get<update.Crm.Contracts.Services.IDocumentsService>();
                documentService.LoadDocument(recordUid, pdfStream);



                using (MemoryStream memstr = new MemoryStream())
                {
                    // Rewind so PdfReader reads the loaded template from its start.
                    pdfStream.Position = 0;
                    PdfReader pdfReader = new PdfReader(pdfStream);

                    PdfStamper pdfStamper = new PdfStamper(pdfReader, memstr);
                    AcroFields pdfFormFields = pdfStamper.AcroFields;

                    // Unlike the numbered variants, the dealer name is written to Firma only once.
                    pdfFormFields.SetField("Firma", recordDealer.Get(2).ToString());


                    // Allgemein
                    pdfFormFields.SetField("HändlergruppenID", recContract.Get(7037).ToString());
                    // Plain field values from the contract record fill the two group fields.
                    pdfFormFields.SetField("HändlergruppenName", recContract.Get(7013).ToString());


                    //FIN
                    //Standardlaufzeit
                    pdfFormFields.SetField("FinStandard", recContract.GetCatalogText(7050).ToString());
                    // Catalog fields are written with GetCatalogText and plain fields with Get.
                    // The Gültigab and Gültigbis pairs take 7025 and 7026 here.
                    pdfFormFields.SetField("Fin_Gültigab", recContract.Get(7025).ToString());
                    pdfFormFields.SetField("Fin_Gültigbis", recContract.Get(7026).ToString());
                    pdfFormFields.SetField("Fin_Bemerkung", recContract.Get(7004).ToString());
                    //Verlängerung LEA - Händler ist bereit eine LEA mit N Monaten Verlegenrung anzubieten
                    pdfFormFields.SetField("LeaStandard", recContract.GetCatalogText(7051).ToString());
                    // The Lea pair takes fields 7027 and 7028, with 7005 as its remark.
                    pdfFormFields.SetField("Lea_Gültigab", recContract.Get(7027).ToString());
                    pdfFormFields.SetField("Lea_Gültigbis", recContract.Get(7028).ToString());
                    pdfFormFields.SetField("Lea_Bemerkung", recContract.Get(7005).ToString());
                    //Res.Wert an Finanzierung
                    pdfFormFields.SetField("Aktion1", recContract.GetCatalogText(7048).ToString());
                    //Handling-/Bearbeitungspauschale
                    pdfFormFields.SetField("Aktion2", recContract.GetCatalogText(7052).ToString());
                    // Hinweisheft geliefert an Hersteller
                    pdfFormFields.SetField("Aktion3", recContract.GetCatalogText(7053).ToString());
                    // Finanzierung über den Händler erwegen
                    pdfFormFields.SetField("Aktion4", recContract.GetCatalogText(7054).ToString());
                    // Wartungsvertrag KD
                    pdfFormFields.SetField("Aktion5", recContract.GetCatalogText(7089).ToString());
                    // Teilkasko
                    pdfFormFields.SetField("Aktion6", recContract.GetCatalogText(7090).ToString());
                    // Bemerkung Aktion
                    pdfFormFields.SetField("Akt_Bemerkung", recContract.Get(7006).ToString());


                    //FIN Plus DMA (nicht für Iveco Nutzfz.)
                    pdfFormFields.SetField("FinPlus", recContract.GetCatalogText(7049).ToString());
                    // FinPlus uses catalog field 7049 and plain remark field 7007.
                    pdfFormFields.SetField("FinPlus_Bemerkung", recContract.Get(7007).ToString());


                    //Soko Fin
                    pdfFormFields.SetField("SokoFin1", recContract.GetCatalogText(7059).ToString());
                    // The SokoFin date pairs are not consecutive numbers. Slot 1 uses 7029 and
                    // 7030, then slots 2 to 4 take their from-dates from 7067 to 7069 and their
                    // to-dates from 7070 to 7072, so read each pair from the code, not by pattern.
                    pdfFormFields.SetField("SokoFin1_Gültigab", recContract.Get(7029).ToString());
                    pdfFormFields.SetField("SokoFin1_Gültigbis", recContract.Get(7030).ToString());
                    pdfFormFields.SetField("SokoFin2", recContract.GetCatalogText(7061).ToString());
                    pdfFormFields.SetField("SokoFin2_Gültigab", recContract.Get(7067).ToString());
                    pdfFormFields.SetField("SokoFin2_Gültigbis", recContract.Get(7070).ToString());
                    pdfFormFields.SetField("SokoFin3", recContract.GetCatalogText(7062).ToString());
                    pdfFormFields.SetField("SokoFin3_Gültigab", recContract.Get(7068).ToString());
                    pdfFormFields.SetField("SokoFin3_Gültigbis", recContract.Get(7071).ToString());
                    pdfFormFields.SetField("SokoFin4", recContract.GetCatalogText(7063).ToString());
                    pdfFormFields.SetField("SokoFin4_Gültigab", recContract.Get(7069).ToString());
                    pdfFormFields.SetField("SokoFin4_Gültigbis", recContract.Get(7072).ToString());
                    pdfFormFields.SetField("SokoFin_Bemerkung1", recContract.Get(7008).ToString());


                    //Soko Lea
                    pdfFormFields.SetField("SokoLea1", recContract.GetCatalogText(7060).ToString());
                    // The SokoLea pairs are also irregular. Slot 1 uses 7031 and 7032, while slots
                    // 2 to 4 take from-dates 7073 to 7075 and to-dates 7033 to 7035.
                    pdfFormFields.SetField("SokoLea1_Gültigab", recContract.Get(7031).ToString());
                    pdfFormFields.SetField("SokoLea1_Gültigbis", recContract.Get(7032).ToString());
                    pdfFormFields.SetField("SokoLea2", recContract.GetCatalogText(7064).ToString());
                    pdfFormFields.SetField("SokoLea2_Gültigab", recContract.Get(7073).ToString());
                    pdfFormFields.SetField("SokoLea2_Gültigbis", recContract.Get(7033).ToString());
                    pdfFormFields.SetField("SokoLea3", recContract.GetCatalogText(7065).ToString());
                    pdfFormFields.SetField("SokoLea3_Gültigab", recContract.Get(7074).ToString());
                    pdfFormFields.SetField("SokoLea3_Gültigbis", recContract.Get(7034).ToString());
                    pdfFormFields.SetField("SokoLea4", recContract.GetCatalogText(7066).ToString());
                    pdfFormFields.SetField("SokoLea4_Gültigab", recContract.Get(7075).ToString());
                    pdfFormFields.SetField("SokoLea4_Gültigbis", recContract.Get(7035).ToString());
                    // Field 7009 of the contract record fills the last remark field.
                    pdfFormFields.SetField("SokoLea_Bemerkung1", recContract.Get(7009).ToString());


                    // A single date field here, in the same dd.MM.yyyy pattern as the other
                    // methods.
                    pdfFormFields.SetField("Datum", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    // Flattening turns the filled fields into fixed page content, so the
                    // downloaded sheet can no longer be edited as a form, unlike the numbered
                    // variants.
                    pdfStamper.FormFlattening = true;
                    // Completes the PDF in memstr before its bytes are copied.
                    pdfStamper.Close();

                    // set output:
                    var fileStream = new MemoryStream(memstr.ToArray());

                    output.ContentType = "application/pdf";
                    // Fixed download name for this PDF; headers are otherwise built as in the
                    // other methods.
                    output.Headers.Add("Content-Disposition", "attachment; filename=" + "Konditionsblatt.pdf");
                    output.Headers.Add("Content-Length", fileStream.Length.ToString());
                    fileStream.CopyTo(output.GetOutputStream());

                    // Success value; callers compare against it to tell success from the fallback
                    // key.
                    return "OK";


                }

            }
            catch (Exception ex)
            {
                // Any exception after the null check, such as the failed link check or a failed
                // read or fill, ends here and returns the fixed D1 document key.
                var documentService = serviceLocator.Get<update.Crm.Contracts.Services.IDocumentsService>();
                return documentService.ToDocumentKey(RecordUid.Parse("D1", "0"));
            }
        }
    }
}
