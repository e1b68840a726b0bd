/*
 * Builds filled PDF forms for CRM records and sends each one to the caller as a download. Each
 * channel method checks a link in options and reads fields of the linked record. The three methods
 * keyed by C012Link also look up one FI record linked to it. Each method then loads a PDF template
 * through IDocumentsService, sets its AcroForm fields with iTextSharp, and streams the result to
 * output. It returns "OK" when the PDF is sent, and a fallback document key when anything inside
 * its try block throws.
 */
using System;
using System.Collections.Generic;
using System.IO;

using update.Crm.Contracts;
using update.Crm.Contracts.Extensions;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Links;
using update.Lib;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Channels;
using iTextSharp.text.pdf;



namespace LORRALOR.Template.Channels
{
	internal partial class GarraTec : Channel
	{
		/// <summary>
		/// CHKoop200_2 starts from options.CompanyLink and reads nine fields of that record into
		/// one template. Success and failure both come back as a string, so the caller must tell
		/// "OK" from the fallback key by value.
		/// </summary>
		[ChannelMethod]
		public string CHKoop200_2(IOutput output, AppointmentRecordOptions options)
		{
			// This check sits before the try block, so a null options is the only failure that
			// reaches the caller as an exception.
			if (options == null) throw new ArgumentNullException("options");
			// Services is the channel's service locator; the fill path and the catch block both
			// resolve IDocumentsService through it.
			var serviceLocator = Services;

			try {
				// Both a null link and an invalid one are rejected, but the catch block below
				// swallows this exception, so the message never leaves the method and the caller
				// sees only the fallback key.
				if(options.CompanyLink == null || !options.CompanyLink.IsValid) {
					throw new InvalidOperationException("CompanyLink is required!");
				}

				// Record of the PDF template in info area D1; every field name passed to SetField
				// below has to exist in this template.
				var form = RecordUid.Parse("D1", "x0000000300020a4e");
				var record = RecordUid.Parse(options.CompanyLink.InfoAreaId, options.CompanyLink.RecordId.ToString());

				// The info area service comes from the link itself, and the read fetches only the
				// record with the link's record id.
				var service = serviceLocator.GetInfoAreaService(options.CompanyLink.InfoAreaId);
				var read = service.CreateCommand<IReadCommand>();
				read.RecordId = options.CompanyLink.RecordId;
				// Only these field numbers are fetched; each businessObject.Get below uses one of
				// them, and a form field that needs another number must have it added here first.
				read.OutputFields.Add(2, 7, 8, 10, 3, 1, 18, 15, 14);
				var businessObject = read.Execute();

				Stream s = new MemoryStream();
				var docService = serviceLocator.Get<IDocumentsService>();
				docService.LoadDocument(form, s);

				using(MemoryStream ms = new MemoryStream()) {
					// LoadDocument leaves s positioned after the bytes it wrote, and PdfReader
					// reads from the current position, so s is rewound to 0 first.
					s.Position = 0L;

					PdfReader reader = new PdfReader(s);
					// The stamper reads the template from reader and writes the filled copy into
					// ms; the finished PDF is only complete in ms once Close has run.
					PdfStamper stamper = new PdfStamper(reader, ms);
					AcroFields fields = stamper.AcroFields;

					// Each form field is addressed by its name in the template. Field 2 fills four
					// name fields, and field 10 fills two street fields.
					fields.SetField("Firma", businessObject.Get(2).ToString());
					fields.SetField("Firma1", businessObject.Get(2).ToString());
					fields.SetField("Firma2", businessObject.Get(2).ToString());
					fields.SetField("Firma3", businessObject.Get(2).ToString());
					fields.SetField("Straße", businessObject.Get(10).ToString());
					fields.SetField("Straße1", businessObject.Get(10).ToString());
					fields.SetField("EMail", businessObject.Get(18).ToString());
					// Joins fields 14 and 15 with " / "; with values X and Y the form shows "X /
					// Y".
					fields.SetField("Telefon", businessObject.Get(14).ToString() + " / " + businessObject.Get(15).ToString());
					fields.SetField("PLZ", businessObject.Get(7).ToString());
					fields.SetField("PLZ1", businessObject.Get(7).ToString());
					// Field 7, a space, then field 8. Ort1 gets field 8 with a trailing comma and
					// Ort2 gets it without.
					fields.SetField("PLZ_Ort", businessObject.Get(7).ToString() + " " + businessObject.Get(8).ToString());
					fields.SetField("Ort1", businessObject.Get(8).ToString() + ",");
					fields.SetField("Ort2", businessObject.Get(8).ToString());
					fields.SetField("AISNR", businessObject.Get(1).ToString());
					// DateTime.Now is the server's local time, written as two-digit day, two-digit
					// month and four-digit year separated by dots; both date fields get the same
					// text.
					fields.SetField("Datum1", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
					fields.SetField("Datum2", String.Format("{0:dd.MM.yyyy}", DateTime.Now));

					// With flattening off, the filled fields stay editable in the downloaded PDF.
					stamper.FormFlattening = false;

					// close the pdf
					stamper.Close();

					// write ouput
					MemoryStream msOut = new MemoryStream(ms.ToArray());
					// By here stamper.Close has finished the PDF in ms, and ToArray, which also
					// works on a closed MemoryStream, copied its bytes into msOut at position 0.
					// Headers are set before any body bytes are copied, and Content-Length is the
					// exact byte count of the PDF.
					output.ContentType = "application/pdf";
					output.Headers.Add("Content-Disposition", "attachment; filename=200_2_Kooperationsvereinbarung_Neukunden_ZVH.pdf");
					output.Headers.Add("Content-Length", msOut.Length.ToString());
					msOut.CopyTo(output.GetOutputStream());

					// "OK" only signals success; the PDF itself reaches the caller through output.
					return "OK";
				}		
			}
			catch(Exception) {
				// Fallback for any exception in the try block: a D1 RecordUid with id "0", turned
				// into a document key string and returned in place of "OK".
				RecordUid rUid = RecordUid.Parse("D1", "0");
				var docService = serviceLocator.Get<IDocumentsService>();
				return docService.ToDocumentKey(rUid);
			}

		}

		/// <summary>
		/// CHKoop200_7 follows CHKoop200_2 step for step with another template and download name.
		/// It also sets the extra field Ort3.
		/// </summary>
		[ChannelMethod]
		public string CHKoop200_7(IOutput output, AppointmentRecordOptions options)
		{
			if (options == null) throw new ArgumentNullException("options");
			var serviceLocator = Services;

			try {
				if(options.CompanyLink == null || !options.CompanyLink.IsValid) {
					throw new InvalidOperationException("CompanyLink is required!");
				}

				// This template differs from CHKoop200_2's, so its field names, including Ort3,
				// must match this template.
				var form = RecordUid.Parse("D1", "x0000000300020a4f");
				var record = RecordUid.Parse(options.CompanyLink.InfoAreaId, options.CompanyLink.RecordId.ToString());

				var service = serviceLocator.GetInfoAreaService(options.CompanyLink.InfoAreaId);
				var read = service.CreateCommand<IReadCommand>();
				read.RecordId = options.CompanyLink.RecordId;
				// Same nine fields as CHKoop200_2, since both forms are filled from one company
				// record.
				read.OutputFields.Add(2, 7, 8, 10, 3, 1, 18, 15, 14);
				var businessObject = read.Execute();

				Stream s = new MemoryStream();
				var docService = serviceLocator.Get<IDocumentsService>();
				docService.LoadDocument(form, s);

				using(MemoryStream ms = new MemoryStream()) {
					s.Position = 0L;

					PdfReader reader = new PdfReader(s);
					PdfStamper stamper = new PdfStamper(reader, ms);
					AcroFields fields = stamper.AcroFields;

					fields.SetField("Firma", businessObject.Get(2).ToString());
					fields.SetField("Firma1", businessObject.Get(2).ToString());
					fields.SetField("Firma2", businessObject.Get(2).ToString());
					fields.SetField("Firma3", businessObject.Get(2).ToString());
					fields.SetField("Straße", businessObject.Get(10).ToString());
					fields.SetField("Straße1", businessObject.Get(10).ToString());
					fields.SetField("EMail", businessObject.Get(18).ToString());
					fields.SetField("Telefon", businessObject.Get(14).ToString() + " / " + businessObject.Get(15).ToString());
					fields.SetField("PLZ", businessObject.Get(7).ToString());
					fields.SetField("PLZ1", businessObject.Get(7).ToString());
					fields.SetField("PLZ_Ort", businessObject.Get(7).ToString() + " " + businessObject.Get(8).ToString());
					fields.SetField("Ort1", businessObject.Get(8).ToString() + ",");
					fields.SetField("Ort2", businessObject.Get(8).ToString());
					// Ort3 is the only field beyond CHKoop200_2's set; like Ort1 it gets field 8
					// followed by a comma.
					fields.SetField("Ort3", businessObject.Get(8).ToString() + ",");
					fields.SetField("AISNR", businessObject.Get(1).ToString());
					fields.SetField("Datum1", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
					fields.SetField("Datum2", String.Format("{0:dd.MM.yyyy}", DateTime.Now));

					stamper.FormFlattening = false;

					// close the pdf
					stamper.Close();

					// write ouput
					MemoryStream msOut = new MemoryStream(ms.ToArray());
					output.ContentType = "application/pdf";
					// Apart from the bytes, the download name is the only header that differs from
					// CHKoop200_2.
					output.Headers.Add("Content-Disposition", "attachment; filename=200_7_FFS_Kooperationsvereinbarung_Händler.pdf");
					output.Headers.Add("Content-Length", msOut.Length.ToString());
					msOut.CopyTo(output.GetOutputStream());

					return "OK";
				}		
			}
			catch(Exception) {
				// Same fallback key as in the other methods of this class.
				RecordUid rUid = RecordUid.Parse("D1", "0");
				var docService = serviceLocator.Get<IDocumentsService>();
				return docService.ToDocumentKey(rUid);
			}

		}

		/// <summary>
		/// CHAnkaufversprechen starts from options.C012Link and reads 31 fields of that record:
		/// 7009 and 7016 to 7019, the 25 fields 7030 to 7054, and 4010. Company data comes from an
		/// FI record linked to it, and up to five branch groups come from the C012 record.
		/// </summary>
		[ChannelMethod]
		public string CHAnkaufversprechen(IOutput output, AppointmentRecordOptions options)
		{
			if (options == null) throw new ArgumentNullException("options");
			var serviceLocator = Services;

			try {
				// This method needs C012Link rather than CompanyLink; a missing or invalid link
				// ends in the fallback key.
				if(options.C012Link == null || !options.C012Link.IsValid) {
					throw new InvalidOperationException("C012Link is required!");
				}

				var form = RecordUid.Parse("D1", "x000000030002decd");
				// record is needed here because the FI query below links against it.
				var record = RecordUid.Parse(options.C012Link.InfoAreaId, options.C012Link.RecordId.ToString());

				var service = serviceLocator.GetInfoAreaService(options.C012Link.InfoAreaId);
				var read = service.CreateCommand<IReadCommand>();
				read.RecordId = options.C012Link.RecordId;
                // Fields 7030 to 7054 form five groups of five consecutive numbers, and the fill
                // code reads each group by offset.
                read.OutputFields.Add(7009, 7016, 7017, 7018, 7019, 7030, 7031, 7032, 7033, 7034, 7035, 7036, 7037, 7038, 7039, 7040, 7041, 7042, 7043, 7044, 7045, 7046, 7047, 7048, 7049, 7050, 7051, 7052, 7053, 7054, 4010);
				var businessObject = read.Execute();

				// Searches info area FI for records linked to the C012 record and fetches fields
				// 2, 3, 7, 8, 10 and 132. LimitTo(1) caps the result at one record, so a single FI
				// record feeds the form.
				var findfi = serviceLocator.FromInfoArea("FI")
				                         .Select(2, 3, 7, 8, 10, 132)
				                         .LinkedTo(LinkTools.CreateLink(record))
				                         .LimitTo(1)
				                         .Execute();

				// Any exception raised while reading fi or its fields lands in the catch block and
				// yields the fallback key.
				var fi = findfi.FirstBusinessObjectOrDefault();

				Stream s = new MemoryStream();
				var docService = serviceLocator.Get<IDocumentsService>();
				docService.LoadDocument(form, s);

				using(MemoryStream ms = new MemoryStream()) {
					s.Position = 0L;

					PdfReader reader = new PdfReader(s);
					PdfStamper stamper = new PdfStamper(reader, ms);
					AcroFields fields = stamper.AcroFields;

					// Company name, street, postcode and town, and field 3 for HDLNummer come from
					// the FI record, not from the C012 record. The template repeats them across
					// several numbered fields.
					fields.SetField("Firma", fi.Get(2).ToString());
					fields.SetField("Firma1", fi.Get(2).ToString());
					fields.SetField("Firma2", fi.Get(2).ToString());
					fields.SetField("PLZ_Ort", fi.Get(7).ToString() + " " + fi.Get(8).ToString());
					fields.SetField("PLZ_Ort1", fi.Get(7).ToString() + " " + fi.Get(8).ToString());
					fields.SetField("PLZ_Ort2", fi.Get(7).ToString() + " " + fi.Get(8).ToString());
					fields.SetField("Ort", fi.Get(8).ToString());
					fields.SetField("Ort1", fi.Get(8).ToString());
					fields.SetField("Straße", fi.Get(10).ToString());
					fields.SetField("Straße1", fi.Get(10).ToString());
					fields.SetField("Straße2", fi.Get(10).ToString());
					fields.SetField("HDLNummer", fi.Get(3).ToString());
					// All five of these date fields get the same current-date text.
					fields.SetField("Datum", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
					fields.SetField("Datum1", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
					fields.SetField("Datum2", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
					fields.SetField("Datum4", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
					fields.SetField("Datum5", String.Format("{0:dd.MM.yyyy}", DateTime.Now));

                    // Group k (1 to 5) starts at field 7030 + 5·(k−1). Offset 0 goes to AV_Filiale
                    // k, offset 1 to AV_Straße k, offsets 2 and 3 to a postcode-town line, and
                    // offset 4 to AV_PartnerNr k. For k = 3 that is 7040, 7041, 7042 with 7043,
                    // and 7044.
                    fields.SetField("AV_Filiale1", businessObject.Get(7030).ToString());
                    fields.SetField("AV_Filiale2", businessObject.Get(7035).ToString());
                    fields.SetField("AV_Filiale3", businessObject.Get(7040).ToString());
                    fields.SetField("AV_Filiale4", businessObject.Get(7045).ToString());
                    fields.SetField("AV_Filiale5", businessObject.Get(7050).ToString());

                    fields.SetField("AV_Straße1", businessObject.Get(7031).ToString());
                    fields.SetField("AV_Straße2", businessObject.Get(7036).ToString());
                    fields.SetField("AV_Straße3", businessObject.Get(7041).ToString());
                    fields.SetField("AV_Straße4", businessObject.Get(7046).ToString());
                    fields.SetField("AV_Straße5", businessObject.Get(7051).ToString());

                    // The lines are numbered PLZ_Ort3 to PLZ_Ort7 because PLZ_Ort to PLZ_Ort2
                    // already carry the FI address. So group 1 (7032 and 7033) lands in PLZ_Ort3,
                    // and group 5 (7052 and 7053) in PLZ_Ort7.
                    fields.SetField("PLZ_Ort3", businessObject.Get(7032).ToString() + " " + businessObject.Get(7033).ToString());
                    fields.SetField("PLZ_Ort4", businessObject.Get(7037).ToString() + " " + businessObject.Get(7038).ToString());
                    fields.SetField("PLZ_Ort5", businessObject.Get(7042).ToString() + " " + businessObject.Get(7043).ToString());
                    fields.SetField("PLZ_Ort6", businessObject.Get(7047).ToString() + " " + businessObject.Get(7048).ToString());
                    fields.SetField("PLZ_Ort7", businessObject.Get(7052).ToString() + " " + businessObject.Get(7053).ToString());

                    fields.SetField("AV_PartnerNr1", businessObject.Get(7034).ToString());
                    fields.SetField("AV_PartnerNr2", businessObject.Get(7039).ToString());
                    fields.SetField("AV_PartnerNr3", businessObject.Get(7044).ToString());
                    fields.SetField("AV_PartnerNr4", businessObject.Get(7049).ToString());
                    fields.SetField("AV_PartnerNr5", businessObject.Get(7054).ToString());

                    // Field 4010 is written with plain ToString, not the dd.MM.yyyy format of the
                    // current-date fields, so its text follows the field value's own ToString.
                    fields.SetField("Datum6", businessObject.Get(4010).ToString());

					stamper.FormFlattening = false;

					// close the pdf
					stamper.Close();

					// write ouput
					MemoryStream msOut = new MemoryStream(ms.ToArray());
					output.ContentType = "application/pdf";
					// The download name marks which template was filled; the response bytes come
					// only from msOut.
					output.Headers.Add("Content-Disposition", "attachment; filename=DIGEO-Ankaufversprechen.pdf");
					output.Headers.Add("Content-Length", msOut.Length.ToString());
					msOut.CopyTo(output.GetOutputStream());

					return "OK";
				}		
			}
			catch(Exception) {
				// Fallback key as above; it also covers a failed FI lookup.
				RecordUid rUid = RecordUid.Parse("D1", "0");
				var docService = serviceLocator.Get<IDocumentsService>();
				return docService.ToDocumentKey(rUid);
			}

		}

		/// <summary>
		/// CHCarsharing fills exactly the same fields from the same two records as
		/// CHAnkaufversprechen. Only the template record and the download name differ.
		/// </summary>
		public string CHCarsharing(IOutput output, AppointmentRecordOptions options)
		{
			if (options == null) throw new ArgumentNullException("options");
			var serviceLocator = Services;

			try {
				if(options.C012Link == null || !options.C012Link.IsValid) {
					throw new InvalidOperationException("C012Link is required!");
				}

				// Template for this form; it must carry the same field names that
				// CHAnkaufversprechen sets.
				var form = RecordUid.Parse("D1", "x000000030002e19c");
				var record = RecordUid.Parse(options.C012Link.InfoAreaId, options.C012Link.RecordId.ToString());

				var service = serviceLocator.GetInfoAreaService(options.C012Link.InfoAreaId);
				var read = service.CreateCommand<IReadCommand>();
				read.RecordId = options.C012Link.RecordId;
				// Same 31 fields as CHAnkaufversprechen, read from the C012 record.
				read.OutputFields.Add(7009, 7016, 7017, 7018, 7019, 7030, 7031, 7032, 7033, 7034, 7035, 7036, 7037, 7038, 7039, 7040, 7041, 7042, 7043, 7044, 7045, 7046, 7047, 7048, 7049, 7050, 7051, 7052, 7053, 7054, 4010);
				var businessObject = read.Execute();

				var findfi = serviceLocator.FromInfoArea("FI")
				                         .Select(2, 3, 7, 8, 10, 132)
				                         .LinkedTo(LinkTools.CreateLink(record))
				                         .LimitTo(1)
				                         .Execute();

				// The single linked FI record supplies the company address block below.
				var fi = findfi.FirstBusinessObjectOrDefault();

				Stream s = new MemoryStream();
				var docService = serviceLocator.Get<IDocumentsService>();
				docService.LoadDocument(form, s);

				using(MemoryStream ms = new MemoryStream()) {
					s.Position = 0L;

					PdfReader reader = new PdfReader(s);
					PdfStamper stamper = new PdfStamper(reader, ms);
					AcroFields fields = stamper.AcroFields;

					fields.SetField("Firma", fi.Get(2).ToString());
					fields.SetField("Firma1", fi.Get(2).ToString());
					fields.SetField("Firma2", fi.Get(2).ToString());
					fields.SetField("PLZ_Ort", fi.Get(7).ToString() + " " + fi.Get(8).ToString());
					fields.SetField("PLZ_Ort1", fi.Get(7).ToString() + " " + fi.Get(8).ToString());
					fields.SetField("PLZ_Ort2", fi.Get(7).ToString() + " " + fi.Get(8).ToString());
					fields.SetField("Ort", fi.Get(8).ToString());
					fields.SetField("Ort1", fi.Get(8).ToString());
					fields.SetField("Straße", fi.Get(10).ToString());
					fields.SetField("Straße1", fi.Get(10).ToString());
					fields.SetField("Straße2", fi.Get(10).ToString());
					fields.SetField("HDLNummer", fi.Get(3).ToString());
					fields.SetField("Datum", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
					fields.SetField("Datum1", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
					fields.SetField("Datum2", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
					fields.SetField("Datum4", String.Format("{0:dd.MM.yyyy}", DateTime.Now));
					fields.SetField("Datum5", String.Format("{0:dd.MM.yyyy}", DateTime.Now));

                    fields.SetField("AV_Filiale1", businessObject.Get(7030).ToString());
                    fields.SetField("AV_Filiale2", businessObject.Get(7035).ToString());
                    fields.SetField("AV_Filiale3", businessObject.Get(7040).ToString());
                    fields.SetField("AV_Filiale4", businessObject.Get(7045).ToString());
                    fields.SetField("AV_Filiale5", businessObject.Get(7050).ToString());

                    fields.SetField("AV_Straße1", businessObject.Get(7031).ToString());
                    fields.SetField("AV_Straße2", businessObject.Get(7036).ToString());
                    fields.SetField("AV_Straße3", businessObject.Get(7041).ToString());
                    fields.SetField("AV_Straße4", businessObject.Get(7046).ToString());
                    fields.SetField("AV_Straße5", businessObject.Get(7051).ToString());

                    // As in CHAnkaufversprechen, the branch lines start at PLZ_Ort3, since PLZ_Ort
                    // to PLZ_Ort2 hold the FI address.
                    fields.SetField("PLZ_Ort3", businessObject.Get(7032).ToString() + " " + businessObject.Get(7033).ToString());
                    fields.SetField("PLZ_Ort4", businessObject.Get(7037).ToString() + " " + businessObject.Get(7038).ToString());
                    fields.SetField("PLZ_Ort5", businessObject.Get(7042).ToString() + " " + businessObject.Get(7043).ToString());
                    fields.SetField("PLZ_Ort6", businessObject.Get(7047).ToString() + " " + businessObject.Get(7048).ToString());
                    fields.SetField("PLZ_Ort7", businessObject.Get(7052).ToString() + " " + businessObject.Get(7053).ToString());

                    fields.SetField("AV_PartnerNr1", businessObject.Get(7034).ToString());
                    fields.SetField("AV_PartnerNr2", businessObject.Get(7039).ToString());
                    fields.SetField("AV_PartnerNr3", businessObject.Get(7044).ToString());
                    fields.SetField("AV_PartnerNr4", businessObject.Get(7049).ToString());
                    fields.SetField("AV_PartnerNr5", businessObject.Get(7054).ToString());

                    fields.SetField("Datum6", businessObject.Get(4010).ToString());

					stamper.FormFlattening = false;

					// close the pdf
					stamper.Close();

					// write ouput
					MemoryStream msOut = new MemoryStream(ms.ToArray());
					output.ContentType = "application/pdf";
					// Only the download name and the template record set this output apart from
					// CHAnkaufversprechen.
					output.Headers.Add("Content-Disposition", "attachment; filename=DIGEO-Carsharing.pdf");
					output.Headers.Add("Content-Length", msOut.Length.ToString());
					msOut.CopyTo(output.GetOutputStream());

					return "OK";
				}		
			}
			catch(Exception) {
				// Fallback key for any exception inside the try block.
				RecordUid rUid = RecordUid.Parse("D1", "0");
				var docService = serviceLocator.Get<IDocumentsService>();
				return docService.ToDocumentKey(rUid);
			}

		}

		/// <summary>
		/// CHEinbeziehungsvereinbarung uses the same C012 read and FI lookup but fills a smaller
		/// form. It sets one FI address block, the five branch groups, two dates and a town.
		/// </summary>
		public string CHEinbeziehungsvereinbarung(IOutput output, AppointmentRecordOptions options)
		{
			if (options == null) throw new ArgumentNullException("options");
			var serviceLocator = Services;

			try {
				if (options.C012Link == null || !options.C012Link.IsValid) {
					throw new InvalidOperationException("C012Link is required!");
				}

				// Template for this form; its field numbering differs from the other two C012
				// forms.
				var form = RecordUid.Parse("D1", "x000000030002e05c");
				var record = RecordUid.Parse(options.C012Link.InfoAreaId, options.C012Link.RecordId.ToString());

				var service = serviceLocator.GetInfoAreaService(options.C012Link.InfoAreaId);
				var read = service.CreateCommand<IReadCommand>();
				read.RecordId = options.C012Link.RecordId;
				read.OutputFields.Add(7009, 7016, 7017, 7018, 7019, 7030, 7031, 7032, 7033, 7034, 7035, 7036, 7037, 7038, 7039, 7040, 7041, 7042, 7043, 7044, 7045, 7046, 7047, 7048, 7049, 7050, 7051, 7052, 7053, 7054, 4010);
				var businessObject = read.Execute();

				var findfi = serviceLocator.FromInfoArea("FI")
				                         .Select(2, 3, 7, 8, 10, 132)
				                         .LinkedTo(LinkTools.CreateLink(record))
				                         .LimitTo(1)
				                         .Execute();

				var fi = findfi.FirstBusinessObjectOrDefault();

				Stream s = new MemoryStream();
				var docService = serviceLocator.Get<IDocumentsService>();
				docService.LoadDocument(form, s);

				using(MemoryStream ms = new MemoryStream()) {
					s.Position = 0L;

					PdfReader reader = new PdfReader(s);
					PdfStamper stamper = new PdfStamper(reader, ms);
					AcroFields fields = stamper.AcroFields;

					fields.SetField("Firma", fi.Get(2).ToString());
					fields.SetField("Straße", fi.Get(10).ToString());
					// Only one FI address block here, so just PLZ_Ort is taken by the FI record.
					fields.SetField("PLZ_Ort", fi.Get(7).ToString() + " " + fi.Get(8).ToString());

                    fields.SetField("AV_Filiale1", businessObject.Get(7030).ToString());
                    fields.SetField("AV_Filiale2", businessObject.Get(7035).ToString());
                    fields.SetField("AV_Filiale3", businessObject.Get(7040).ToString());
                    fields.SetField("AV_Filiale4", businessObject.Get(7045).ToString());
                    fields.SetField("AV_Filiale5", businessObject.Get(7050).ToString());

                    fields.SetField("AV_Straße1", businessObject.Get(7031).ToString());
                    fields.SetField("AV_Straße2", businessObject.Get(7036).ToString());
                    fields.SetField("AV_Straße3", businessObject.Get(7041).ToString());
                    fields.SetField("AV_Straße4", businessObject.Get(7046).ToString());
                    fields.SetField("AV_Straße5", businessObject.Get(7051).ToString());

                    // Branch lines start at PLZ_Ort1 because only PLZ_Ort is taken. Group 1 (7032
                    // and 7033) lands in PLZ_Ort1, and group 5 (7052 and 7053) in PLZ_Ort5.
                    fields.SetField("PLZ_Ort1", businessObject.Get(7032).ToString() + " " + businessObject.Get(7033).ToString());
                    fields.SetField("PLZ_Ort2", businessObject.Get(7037).ToString() + " " + businessObject.Get(7038).ToString());
                    fields.SetField("PLZ_Ort3", businessObject.Get(7042).ToString() + " " + businessObject.Get(7043).ToString());
                    fields.SetField("PLZ_Ort4", businessObject.Get(7047).ToString() + " " + businessObject.Get(7048).ToString());
                    fields.SetField("PLZ_Ort5", businessObject.Get(7052).ToString() + " " + businessObject.Get(7053).ToString());

                    fields.SetField("AV_PartnerNr1", businessObject.Get(7034).ToString());
                    fields.SetField("AV_PartnerNr2", businessObject.Get(7039).ToString());
                    fields.SetField("AV_PartnerNr3", businessObject.Get(7044).ToString());
                    fields.SetField("AV_PartnerNr4", businessObject.Get(7049).ToString());
                    fields.SetField("AV_PartnerNr5", businessObject.Get(7054).ToString());


					// Datum gets field 4010 as plain text and Datum1 the current date. In the
					// other two C012 forms, field 4010 goes to Datum6 instead.
					fields.SetField("Datum", businessObject.Get(4010).ToString());
					fields.SetField("Datum1", String.Format("{0:dd.MM.yyyy}", DateTime.Now));

					// Ort comes from field 8 of the FI record, the same town that ends PLZ_Ort.
					fields.SetField("Ort", fi.Get(8).ToString());

					stamper.FormFlattening = false;

					// close the pdf
					stamper.Close();

					// write ouput
					MemoryStream msOut = new MemoryStream(ms.ToArray());
					output.ContentType = "application/pdf";
					// The download name identifies this form; the headers are sent before the
					// bytes are copied.
					output.Headers.Add("Content-Disposition", "attachment; filename=DIGEO-Einbeziehungsvereinbarung.pdf");
					output.Headers.Add("Content-Length", msOut.Length.ToString());
					msOut.CopyTo(output.GetOutputStream());

					return "OK";
				}		
			}
			catch(Exception) {
				RecordUid rUid = RecordUid.Parse("D1", "0");
				var docService = serviceLocator.Get<IDocumentsService>();
				// Same fallback document key as every other method here.
				return docService.ToDocumentKey(rUid);
			}

		}
	}
}
