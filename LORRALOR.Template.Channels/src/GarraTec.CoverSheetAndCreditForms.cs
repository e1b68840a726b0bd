/*
 * Fills PDF form templates held in the CRM document store with data from CRM records and sends
 * each filled form to the caller as a PDF download. The four channel methods share one path: check
 * the link passed in the options, read chosen fields of the linked record with a read command,
 * load a template whose uid is fixed in code, write values into its AcroForm fields through a
 * PdfStamper, flatten it, then set the content type, disposition and length headers and copy the
 * bytes to the output stream. The three methods that take a C005 link also search info area FI for
 * one record linked to the C005 record, to get the company and address fields. A run that succeeds
 * returns "OK". Any exception inside the try block is caught and replaced by a document key built
 * from info area D1 and record id "0".
 */
using System;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using update.Crm.Extensions;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Services;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Crm.Contracts.Extensions;
using update.Crm.Contracts;
using update.Crm.Links;
using update.Crm.Contracts.Links;

namespace LORRALOR.Template.Channels
{
    internal partial class GarraTec : update.Web.Channels.Channel
    {
        /// <summary>
        /// Builds the cover sheet from the company record named by options.CompanyLink, repeating
        /// each value across many numbered fields of one template. A null options object throws
        /// ArgumentNullException to the caller, because that check sits outside the try. A missing
        /// or invalid CompanyLink throws inside the try, so it ends in the fallback document key
        /// instead of "OK", as does any failure in reading, loading, filling or writing.
        /// </summary>
        [ChannelMethod]
        public string CHHDAkte(IOutput output, AppointmentRecordOptions options)
        {
            //---> Optionen holen
            if (options == null)
                throw new ArgumentNullException("options");

            // Taken before the try block so the catch handler can still reach the documents
            // service to build the fallback key.
            var serviceLocator = Services;

            try
            {
                // Invalid Verknüpfung
                if (options.CompanyLink == null || !options.CompanyLink.IsValid)
                    throw new InvalidOperationException("CompanyLink is required!");

                // Dokument hinter dem DMS-Button HDA
                var documentUid = RecordUid.Parse("D1", "x000000030002086c");

                // Anhang der über die Verknüpfung gefunden wird
                var companyInfoAreaId = RecordUid.Parse(options.CompanyLink.InfoAreaId, options.CompanyLink.RecordId.ToString());

                // hole den FI
                var fiInfoAreaService = serviceLocator.GetInfoAreaService(options.CompanyLink.InfoAreaId);
                // The read command targets the single record given by the link's info area and
                // record id; only the field numbers added to OutputFields below are fetched, so
                // any field later read with fiBo.Get must also be added there.
                var fiInfoAreaCommand = fiInfoAreaService.CreateCommand<IReadCommand>();
                fiInfoAreaCommand.RecordId = options.CompanyLink.RecordId;
                // Zu lesende Felder in den FI

                fiInfoAreaCommand.OutputFields.Add
                 (               
                    //Fima I
                    2,
                    //PLZ
                    7,
                    //Ort
                    8,
                    //Straße
                    10,
                    //HDLNummer
                    3
                );

                // fiBo holds the fetched values, read below by field number: 2, 7, 8 and 3.
                var fiBo = fiInfoAreaCommand.Execute();

                // LoadDocument writes the template bytes into this stream, so it must exist before
                // the call.
                var stream = new MemoryStream();
                // PDF Dokument aus der CRM Datenbank holen                
                var message = serviceLocator.Get<IDocumentsService>();
                // Loads the template with the fixed uid above; if the load fails, the exception
                // goes to the catch and the method returns the fallback key.
                message.LoadDocument(documentUid, stream);

                using (var streamOut = new MemoryStream())
                {
                    // LoadDocument leaves the position at the end of what it wrote; rewinding lets
                    // PdfReader read the template from its first byte.
                    stream.Position = 0;                                        
                    var reader = new PdfReader(stream);
                    // The stamper reads the template through reader and writes the changed PDF
                    // into streamOut, which holds nothing usable until Close below.
                    var stamper = new PdfStamper(reader, streamOut);

                    var pdfFormFields = stamper.AcroFields;
                    // Thirty numbered Firma fields all get the same field-2 value, so the name
                    // appears in every place the template has one; a field name the template lacks
                    // is not written to the form.
                    pdfFormFields.SetField("Firma1", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma2", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma3", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma4", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma5", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma6", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma7", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma8", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma9", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma10", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma11", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma12", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma13", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma14", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma15", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma16", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma17", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma18", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma19", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma20", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma21", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma22", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma23", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma24", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma25", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma26", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma27", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma28", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma29", fiBo.Get(2).ToString());
                    pdfFormFields.SetField("Firma30", fiBo.Get(2).ToString());
                    // Fifteen PLZ fields take field 7 of the record, each with the same value.
                    pdfFormFields.SetField("PLZ1", fiBo.Get(7).ToString());
                    pdfFormFields.SetField("PLZ2", fiBo.Get(7).ToString());
                    pdfFormFields.SetField("PLZ3", fiBo.Get(7).ToString());
                    pdfFormFields.SetField("PLZ4", fiBo.Get(7).ToString());
                    pdfFormFields.SetField("PLZ5", fiBo.Get(7).ToString());
                    pdfFormFields.SetField("PLZ6", fiBo.Get(7).ToString());
                    pdfFormFields.SetField("PLZ7", fiBo.Get(7).ToString());
                    pdfFormFields.SetField("PLZ8", fiBo.Get(7).ToString());
                    pdfFormFields.SetField("PLZ9", fiBo.Get(7).ToString());
                    pdfFormFields.SetField("PLZ10", fiBo.Get(7).ToString());
                    pdfFormFields.SetField("PLZ11", fiBo.Get(7).ToString());
                    pdfFormFields.SetField("PLZ12", fiBo.Get(7).ToString());
                    pdfFormFields.SetField("PLZ13", fiBo.Get(7).ToString());
                    pdfFormFields.SetField("PLZ14", fiBo.Get(7).ToString());
                    pdfFormFields.SetField("PLZ15", fiBo.Get(7).ToString());
                    // Fifteen Ort fields take field 8 of the record, each with the same value.
                    pdfFormFields.SetField("Ort1", fiBo.Get(8).ToString());
                    pdfFormFields.SetField("Ort2", fiBo.Get(8).ToString());
                    pdfFormFields.SetField("Ort3", fiBo.Get(8).ToString());
                    pdfFormFields.SetField("Ort4", fiBo.Get(8).ToString());
                    pdfFormFields.SetField("Ort5", fiBo.Get(8).ToString());
                    pdfFormFields.SetField("Ort6", fiBo.Get(8).ToString());
                    pdfFormFields.SetField("Ort7", fiBo.Get(8).ToString());
                    pdfFormFields.SetField("Ort8", fiBo.Get(8).ToString());
                    pdfFormFields.SetField("Ort9", fiBo.Get(8).ToString());
                    pdfFormFields.SetField("Ort10", fiBo.Get(8).ToString());
                    pdfFormFields.SetField("Ort11", fiBo.Get(8).ToString());
                    pdfFormFields.SetField("Ort12", fiBo.Get(8).ToString());
                    pdfFormFields.SetField("Ort13", fiBo.Get(8).ToString());
                    pdfFormFields.SetField("Ort14", fiBo.Get(8).ToString());
                    pdfFormFields.SetField("Ort15", fiBo.Get(8).ToString());
                    // The HDLNum fields take field 3 as it is, while the HDLNummer fields below
                    // wrap it with a suffix and a timestamp.
                    pdfFormFields.SetField("HDLNum1", fiBo.Get(3).ToString());
                    pdfFormFields.SetField("HDLNum2", fiBo.Get(3).ToString());
                    pdfFormFields.SetField("HDLNum3", fiBo.Get(3).ToString());
                    pdfFormFields.SetField("HDLNum4", fiBo.Get(3).ToString());
                    pdfFormFields.SetField("HDLNum5", fiBo.Get(3).ToString());
                    pdfFormFields.SetField("HDLNum6", fiBo.Get(3).ToString());
                    pdfFormFields.SetField("HDLNum7", fiBo.Get(3).ToString());
                    pdfFormFields.SetField("HDLNum8", fiBo.Get(3).ToString());
                    pdfFormFields.SetField("HDLNum9", fiBo.Get(3).ToString());
                    pdfFormFields.SetField("HDLNum10", fiBo.Get(3).ToString());
                    pdfFormFields.SetField("HDLNum11", fiBo.Get(3).ToString());
                    pdfFormFields.SetField("HDLNum12", fiBo.Get(3).ToString());
                    pdfFormFields.SetField("HDLNum13", fiBo.Get(3).ToString());
                    pdfFormFields.SetField("HDLNum14", fiBo.Get(3).ToString());
                    pdfFormFields.SetField("HDLNum15", fiBo.Get(3).ToString());
                    // Each value is an asterisk, field 3, a two-digit suffix, the current time as
                    // yyyyMMdd-HHmmss, and a closing asterisk. Fields 1 to 5 get suffixes 01 to 05
                    // and fields 6 to 15 get 09 to 18. For a field-3 value of 4711, field 6 reads
                    // *4711-09-, then eight date digits, a dash, six time digits, and a final
                    // asterisk.
                    pdfFormFields.SetField("HDLNummer1", "*" + fiBo.Get(3) + "-01-" + String.Format("{0:yyyyMMdd-HHmmss}", DateTime.Now) + "*");
                    pdfFormFields.SetField("HDLNummer2", "*" + fiBo.Get(3) + "-02-" + String.Format("{0:yyyyMMdd-HHmmss}", DateTime.Now) + "*");
                    pdfFormFields.SetField("HDLNummer3", "*" + fiBo.Get(3) + "-03-" + String.Format("{0:yyyyMMdd-HHmmss}", DateTime.Now) + "*");
                    pdfFormFields.SetField("HDLNummer4", "*" + fiBo.Get(3) + "-04-" + String.Format("{0:yyyyMMdd-HHmmss}", DateTime.Now) + "*");
                    pdfFormFields.SetField("HDLNummer5", "*" + fiBo.Get(3) + "-05-" + String.Format("{0:yyyyMMdd-HHmmss}", DateTime.Now) + "*");
                    pdfFormFields.SetField("HDLNummer6", "*" + fiBo.Get(3) + "-09-" + String.Format("{0:yyyyMMdd-HHmmss}", DateTime.Now) + "*");
                    pdfFormFields.SetField("HDLNummer7", "*" + fiBo.Get(3) + "-10-" + String.Format("{0:yyyyMMdd-HHmmss}", DateTime.Now) + "*");
                    pdfFormFields.SetField("HDLNummer8", "*" + fiBo.Get(3) + "-11-" + String.Format("{0:yyyyMMdd-HHmmss}", DateTime.Now) + "*");
                    pdfFormFields.SetField("HDLNummer9", "*" + fiBo.Get(3) + "-12-" + String.Format("{0:yyyyMMdd-HHmmss}", DateTime.Now) + "*");
                    pdfFormFields.SetField("HDLNummer10", "*" + fiBo.Get(3) + "-13-" + String.Format("{0:yyyyMMdd-HHmmss}", DateTime.Now) + "*");
                    pdfFormFields.SetField("HDLNummer11", "*" + fiBo.Get(3) + "-14-" + String.Format("{0:yyyyMMdd-HHmmss}", DateTime.Now) + "*");
                    pdfFormFields.SetField("HDLNummer12", "*" + fiBo.Get(3) + "-15-" + String.Format("{0:yyyyMMdd-HHmmss}", DateTime.Now) + "*");
                    pdfFormFields.SetField("HDLNummer13", "*" + fiBo.Get(3) + "-16-" + String.Format("{0:yyyyMMdd-HHmmss}", DateTime.Now) + "*");
                    pdfFormFields.SetField("HDLNummer14", "*" + fiBo.Get(3) + "-17-" + String.Format("{0:yyyyMMdd-HHmmss}", DateTime.Now) + "*");
                    pdfFormFields.SetField("HDLNummer15", "*" + fiBo.Get(3) + "-18-" + String.Format("{0:yyyyMMdd-HHmmss}", DateTime.Now) + "*");
                    // Each Datum field reads DateTime.Now on its own call and formats it as
                    // day.month.year with dots, two digits for day and month and four for the
                    // year.
                    pdfFormFields.SetField("Datum1", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum2", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum3", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum4", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum5", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum6", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum7", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum8", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum9", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum10", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum11", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum12", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum13", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum14", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    pdfFormFields.SetField("Datum15", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
                    // Uhrzeit fields use the 24-hour HH:mm:ss format from DateTime.Now, read once
                    // per field.
                    pdfFormFields.SetField("Uhrzeit1", String.Format("{0:HH:mm:ss}", DateTime.Now));
                    pdfFormFields.SetField("Uhrzeit2", String.Format("{0:HH:mm:ss}", DateTime.Now));
                    pdfFormFields.SetField("Uhrzeit3", String.Format("{0:HH:mm:ss}", DateTime.Now));
                    pdfFormFields.SetField("Uhrzeit4", String.Format("{0:HH:mm:ss}", DateTime.Now));
                    pdfFormFields.SetField("Uhrzeit5", String.Format("{0:HH:mm:ss}", DateTime.Now));
                    pdfFormFields.SetField("Uhrzeit6", String.Format("{0:HH:mm:ss}", DateTime.Now));
                    pdfFormFields.SetField("Uhrzeit7", String.Format("{0:HH:mm:ss}", DateTime.Now));
                    pdfFormFields.SetField("Uhrzeit8", String.Format("{0:HH:mm:ss}", DateTime.Now));
                    pdfFormFields.SetField("Uhrzeit9", String.Format("{0:HH:mm:ss}", DateTime.Now));
                    pdfFormFields.SetField("Uhrzeit10", String.Format("{0:HH:mm:ss}", DateTime.Now));
                    pdfFormFields.SetField("Uhrzeit11", String.Format("{0:HH:mm:ss}", DateTime.Now));
                    pdfFormFields.SetField("Uhrzeit12", String.Format("{0:HH:mm:ss}", DateTime.Now));
                    pdfFormFields.SetField("Uhrzeit13", String.Format("{0:HH:mm:ss}", DateTime.Now));
                    pdfFormFields.SetField("Uhrzeit14", String.Format("{0:HH:mm:ss}", DateTime.Now));
                    pdfFormFields.SetField("Uhrzeit15", String.Format("{0:HH:mm:ss}", DateTime.Now));

                    // Flattening turns the filled fields into fixed page content, so the download
                    // shows the values but no longer has editable form fields.
                    stamper.FormFlattening = true;
                    // Close writes the finished PDF into streamOut; reading streamOut before this
                    // call would give an incomplete document.
                    stamper.Close();

                    // ToArray copies the finished bytes out of streamOut, and the new stream
                    // starts at position 0 so CopyTo below sends the whole PDF. Its Length
                    // supplies the Content-Length header.
                    var document = new MemoryStream(streamOut.ToArray());


                    // The headers are set before any bytes are copied to the output stream, and
                    // the attachment disposition offers the PDF as a file named Deckblatt.pdf.
                    output.ContentType = "application/pdf";
                    output.Headers.Add("Content-Disposition", "attachment; filename=Deckblatt.pdf");
                    output.Headers.Add("Content-Length", document.Length.ToString());

                    // und anhängen
                    document.CopyTo(output.GetOutputStream());

                    // Returned only when every step above has finished; callers can tell success
                    // from the fallback key by this exact string.
                    return "OK";
                }
            }
            catch (Exception)
            {
                // bei Exception irgend was falsches hinter der DMS-Schaltfläche hinterlegt
                return serviceLocator.Get<IDocumentsService>().ToDocumentKey(RecordUid.Parse("D1", "0"));
            }
        }
        /// <summary>
        /// Builds the start form for the record named by options.C005Link, filling it with that
        /// record's own fields and with the company and address fields of the FI record linked to
        /// it. It runs the same steps, checks and fallback as CHHDAkte, but reads two records
        /// instead of one.
        /// </summary>
        [ChannelMethod]
        public string CHEKF(IOutput output, AppointmentRecordOptions options)
        {
            //---> Optionen holen
            if (options == null)
                throw new ArgumentNullException("options");

            // Captured outside the try so the catch handler can use it to build the fallback key.
            var serviceLocator = Services;

            // Any failure from here on, including a missing link, a failed read or search, or a
            // null search result, is caught and turned into the fallback document key.
            try
            {
                // Invalid Verknüpfung
                if (options.C005Link == null || !options.C005Link.IsValid)
                    throw new InvalidOperationException("C005Link is required!");

                // Dokument hinter dem DMS-Button HDA
                var documentUid = RecordUid.Parse("D1", "x0000000300020880");

                // Anhang der über die Verknüpfung gefunden wird
                var ekbInfoAreaId = RecordUid.Parse(options.C005Link.InfoAreaId, options.C005Link.RecordId.ToString());

                // hole den FI
                var fiInfoAreaService = serviceLocator.GetInfoAreaService(options.C005Link.InfoAreaId);
                // Reads the C005 record itself, fetching only the field numbers added below; fiBo
                // refers to that record, not to an FI record.
                var fiInfoAreaCommand = fiInfoAreaService.CreateCommand<IReadCommand>();
                fiInfoAreaCommand.RecordId = options.C005Link.RecordId;
                // Zu lesende Felder in den FI

                fiInfoAreaCommand.OutputFields.Add
                 (
                    //EKFZiel
                    7004,
                    //EKFart
                    7005,
                    //EKFVotum
                    7027,
                    //EKFerteilt
                    7023,
                    //EKFVL
                    7029,
                    //Crefo
                    7031
                );

                // fiBo supplies fields 7004, 7005, 7023, 7027, 7029 and 7031 to the form.
                var fiBo = fiInfoAreaCommand.Execute();

                // Searches info area FI for records linked to the C005 record, fetching fields 2,
                // 3, 7, 8, 10 and 132 and stopping after one match. ekbInfoAreaId was built from
                // the same link's info area and record id, so the search starts from the record
                // that fiBo came from.
                var findCommand = serviceLocator.FromInfoArea("FI")
                    .Select(2,3,7,8,10,132)
                    // Verknüpfung am FI
                    .LinkedTo(LinkTools.CreateLink(ekbInfoAreaId))
                    .LimitTo(1);
                // With LimitTo(1), at most one FI record comes back; when several are linked,
                // which one is returned depends on the search.
                var searchResult = findCommand.Execute();

                // diesen FI holen
                var fi = searchResult.FirstBusinessObjectOrDefault();

                var stream = new MemoryStream();
                // PDF Dokument aus der CRM Datenbank holen                
                var message = serviceLocator.Get<IDocumentsService>();
                // Loads the template uid set above into stream; a failed load ends in the fallback
                // key.
                message.LoadDocument(documentUid, stream);

                using (var streamOut = new MemoryStream())
                {
                    // Rewinds the stream that LoadDocument left at its end, so PdfReader starts at
                    // the first byte.
                    stream.Position = 0;
                    PdfReader reader = new PdfReader(stream);
                    PdfStamper stamper = new PdfStamper(reader, streamOut);

                    var pdfFormFields = stamper.AcroFields;
                    // Firma and Firma1 both take field 2 of the FI record; the other address
                    // fields come from fields 7, 8, 10, 3 and 132 of the same record.
                    pdfFormFields.SetField("Firma", fi.Get(2).ToString());
                    pdfFormFields.SetField("Firma1", fi.Get(2).ToString());
                    pdfFormFields.SetField("PLZ", fi.Get(7).ToString());
                    pdfFormFields.SetField("Ort", fi.Get(8).ToString());
                    pdfFormFields.SetField("Straße", fi.Get(10).ToString());
                    pdfFormFields.SetField("HDLNummer", fi.Get(3).ToString());
                    pdfFormFields.SetField("Betreuer", fi.Get(132).ToString());
                    // Fields 7005 and 7004 go through GetCatalogText, while the four after them
                    // use Get. A new field added to the form needs the same choice and must also
                    // be in the OutputFields list above.
                    pdfFormFields.SetField("EKFArt", fiBo.GetCatalogText(7005).ToString());
                    pdfFormFields.SetField("EKFZiel", fiBo.GetCatalogText(7004).ToString());
                    pdfFormFields.SetField("EKFerteilt", fiBo.Get(7023).ToString());
                    pdfFormFields.SetField("EKFVL", fiBo.Get(7029).ToString());
                    pdfFormFields.SetField("EKFVotum", fiBo.Get(7027).ToString());
                    pdfFormFields.SetField("Crefo", fiBo.Get(7031).ToString());
                    // The date comes from DateTime.Now at fill time, formatted as two-digit day
                    // and month and four-digit year with dots.
                    pdfFormFields.SetField("Datum", String.Format("{0:dd.MM.yyyy}", DateTime.Now));

                    // Flattening turns the fields into fixed page content, and Close must run
                    // before streamOut holds the full PDF that ToArray copies next.
                    stamper.FormFlattening = true;
                    stamper.Close();

                    // The copy starts at position 0 and its Length gives the Content-Length header
                    // below.
                    var document = new MemoryStream(streamOut.ToArray());


                    output.ContentType = "application/pdf";
                    // The download name is EKFStart.pdf, the same name CHEKF200 uses.
                    output.Headers.Add("Content-Disposition", "attachment; filename=EKFStart.pdf");
                    output.Headers.Add("Content-Length", document.Length.ToString());

                    // und anhängen
                    document.CopyTo(output.GetOutputStream());

                    // Returned only after the PDF has been copied to the output; every caught
                    // failure returns the fallback key instead.
                    return "OK";
                }
            }
            catch (Exception)
            {
                // bei Exception irgend was falsches hinter der DMS-Schaltfläche hinterlegt
                return serviceLocator.Get<IDocumentsService>().ToDocumentKey(RecordUid.Parse("D1", "0"));
            }
        }

        /// <summary>
        /// Runs the same code as CHEKF and fills the same fields from the same two records; the
        /// only difference is the template uid it loads. A change to the field mapping in one of
        /// the two has to be made in the other as well, or the two forms will differ.
        /// </summary>
        [ChannelMethod]
        public string CHEKF200(IOutput output, AppointmentRecordOptions options)
        {
            //---> Optionen holen
            if (options == null)
                throw new ArgumentNullException("options");

            // Captured before the try block so the catch handler can build the fallback key.
            var serviceLocator = Services;

            try
            {
                // Invalid Verknüpfung
                if (options.C005Link == null || !options.C005Link.IsValid)
                    throw new InvalidOperationException("C005Link is required!");

                // Dokument hinter dem DMS-Button HDA
                var documentUid = RecordUid.Parse("D1", "x0000000300020b14");

                // Anhang der über die Verknüpfung gefunden wird
                var ekbInfoAreaId = RecordUid.Parse(options.C005Link.InfoAreaId, options.C005Link.RecordId.ToString());

                // hole den FI
                var fiInfoAreaService = serviceLocator.GetInfoAreaService(options.C005Link.InfoAreaId);
                // Reads the C005 record named by the link, fetching only the field numbers listed
                // below.
                var fiInfoAreaCommand = fiInfoAreaService.CreateCommand<IReadCommand>();
                fiInfoAreaCommand.RecordId = options.C005Link.RecordId;
                // Zu lesende Felder in den FI

                fiInfoAreaCommand.OutputFields.Add
                 (
                    //EKFZiel
                    7004,
                    //EKFart
                    7005,
                    //EKFVotum
                    7027,
                    //EKFerteilt
                    7023,
                    //EKFVL
                    7029,
                    //Crefo
                    7031
                );

                // fiBo is the C005 record; the company and address data come from the FI search
                // that follows.
                var fiBo = fiInfoAreaCommand.Execute();

                // Finds at most one FI record linked to the C005 record, fetching fields 2, 3, 7,
                // 8, 10 and 132.
                var findCommand = serviceLocator.FromInfoArea("FI")
                    .Select(2, 3, 7, 8, 10, 132)
                    // Verknüpfung am FI
                    .LinkedTo(LinkTools.CreateLink(ekbInfoAreaId))
                    .LimitTo(1);
                var searchResult = findCommand.Execute();

                // diesen FI holen
                var fi = searchResult.FirstBusinessObjectOrDefault();

                var stream = new MemoryStream();
                // PDF Dokument aus der CRM Datenbank holen                
                var message = serviceLocator.Get<IDocumentsService>();
                // This template uid is the only thing that sets this form apart from CHEKF.
                message.LoadDocument(documentUid, stream);

                using (var streamOut = new MemoryStream())
                {
                    // Rewinds to the first byte, since LoadDocument leaves the position at the end
                    // of the data.
                    stream.Position = 0;
                    PdfReader reader = new PdfReader(stream);
                    PdfStamper stamper = new PdfStamper(reader, streamOut);

                    var pdfFormFields = stamper.AcroFields;
                    // A null fi, from a search with no match, makes this call throw, and the catch
                    // returns the fallback key.
                    pdfFormFields.SetField("Firma", fi.Get(2).ToString());
                    pdfFormFields.SetField("Firma1", fi.Get(2).ToString());
                    pdfFormFields.SetField("PLZ", fi.Get(7).ToString());
                    pdfFormFields.SetField("Ort", fi.Get(8).ToString());
                    pdfFormFields.SetField("Straße", fi.Get(10).ToString());
                    pdfFormFields.SetField("HDLNummer", fi.Get(3).ToString());
                    pdfFormFields.SetField("Betreuer", fi.Get(132).ToString());
                    // Catalog fields 7005 and 7004 are read with GetCatalogText, the remaining
                    // four with Get, in the same way as in CHEKF.
                    pdfFormFields.SetField("EKFArt", fiBo.GetCatalogText(7005).ToString());
                    pdfFormFields.SetField("EKFZiel", fiBo.GetCatalogText(7004).ToString());
                    pdfFormFields.SetField("EKFerteilt", fiBo.Get(7023).ToString());
                    pdfFormFields.SetField("EKFVL", fiBo.Get(7029).ToString());
                    pdfFormFields.SetField("EKFVotum", fiBo.Get(7027).ToString());
                    pdfFormFields.SetField("Crefo", fiBo.Get(7031).ToString());
                    pdfFormFields.SetField("Datum", String.Format("{0:dd.MM.yyyy}", DateTime.Now));

                    // Flattening followed by Close writes the finished, non-editable PDF into
                    // streamOut before its bytes are copied.
                    stamper.FormFlattening = true;
                    stamper.Close();

                    var document = new MemoryStream(streamOut.ToArray());


                    output.ContentType = "application/pdf";
                    // The download keeps the name EKFStart.pdf, so this form and CHEKF's arrive
                    // under the same file name.
                    output.Headers.Add("Content-Disposition", "attachment; filename=EKFStart.pdf");
                    output.Headers.Add("Content-Length", document.Length.ToString());

                    // und anhängen
                    document.CopyTo(output.GetOutputStream());

                    // Success string; the caught path returns a document key instead.
                    return "OK";
                }
            }
            catch (Exception)
            {
                // bei Exception irgend was falsches hinter der DMS-Schaltfläche hinterlegt
                return serviceLocator.Get<IDocumentsService>().ToDocumentKey(RecordUid.Parse("D1", "0"));
            }
        }
        /// <summary>
        /// Fills the information form named by the download header below. It follows the same steps
        /// as CHEKF: it requires a valid C005Link, reads the C005 record, finds one FI record
        /// linked to it, and fills the template, but it writes only the company name from field 2
        /// of the FI record.
        /// </summary>
        [ChannelMethod]
        public string CHAuskunft(IOutput output, AppointmentRecordOptions options)
        {
            //---> Optionen holen
            if (options == null)
                throw new ArgumentNullException("options");

            // Captured before the try block so the fallback key can be built in the catch.
            var serviceLocator = Services;

            try
            {
                // Invalid Verknüpfung
                if (options.C005Link == null || !options.C005Link.IsValid)
                    throw new InvalidOperationException("C005Link is required!");

                // Dokument hinter dem DMS-Button HDA
                var documentUid = RecordUid.Parse("D1", "x00000003000208d4");

                // Anhang der über die Verknüpfung gefunden wird
                var ekbInfoAreaId = RecordUid.Parse(options.C005Link.InfoAreaId, options.C005Link.RecordId.ToString());

                // hole den FI
                var fiInfoAreaService = serviceLocator.GetInfoAreaService(options.C005Link.InfoAreaId);
                // The read fetches the listed fields of the C005 record; a read that fails is
                // caught and ends in the fallback key.
                var fiInfoAreaCommand = fiInfoAreaService.CreateCommand<IReadCommand>();
                fiInfoAreaCommand.RecordId = options.C005Link.RecordId;
                // Zu lesende Felder in den FI

                fiInfoAreaCommand.OutputFields.Add
                 (
                    //EKFZiel
                    7004,
                    //EKFart
                    7005,
                    //EKFVotum
                    7027,
                    //EKFerteilt
                    7023,
                    //EKFVL
                    7029,
                    //Crefo
                    7031
                );

                // fiBo is not written to any field of this form; the filled value comes only from
                // the FI search.
                var fiBo = fiInfoAreaCommand.Execute();

                // Finds at most one FI record linked to the C005 record, fetching fields 2, 3, 7,
                // 8, 10 and 132.
                var findCommand = serviceLocator.FromInfoArea("FI")
                    .Select(2, 3, 7, 8, 10, 132)
                    // Verknüpfung am FI
                    .LinkedTo(LinkTools.CreateLink(ekbInfoAreaId))
                    .LimitTo(1);
                // An empty result leaves fi null, and the Get call on Firma below then throws into
                // the catch.
                var searchResult = findCommand.Execute();

                // diesen FI holen
                var fi = searchResult.FirstBusinessObjectOrDefault();

                var stream = new MemoryStream();
                // PDF Dokument aus der CRM Datenbank holen                
                var message = serviceLocator.Get<IDocumentsService>();
                // Loads this form's template by its fixed uid into stream.
                message.LoadDocument(documentUid, stream);

                using (var streamOut = new MemoryStream())
                {
                    // Rewinds to the start so PdfReader reads the whole template that LoadDocument
                    // wrote.
                    stream.Position = 0;
                    PdfReader reader = new PdfReader(stream);
                    PdfStamper stamper = new PdfStamper(reader, streamOut);

                    var pdfFormFields = stamper.AcroFields;
                    // Only the Firma field is set; any other field in the template stays as it is
                    // in the stored document and is flattened with it.
                    pdfFormFields.SetField("Firma", fi.Get(2).ToString());

                    // Flattening fixes the field contents on the page, and Close must come before
                    // the bytes are taken from streamOut.
                    stamper.FormFlattening = true;
                    stamper.Close();

                    // The copied bytes start at position 0; their Length becomes the
                    // Content-Length header.
                    var document = new MemoryStream(streamOut.ToArray());


                    output.ContentType = "application/pdf";
                    // The attachment disposition names the download SchufaAuskunft.pdf.
                    output.Headers.Add("Content-Disposition", "attachment; filename=SchufaAuskunft.pdf");
                    output.Headers.Add("Content-Length", document.Length.ToString());

                    // und anhängen
                    document.CopyTo(output.GetOutputStream());

                    // Returned after the PDF is sent; any caught exception returns the fallback
                    // document key instead.
                    return "OK";
                }
            }
            catch (Exception)
            {
                // bei Exception irgend was falsches hinter der DMS-Schaltfläche hinterlegt
                return serviceLocator.Get<IDocumentsService>().ToDocumentKey(RecordUid.Parse("D1", "0"));
            }
        }
    }
}
