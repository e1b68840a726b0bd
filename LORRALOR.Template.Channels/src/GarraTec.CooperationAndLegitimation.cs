/*
 * Fills PDF form templates with CRM record data and sends each result to the caller as a download.
 * The six channel methods share one flow: check options and the required link, read the linked
 * record's fields, load a template document with a fixed D1 record id into memory, set its
 * AcroFields through iTextSharp's PdfStamper, then write the stamped bytes to the output with
 * content-type and attachment headers. CHVDesk also gathers an FI record linked to its C001Link
 * record, one matching KP record and two PO year queries before filling. The other methods read
 * only the CompanyLink record. Failures inside the try come back as a returned string instead of
 * an exception: the exception message in CHVDesk, a document key in the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Extensions;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Links;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using iTextSharp;
using iTextSharp.text.pdf;




namespace LORRALOR.Template.Channels {
	partial class GarraTec : update.Web.Channels.Channel {

// KUNDE: CORE DESK
		[ChannelMethod]
		public string CHVDesk(IOutput output, AppointmentRecordOptions options) {
			
			// A null options object is rejected before the try, so this ArgumentNullException
			// reaches the caller instead of being turned into a returned string.
			if (options == null) throw new ArgumentNullException("options");
			
			var serviceLocator = this.Services;
			
			 // Everything from the link check onward runs inside this try, so CRM lookup, template
			 // loading and PDF errors end up in the catch below rather than propagating.
			 try
            {                

                    // C001Link is the starting record for every lookup here. An invalid link
                    // aborts with an exception whose message the catch returns.
                    if (options.C001Link == null || !options.C001Link.IsValid)
                    {
                        throw new InvalidOperationException("C001Link is required!");
                    }
                    // Fixed D1 record that holds the PDF template; it does not depend on options.
                    var dokArtUid = RecordUid.Parse("D1", "x0000000300020998");
                    // Uid of the C001Link record, used below to find the FI record linked to it.
                    var pdfOutputRecordUid = RecordUid.Parse(options.C001Link.InfoAreaId, options.C001Link.RecordId.ToString());
  

					// The read command is created for whatever info area C001Link points to, so
					// the field numbers requested below must exist in that area.
					var admOfAd = serviceLocator.GetInfoAreaService(options.C001Link.InfoAreaId).CreateCommand<IReadCommand>();
				
					admOfAd.RecordId = options.C001Link.RecordId;
					// Only these seven fields are requested, and they feed the second block of
					// form fields set further down.
					admOfAd.OutputFields.Add(7004,7005,7012,7010,7015,7024,7025);
					
					var aoidata = admOfAd.Execute(); 
					
					// Fetches at most one FI record linked to the C001Link record; its fields fill
					// the first block of form fields.
					var fill = serviceLocator.FromInfoArea("FI")
						.Select(2,3,7,8,10,132,65,38,95,148,89,7023)
						.LinkedTo(LinkTools.CreateLink(pdfOutputRecordUid))
					    .LimitTo(1).Execute();
						
					// Null when no FI record is linked. In that case finapoidata.Uid in the next
					// query throws, and the catch returns that exception's message.
					var finapoidata = fill.FirstBusinessObjectOrDefault();
						
					// Looks for one KP record under the FI record whose field 7002 equals either
					// of two catalog values; the | operator combines the two filters as an OR, and
					// LimitTo(1) keeps only the first match.
					var fillan = serviceLocator.FromInfoArea("KP")
						.Select(7001,7002,2,3)
						.LinkedTo(LinkTools.CreateLink(finapoidata.Uid))
						.Where(Filter.Equals(7002,"#2~#1")|Filter.Equals(7002,"#3~#1"))
					    .LimitTo(1).Execute();	

					// May be null when no KP record matches; the contact fields are then not set.
					var ansprpoidata = fillan.FirstBusinessObjectOrDefault();
				
					// One link list is shared by both PO queries, so each query only considers PO
					// records tied to the FI record.
					var begrans = new List<IBusinessObjectLink>
						{
							LinkTools.CreateLink(finapoidata.Uid),
						};
				
					
					// Current range: HFMonatJahr from $curfdYear up to but not including
					// $curfdYear+1y, restricted to ProdGrp 'pro Jahr'. Its first row fills the
					// form fields ending in A.
					IQueryCommand queryCommandmax = new QueryCommand("select (ProdGrp, FirstQtrProj, RevDevPrevYr, RevenuePlan) from (PO) where (ProdGrp='pro Jahr' AND HFMonatJahr>='$curfdYear' AND HFMonatJahr<'$curfdYear+1y')")
                   	{ MaxRows = 1, Links = begrans };
			
					var queryResult = queryCommandmax.Execute(serviceLocator);
					// TryGetFirstBusinessObject yields null when nothing matches; the fill step
					// checks both PO results for null before using them.
					var poqueryJmaxData = queryResult.TryGetFirstBusinessObject();
				
					// Previous range: $curfdYear-1y up to but not including $curfdYear. The two
					// ranges meet at $curfdYear without overlapping, so a PO record can match at
					// most one of them. This row fills the fields ending in V.
					IQueryCommand queryCommand = new QueryCommand("select (ProdGrp, FirstQtrProj, RevDevPrevYr, RevenuePlan) from (PO) where (ProdGrp='pro Jahr' AND HFMonatJahr>='$curfdYear-1y' AND HFMonatJahr<'$curfdYear')")
                    { MaxRows = 1, Links = begrans };
			
					var queryResulth = queryCommand.Execute(serviceLocator);
					var poqueryJData = queryResulth.TryGetFirstBusinessObject();
					           
					// In-memory buffer that LoadDocument writes the template into.
					Stream pdfOutput = new MemoryStream();
					var documents = serviceLocator.Get<IDocumentsService>();
					documents.LoadDocument(dokArtUid, pdfOutput);
					 
					// resultPdf collects the stamped PDF. It is disposed when the block ends,
					// after its bytes have already been copied out.
					using (var resultPdf = new MemoryStream())
					{
						
						// Rewinds the filled buffer so PdfReader reads the template from its first
						// byte instead of from where writing stopped.
						pdfOutput.Position = 0;
						var pdfReader = new PdfReader(pdfOutput);
						// PdfStamper writes the reader's document into resultPdf with the field
						// changes applied once it is closed.
						var pdfStamper = new PdfStamper(pdfReader, resultPdf);
						var pdfFields = pdfStamper.AcroFields;
						 
						 
						// Form fields are matched by name. SetField returns false without throwing
						// when a name is not in the template, so a renamed template field simply
						// stays blank.
						pdfFields.SetField("Firma", finapoidata.Get(2).ToString());
						pdfFields.SetField("PLZ", finapoidata.Get(7).ToString());
						pdfFields.SetField("Ort", finapoidata.Get(8).ToString());
						pdfFields.SetField("Straße", finapoidata.Get(10).ToString());
						pdfFields.SetField("HDLNummer", finapoidata.Get(3).ToString());
						pdfFields.SetField("Betreuer", finapoidata.Get(132).ToString());
						// Fields 38 and 95 go through GetCatalogText, so the form shows the
						// catalog's text instead of what Get returns.
						pdfFields.SetField("Status", finapoidata.GetCatalogText(38).ToString());
						pdfFields.SetField("Region", finapoidata.GetCatalogText(95).ToString());
						pdfFields.SetField("Phoenix_ID", finapoidata.Get(148).ToString());
						pdfFields.SetField("Konzern_Nr", finapoidata.Get(65).ToString());
						pdfFields.SetField("neueKoop", finapoidata.Get(89).ToString());
						pdfFields.SetField("Eingang", finapoidata.Get(7023).ToString());
						
						// The second block comes from the record read directly through C001Link,
						// using the seven fields requested above.
						pdfFields.SetField("Crefo_Nr", aoidata.Get(7004).ToString());
						pdfFields.SetField("Index", aoidata.Get(7005).ToString());
						pdfFields.SetField("Anlagedatum", aoidata.Get(7012).ToString());
						pdfFields.SetField("Nachmeldung", aoidata.Get(7010).ToString());
						pdfFields.SetField("Kommentar", aoidata.Get(7015).ToString());
						pdfFields.SetField("VotumVertrieb", aoidata.Get(7024).ToString());
						pdfFields.SetField("VotumZV", aoidata.Get(7025).ToString());
						
						// The KP block and both PO blocks are optional; a missing record leaves
						// its form fields as the template has them.
						if (ansprpoidata != null) {
							pdfFields.SetField("Funktion", ansprpoidata.GetCatalogText(7001).ToString());
							pdfFields.SetField("Abteilung", ansprpoidata.GetCatalogText(7002).ToString());
							pdfFields.SetField("Vorname", ansprpoidata.Get(3).ToString());
							pdfFields.SetField("Nachname", ansprpoidata.Get(2).ToString());
						}

						if (poqueryJData != null) {
							pdfFields.SetField("GesamtUmsatzV", poqueryJData.Get(39).ToString());
							pdfFields.SetField("LeasingUmsatzV", poqueryJData.Get(30).ToString());
							pdfFields.SetField("FinanzierungUmsatzV", poqueryJData.Get(28).ToString());
						}

						if (poqueryJmaxData != null) {
							pdfFields.SetField("GesamtUmsatzA", poqueryJmaxData.Get(39).ToString());
							pdfFields.SetField("LeasingUmsatzA", poqueryJmaxData.Get(30).ToString());
							pdfFields.SetField("FinanzierungUmsatzA", poqueryJmaxData.Get(28).ToString());
						}
				
							// Flattening turns the filled fields into plain page content, so this
							// download can no longer be edited. The other methods leave it false
							// and their forms stay fillable.
							pdfStamper.FormFlattening = true;
							// Close writes the finished PDF into resultPdf and must run before
							// ToArray, otherwise the copied bytes would be incomplete. PdfStamper
							// by default also closes resultPdf, which is why the bytes are taken
							// with ToArray, since that still works on a closed MemoryStream.
							pdfStamper.Close();
						
						
							// A new stream over the finished bytes starts at position zero for
							// CopyTo and supplies the Length used in the header.
							var downloadMemStream = new MemoryStream(resultPdf.ToArray());
							output.ContentType = "aplication/pdf";
			    			// The attachment disposition makes the client treat the response as a
			    			// file download under this name.
			    			output.Headers.Add("Content-Disposition", "attachment; filename=Crefo_an_VDesk.pdf");
		    				// Content-Length is the exact byte count of the stamped PDF.
		    				output.Headers.Add("Content-Length", downloadMemStream.Length.ToString());
	    					
				    		// The PDF travels through output; the string returned below only
				    		// reports status.
				    		downloadMemStream.CopyTo(output.GetOutputStream());  
   				  }
           
			} catch (Exception e)  
						{
							// Any failure inside the try, including a missing link or FI record,
							// comes back as the exception message instead of "OK".
							return (e.Message);
						}
			
			//ende
			
			return "OK";
			
		}
		
		
// KUNDE: OFL Vereinbarung 
		
		[ChannelMethod]
		public string CHOFLKoop(IOutput output, AppointmentRecordOptions options) {
			
			if (options == null) throw new ArgumentNullException("options");
			
			var serviceLocator = this.Services;
			
			 try
            {                

                    // CompanyLink is required here instead of C001Link. The exception is caught
                    // below, and the catch returns a document key, not the message.
                    if (options.CompanyLink == null || !options.CompanyLink.IsValid)
                    {
                        throw new InvalidOperationException("CompanyLink is required!");
                    }
                    // Different template record from CHVDesk. The rest of the flow is the same,
                    // except that no linked records are queried.
                    var dokArtUid = RecordUid.Parse("D1", "x0000000300020999");
                    var pdfOutputRecordUid = RecordUid.Parse(options.CompanyLink.InfoAreaId, options.CompanyLink.RecordId.ToString());
  
					var admOfAd = serviceLocator.GetInfoAreaService(options.CompanyLink.InfoAreaId).CreateCommand<IReadCommand>();
				
					admOfAd.RecordId = options.CompanyLink.RecordId;
					// Five fields of the company record are enough here; several of them are
					// written into more than one form field.
					admOfAd.OutputFields.Add(2,7,8,10,3);

					var aoidata = admOfAd.Execute(); 			
				
					
					Stream pdfOutput = new MemoryStream();
					var documents = serviceLocator.Get<IDocumentsService>();
					documents.LoadDocument(dokArtUid, pdfOutput);
					 
					using (var resultPdf = new MemoryStream())
					{
						
						pdfOutput.Position = 0;
						var pdfReader = new PdfReader(pdfOutput);
						var pdfStamper = new PdfStamper(pdfReader, resultPdf);
						var pdfFields = pdfStamper.AcroFields;
						 
						// The template repeats values in several places, so Firma, Firma1 and
						// Firma2 all receive field 2, each set by its own call.
						pdfFields.SetField("Firma", aoidata.Get(2).ToString());
						pdfFields.SetField("Firma1", aoidata.Get(2).ToString());
						pdfFields.SetField("Firma2", aoidata.Get(2).ToString());
						pdfFields.SetField("Straße", aoidata.Get(10).ToString());
						pdfFields.SetField("Straße1", aoidata.Get(10).ToString());
						pdfFields.SetField("PLZ", aoidata.Get(7).ToString());
						pdfFields.SetField("PLZ1", aoidata.Get(7).ToString());
						pdfFields.SetField("Ort", aoidata.Get(8).ToString());
						pdfFields.SetField("Ort1", aoidata.Get(8).ToString());
						pdfFields.SetField("Ort2", aoidata.Get(8).ToString());						
						// Current server date as two-digit day, two-digit month and four-digit
						// year separated by dots, taken when the form is generated.
						pdfFields.SetField("Datum1", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
						
						// Left unflattened so the recipient can still edit the form fields.
						pdfStamper.FormFlattening = false;
						pdfStamper.Close();
						
						// Same copy-out step as in CHVDesk: the bytes are taken only after Close
						// has finished writing them.
						var downloadMemStream = new MemoryStream(resultPdf.ToArray());
						output.ContentType = "aplication/pdf";
			    			output.Headers.Add("Content-Disposition", "attachment; filename=Kooperationsvereinbarung_OFL.pdf");
			    		output.Headers.Add("Content-Length", downloadMemStream.Length.ToString());
		    				
			    		downloadMemStream.CopyTo(output.GetOutputStream());  
                 }
           
			} catch (Exception )  {
				// On any failure the method returns the key that the documents service builds for
				// D1 record id "0". The caller gets a string back rather than an exception or the
				// error text.
				var dokArtUid = RecordUid.Parse("D1", "0");

				var documents = serviceLocator.Get<IDocumentsService>();
					
				var DocKeyData = documents.ToDocumentKey(dokArtUid);
					
				return (DocKeyData);
			}
				
			//ende
			
			return "OK";
			
		}


// KUNDE: KOOP 200_0
		
		[ChannelMethod]
		public string CHKoop200_0(IOutput output, AppointmentRecordOptions options) {
			
			if (options == null) throw new ArgumentNullException("options");
			
			var serviceLocator = this.Services;
			
			 try
            {                

                    if (options.CompanyLink == null || !options.CompanyLink.IsValid)
                    {
                        throw new InvalidOperationException("CompanyLink is required!");
                    }
                    // Template for this form. The nine fields read below extend the five used in
                    // CHOFLKoop.
                    var dokArtUid = RecordUid.Parse("D1", "x0000000300020a4c");
                    var pdfOutputRecordUid = RecordUid.Parse(options.CompanyLink.InfoAreaId, options.CompanyLink.RecordId.ToString());
  
					var admOfAd = serviceLocator.GetInfoAreaService(options.CompanyLink.InfoAreaId).CreateCommand<IReadCommand>();
				
					admOfAd.RecordId = options.CompanyLink.RecordId;
					// Fields 1, 14, 15 and 18 are added to the five read in CHOFLKoop; they fill
					// AISNR, Telefon and EMail.
					admOfAd.OutputFields.Add(2,7,8,10,3,1,18,15,14);

					var aoidata = admOfAd.Execute(); 
					
					Stream pdfOutput = new MemoryStream();
					var documents = serviceLocator.Get<IDocumentsService>();
					documents.LoadDocument(dokArtUid, pdfOutput);
					 
					using (var resultPdf = new MemoryStream())
					{
						
						pdfOutput.Position = 0;
						var pdfReader = new PdfReader(pdfOutput);
						var pdfStamper = new PdfStamper(pdfReader, resultPdf);
						var pdfFields = pdfStamper.AcroFields;
						 
						pdfFields.SetField("Firma", aoidata.Get(2).ToString());
						pdfFields.SetField("Firma1", aoidata.Get(2).ToString());
						pdfFields.SetField("Firma2", aoidata.Get(2).ToString());
						pdfFields.SetField("Firma3", aoidata.Get(2).ToString());
						pdfFields.SetField("Straße", aoidata.Get(10).ToString());
						pdfFields.SetField("Straße1", aoidata.Get(10).ToString());
						pdfFields.SetField("EMail", aoidata.Get(18).ToString());
						// Telefon joins fields 14 and 15 with " / ", so values A and B give "A /
						// B".
						pdfFields.SetField("Telefon", aoidata.Get(14).ToString() + " / " + aoidata.Get(15).ToString());
						pdfFields.SetField("PLZ", aoidata.Get(7).ToString());
						pdfFields.SetField("PLZ1", aoidata.Get(7).ToString());
						// PLZ_Ort joins fields 7 and 8 with a single space, so values A and B give
						// "A B". Ort1 below instead gets field 8 followed by a comma, such as
						// "B,".
						pdfFields.SetField("PLZ_Ort", aoidata.Get(7).ToString() + " " + aoidata.Get(8).ToString());
						pdfFields.SetField("Ort1", aoidata.Get(8).ToString() + ",");
						pdfFields.SetField("Ort2", aoidata.Get(8).ToString());
						pdfFields.SetField("AISNR", aoidata.Get(1).ToString());
						// Datum1 and Datum2 both get the current date in the same dd.MM.yyyy
						// format.
						pdfFields.SetField("Datum1", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
						pdfFields.SetField("Datum2", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
						
						pdfStamper.FormFlattening = false;
						pdfStamper.Close();
						
						var downloadMemStream = new MemoryStream(resultPdf.ToArray());
						output.ContentType = "aplication/pdf";
			    		output.Headers.Add("Content-Disposition", "attachment; filename=200_0_Kooperationsvereinbarung_Neukunden.pdf");
			    		output.Headers.Add("Content-Length", downloadMemStream.Length.ToString());
		    				
			    		downloadMemStream.CopyTo(output.GetOutputStream());  
					
                 }
           
			} catch (Exception )  {
				// Same fallback as CHOFLKoop: the document-key string is returned in place of an
				// error.
				var dokArtUid = RecordUid.Parse("D1", "0");

				var documents = serviceLocator.Get<IDocumentsService>();
					
				var DocKeyData = documents.ToDocumentKey(dokArtUid);
					
				return (DocKeyData);
			}
				
			//ende
			
			return "OK";
			
		}
		

// KUNDE: KOOP 200_1 mit Lastschrieft
		
		[ChannelMethod]
		public string CHKoop200_1(IOutput output, AppointmentRecordOptions options) {
			
			if (options == null) throw new ArgumentNullException("options");
			
			var serviceLocator = this.Services;
			
			 try
            {                

                    if (options.CompanyLink == null || !options.CompanyLink.IsValid)
                    {
                        throw new InvalidOperationException("CompanyLink is required!");
                    }
                    // Separate template from CHKoop200_0. The fields read and the values filled
                    // are the same set; only the template, the call order and the download name
                    // differ.
                    var dokArtUid = RecordUid.Parse("D1", "x0000000300020a4d");
                    var pdfOutputRecordUid = RecordUid.Parse(options.CompanyLink.InfoAreaId, options.CompanyLink.RecordId.ToString());
  
					var admOfAd = serviceLocator.GetInfoAreaService(options.CompanyLink.InfoAreaId).CreateCommand<IReadCommand>();
				
					admOfAd.RecordId = options.CompanyLink.RecordId;
					admOfAd.OutputFields.Add(2,7,8,10,3,1,18,15,14);

					var aoidata = admOfAd.Execute(); 
					
					
					Stream pdfOutput = new MemoryStream();
					var documents = serviceLocator.Get<IDocumentsService>();
					documents.LoadDocument(dokArtUid, pdfOutput);
					 
					using (var resultPdf = new MemoryStream())
					{
						
						pdfOutput.Position = 0;
						var pdfReader = new PdfReader(pdfOutput);
						var pdfStamper = new PdfStamper(pdfReader, resultPdf);
						var pdfFields = pdfStamper.AcroFields;
						 
						pdfFields.SetField("Firma", aoidata.Get(2).ToString());
						pdfFields.SetField("Firma1", aoidata.Get(2).ToString());
						pdfFields.SetField("Firma2", aoidata.Get(2).ToString());
						pdfFields.SetField("Firma3", aoidata.Get(2).ToString());
						pdfFields.SetField("EMail", aoidata.Get(18).ToString());
						pdfFields.SetField("Telefon", aoidata.Get(14).ToString() + " / " + aoidata.Get(15).ToString());
						pdfFields.SetField("Straße", aoidata.Get(10).ToString());
						pdfFields.SetField("Straße1", aoidata.Get(10).ToString());
						pdfFields.SetField("PLZ", aoidata.Get(7).ToString());
						pdfFields.SetField("PLZ1", aoidata.Get(7).ToString());
						pdfFields.SetField("PLZ_Ort", aoidata.Get(7).ToString() + " " + aoidata.Get(8).ToString());
						pdfFields.SetField("Ort1", aoidata.Get(8).ToString() + ",");
						pdfFields.SetField("Ort2", aoidata.Get(8).ToString());
						pdfFields.SetField("AISNR", aoidata.Get(1).ToString());
						pdfFields.SetField("Datum1", string.Format("{0:dd.MM.yyyy}", DateTime.Now));
						pdfFields.SetField("Datum2", string.Format("{0:dd.MM.yyyy}", DateTime.Now));

						pdfStamper.FormFlattening = false;
						pdfStamper.Close();
						
						var downloadMemStream = new MemoryStream(resultPdf.ToArray());
						output.ContentType = "aplication/pdf";
			    		// The download file name is the only response header that differs from
			    		// CHKoop200_0.
			    		output.Headers.Add("Content-Disposition", "attachment; filename=200_1_Kooperationsvereinbarung_Neukunden_mit_Lastschrift.pdf");
			    		output.Headers.Add("Content-Length", downloadMemStream.Length.ToString());
		    				
			    		downloadMemStream.CopyTo(output.GetOutputStream());  
		           
					}// Ende Using
           
			} catch (Exception )  {
				// Failures return the same document-key string as the other CompanyLink methods.
				var dokArtUid = RecordUid.Parse("D1", "0");

				var documents = serviceLocator.Get<IDocumentsService>();
					
				var DocKeyData = documents.ToDocumentKey(dokArtUid);
					
				return (DocKeyData);
			}
					//ende
			
			return "OK";
			
		}
		
// KUNDE: OFL Legbitimation
		
		[ChannelMethod]
		public string CHLegi(IOutput output, AppointmentRecordOptions options) {
			
			if (options == null) throw new ArgumentNullException("options");
			
			var serviceLocator = this.Services;
			
			 try
            {                

                    if (options.CompanyLink == null || !options.CompanyLink.IsValid)
                    {
                        throw new InvalidOperationException("CompanyLink is required!");
                    }
                    // Template for this form. Nine fields are read, but only fields 2, 3 and 1 are
                    // written into it.
                    var dokArtUid = RecordUid.Parse("D1", "x000000030002e14c");
                    var pdfOutputRecordUid = RecordUid.Parse(options.CompanyLink.InfoAreaId, options.CompanyLink.RecordId.ToString());
  
					var admOfAd = serviceLocator.GetInfoAreaService(options.CompanyLink.InfoAreaId).CreateCommand<IReadCommand>();
				
					admOfAd.RecordId = options.CompanyLink.RecordId;
					admOfAd.OutputFields.Add(2,7,8,10,3,1,18,15,14);

					var aoidata = admOfAd.Execute(); 			
				
					
					Stream pdfOutput = new MemoryStream();
					var documents = serviceLocator.Get<IDocumentsService>();
					documents.LoadDocument(dokArtUid, pdfOutput);
					 
					using (var resultPdf = new MemoryStream())
					{
						pdfOutput.Position = 0;
						var pdfReader = new PdfReader(pdfOutput);
						var pdfStamper = new PdfStamper(pdfReader, resultPdf);
						var pdfFields = pdfStamper.AcroFields;
						 
						// Firma, HDLNummer and AISNR come from fields 2, 3 and 1 of the company
						// record.
						pdfFields.SetField("Firma", aoidata.Get(2).ToString());
						pdfFields.SetField("HDLNummer", aoidata.Get(3).ToString());
						pdfFields.SetField("AISNR", aoidata.Get(1).ToString());
						
						// Left editable like the other CompanyLink forms.
						pdfStamper.FormFlattening = false;
						pdfStamper.Close();
						
						var downloadMemStream = new MemoryStream(resultPdf.ToArray());
						output.ContentType = "aplication/pdf";
			    		output.Headers.Add("Content-Disposition", "attachment; filename=Legitimation.pdf");
			    		output.Headers.Add("Content-Length", downloadMemStream.Length.ToString());
		    				
			    		downloadMemStream.CopyTo(output.GetOutputStream());  
                 }
           
			} catch (Exception )  {
				// Same document-key fallback as the other CompanyLink methods.
				var dokArtUid = RecordUid.Parse("D1", "0");

				var documents = serviceLocator.Get<IDocumentsService>();
					
				var DocKeyData = documents.ToDocumentKey(dokArtUid);
					
				return (DocKeyData);
			}
				
			//ende
			
			return "OK";
			
		}
		
		
// KUNDE: OFL Antrag auf Ermittlung der Wirtschaftlich Berechtigunng
		
		[ChannelMethod]
		public string CHWirtBerecht(IOutput output, AppointmentRecordOptions options) {
			
			if (options == null) throw new ArgumentNullException("options");
			
			var serviceLocator = this.Services;
			
			 try
            {                

                    if (options.CompanyLink == null || !options.CompanyLink.IsValid)
                    {
                        throw new InvalidOperationException("CompanyLink is required!");
                    }
                    // Template whose single filled field is Firma, taken from field 2 of the
                    // company record.
                    var dokArtUid = RecordUid.Parse("D1", "x000000030002e188");
                    var pdfOutputRecordUid = RecordUid.Parse(options.CompanyLink.InfoAreaId, options.CompanyLink.RecordId.ToString());
  
					var admOfAd = serviceLocator.GetInfoAreaService(options.CompanyLink.InfoAreaId).CreateCommand<IReadCommand>();
				
					admOfAd.RecordId = options.CompanyLink.RecordId;
					admOfAd.OutputFields.Add(2,7,8,10,3,1,18,15,14);

					var aoidata = admOfAd.Execute(); 			
				
					
					Stream pdfOutput = new MemoryStream();
					var documents = serviceLocator.Get<IDocumentsService>();
					documents.LoadDocument(dokArtUid, pdfOutput);
					 
					using (var resultPdf = new MemoryStream())
					{
						pdfOutput.Position = 0;
						var pdfReader = new PdfReader(pdfOutput);
						var pdfStamper = new PdfStamper(pdfReader, resultPdf);
						var pdfFields = pdfStamper.AcroFields;
						 
						pdfFields.SetField("Firma", aoidata.Get(2).ToString());
						
						// Unflattened, so the remaining form fields stay editable in the
						// downloaded file.
						pdfStamper.FormFlattening = false;
						pdfStamper.Close();
						
						var downloadMemStream = new MemoryStream(resultPdf.ToArray());
						output.ContentType = "aplication/pdf";
			    		output.Headers.Add("Content-Disposition", "attachment; filename=Formular_wB_Ermittlung.pdf");
			    		output.Headers.Add("Content-Length", downloadMemStream.Length.ToString());
		    				
			    		downloadMemStream.CopyTo(output.GetOutputStream());  
                 }
           
			} catch (Exception ) {
				// On failure the caller receives the same document-key string as in the other
				// CompanyLink methods, not the exception details.
				var dokArtUid = RecordUid.Parse("D1", "0");

				var documents = serviceLocator.Get<IDocumentsService>();
					
				var DocKeyData = documents.ToDocumentKey(dokArtUid);
					
				return (DocKeyData);
			}
				
			//ende
			
			return "OK";
			
		}
		
	}
}
