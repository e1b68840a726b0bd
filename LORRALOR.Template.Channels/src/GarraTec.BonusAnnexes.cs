/*
 * Builds PDF bonus annexes for a CRM record and stores each one as a new D1 document. Every method
 * reads the record named by options.X3Link and finds the FI record linked to it. It then loads a
 * PDF template from a fixed D1 record, fills its form fields with iTextSharp, creates a D1 record
 * for the result, saves the bytes into it, links it to the source record and returns its document
 * key. The methods differ in template, filled fields and file name suffix; CHAngeschlBetriebe also
 * queries every FI record that shares the linked company's F7205 value. Any exception inside the
 * try block is swallowed and turned into the key for D1 record "0"; only a null options argument
 * reaches the caller as an exception.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using update.Crm.BusinessObjects;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Data;
using update.Crm.Lib;
using update.Crm.Links;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Channels;
using update.Crm.Contracts;
using update.Crm.Contracts.Extensions;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;

namespace LORRALOR.Template.Channels
{
    internal partial class GarraTec : Channel
    {
     
        /// <summary>
        /// Fills only the company header of its template (company name, street, field 3 and zip
        /// plus city from the linked FI record). It stores the flattened PDF under a name ending in
        /// "_Anlage_Plus_50%_Versicherungsprovision_" plus the cleaned company name. It returns the
        /// new document's key, or the fallback key for D1 record "0" on any failure inside the try.
        /// </summary>
        [ChannelMethod]
        public string CHZV_50Vers(IChannelWriter writer, AppointmentRecordOptions options)
        { 
           // This check sits outside the try, so a null options surfaces as ArgumentNullException
           // instead of being turned into the fallback key.
           if (options == null) throw new ArgumentNullException("options");
        
            IServiceLocator services = Services;
            try
            {
                // Thrown inside the try, so the caller never sees this message: the catch below
                // converts it into the fallback key.
                if (options.X3Link == null || !options.X3Link.IsValid) {
                    throw new InvalidOperationException("X3 link is required!");
                }
            
                // Fixed D1 record whose stored content is the PDF template for this annex;
                // LoadDocument copies that content into templateStream.
                RecordUid templateUid = RecordUid.Parse("D1", "x000000030002e160");
                // The source record's uid is used twice: as the link target for the FI search and
                // as the record the new document gets linked to.
                RecordUid recordUid = RecordUid.Parse(options.X3Link.InfoAreaId,options.X3Link.RecordId.ToString());
            
                var sourceInfoAreaService = services.GetInfoAreaService(options.X3Link.InfoAreaId);
                var read = sourceInfoAreaService.CreateCommand<IReadCommand>();
            
                read.RecordId = options.X3Link.RecordId;
                read.OutputFields.Add(new[]
                {
                    7045,
                    7040,
                    7039,
                    7038,
                    7037,
                    7036,
                    7035,
                    7021,
                    7020,
                    76,
                    75,
                    74,
                    65,
                    49,
                    48,
                    47,
                    23,
                    22,
                    21,
                    20,
                    5
                });

                // From this read, only GetDate(65) is used below, as the year in the document
                // name.
                IBusinessObject businessobject = read.Execute();
                
                var companyInfoArea = services.FromInfoArea("FI");
                // Finds at most one FI record linked to the source record and selects fields 2, 3,
                // 7, 8 and 10, which the form fields below read.
                var find = companyInfoArea.Select(2, 3, 7, 8, 10).LinkedTo(LinkTools.CreateLink(recordUid)).LimitTo(1);
                IFindResultsCollection CollectionBusinessObjects = find.Execute();
                // If the search finds nothing and this yields null, the first Get call below
                // throws, and the catch returns the fallback key.
                IBusinessObject FIBusinessObject = CollectionBusinessObjects.FirstBusinessObjectOrDefault();
                
                Stream templateStream = new MemoryStream();
                
                IDocumentsService documentService = Services.Get<IDocumentsService>();
                documentService.LoadDocument(templateUid, templateStream);
 
                using (MemoryStream filledStream = new MemoryStream())
                {               
                    // LoadDocument leaves the stream positioned after what it wrote; rewinding
                    // lets PdfReader parse from the first byte.
                    templateStream.Position = 0;
                    
                    iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(templateStream);
                    // The stamper copies the template into filledStream with the changes made
                    // through AcroFields.
                    iTextSharp.text.pdf.PdfStamper pdfStamper = new iTextSharp.text.pdf.PdfStamper(reader, filledStream);
                    
                    iTextSharp.text.pdf.AcroFields pdfFormFields = pdfStamper.AcroFields;
                
                    pdfFormFields.SetField("Firma", FIBusinessObject.Get(2).ToString());
                    pdfFormFields.SetField("Straße", FIBusinessObject.Get(10).ToString());
                    pdfFormFields.SetField("HDLNummer", FIBusinessObject.Get(3).ToString());
                    // Zip and city go into one field separated by a space: zip Z and city C give
                    // "Z C".
                    pdfFormFields.SetField("PLZ_Ort", FIBusinessObject.Get(7).ToString() + " " + FIBusinessObject.Get(8).ToString());
                    
                    // Flattening turns the filled fields into static page content. It must be set
                    // before Close, which writes the final output into filledStream.
                    pdfStamper.FormFlattening = true;
                    pdfStamper.Close();
                

                    // Close also closes filledStream by default, and MemoryStream.ToArray still
                    // returns the bytes of a closed stream. That is why the data is copied into a
                    // fresh readable stream positioned at 0 for SaveDocument.
                    MemoryStream result = new MemoryStream(filledStream.ToArray());
                    result.Position = 0;
                    
                    // Characters outside the class become spaces in the file name. The " -_" part
                    // is a range from space to underscore, so punctuation and digits in that range
                    // are kept. For example "Café Groß" becomes "Caf  Gro " because é and ß are
                    // outside every range.
                    Regex reg = new Regex("[^a-zA-Z0-9 -_äöüÄÖÜ]");
                    
                    var infoAreaService = services.GetInfoAreaService("D1");
                    var create = infoAreaService.CreateCommand<INewCommand>();
                    
                    // The name is "Bonus", the four-digit year of date field 65, the annex suffix,
                    // the cleaned company name and ".pdf".
                    create.BusinessObject = new Documents(base.Services)
                    {
                        Name = "Bonus" + string.Format("{0:yyyy}", businessobject.GetDate(65)) + "_Anlage_Plus_50%_Versicherungsprovision_" + reg.Replace(FIBusinessObject.Get(2).ToString(), " ") + ".pdf"
                    };
                
                    // Execute creates the D1 record; its Uid is needed by SaveDocument and the
                    // link below, so this must run first.
                    create.Execute();
                
                
                    // Writes the filled PDF bytes as the content of the D1 record just created.
                    documentService.SaveDocument(create.BusinessObject.Uid, result);
                
                    // Connects the new document record to the source record through
                    // DocumentsTools.CreateLink.
                    RecordUid documentLinkUid = DocumentsTools.CreateLink(Services, recordUid, create.BusinessObject.Uid);
                    IDocumentsService documentService2 = Services.Get<IDocumentsService>();
                
                    // The caller receives the key of the new document built from its Uid.
                    return documentService2.ToDocumentKey(create.BusinessObject.Uid);
                }
            }
            catch(Exception)
            {
                // Every failure inside the try ends here and returns the key for D1 record "0"
                // instead of an error.
                RecordUid recordUid = RecordUid.Parse("D1", "0");
                IDocumentsService documentService = Services.Get<IDocumentsService>();
                
                return documentService.ToDocumentKey(recordUid);
                
            }
        }
        
     
        /// <summary>
        /// Fills the company header plus two four-row tables from the source record, and chooses
        /// one of two explanatory paragraphs. The choice depends on whether a second stage is set.
        /// The result is stored with the suffix "_Anlage_Steigerungsbonus_"; failure handling
        /// matches CHZV_50Vers.
        /// </summary>
        [ChannelMethod]
        public string CHSTBonus(IChannelWriter writer, AppointmentRecordOptions options)
        { 
            if (options == null) throw new ArgumentNullException("options");
        
            IServiceLocator services = Services;
            try
            {
                if (options.X3Link == null || !options.X3Link.IsValid) {
                    throw new InvalidOperationException("X3 link is required!");
                }
            
                // Fixed D1 record holding this annex's PDF template.
                RecordUid templateUid = RecordUid.Parse("D1", "x000000030002df6c");
                RecordUid recordUid = RecordUid.Parse(options.X3Link.InfoAreaId,options.X3Link.RecordId.ToString());
            
                var sourceInfoAreaService = services.GetInfoAreaService(options.X3Link.InfoAreaId);
                var read = sourceInfoAreaService.CreateCommand<IReadCommand>();
            
                read.RecordId = options.X3Link.RecordId; 
                // Fields 7060 to 7067 and 7072 to 7080 fill the form below; field 65 gives the
                // year for the document name.
                read.OutputFields.Add(new[]
                {
                    7072,
                    7073,
                    7074,
                    7075,
                    7060,
                    7061,
                    7062,
                    7063,
                    7076,
                    7077,
                    7078,
                    7079,
                    7064,
                    7065,
                    7066,
                    7067,
                    7080,
                    65
                });
                
                IBusinessObject businessobject = read.Execute();
                
                var companyInfoArea = services.FromInfoArea("FI");
                // Same single linked FI lookup as CHZV_50Vers; its fields 2, 3, 7, 8 and 10 fill
                // the header fields.
                var find = companyInfoArea.Select(2, 3, 7, 8, 10).LinkedTo(LinkTools.CreateLink(recordUid)).LimitTo(1);
                IFindResultsCollection CollectionBusinessObjects = find.Execute();
                IBusinessObject FIBusinessObject = CollectionBusinessObjects.FirstBusinessObjectOrDefault();
                
                Stream templateStream = new MemoryStream();
                
                IDocumentsService documentService = Services.Get<IDocumentsService>();
                documentService.LoadDocument(templateUid, templateStream);
 
                using (MemoryStream filledStream = new MemoryStream())
                {               
                    // Rewinds after LoadDocument so PdfReader reads the template from its start.
                    templateStream.Position = 0;
                    
                    iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(templateStream);
                    iTextSharp.text.pdf.PdfStamper pdfStamper = new iTextSharp.text.pdf.PdfStamper(reader, filledStream);
                    
                    iTextSharp.text.pdf.AcroFields pdfFormFields = pdfStamper.AcroFields;
                
                    pdfFormFields.SetField("Firma", FIBusinessObject.Get(2).ToString());
                    pdfFormFields.SetField("Straße", FIBusinessObject.Get(10).ToString());
                    pdfFormFields.SetField("HDLNummer", FIBusinessObject.Get(3).ToString());
                    pdfFormFields.SetField("PLZ_Ort", FIBusinessObject.Get(7).ToString() + " " + FIBusinessObject.Get(8).ToString());
                    
                    // HF_ST_Text takes field 7080; the ab1 to ab4 fields take 7072 to 7075 and the
                    // TEUR1 to TEUR4 fields take 7076 to 7079, giving four table rows.
                    pdfFormFields.SetField("HF_ST_Text", businessobject.Get(7080).ToString());
                    pdfFormFields.SetField("HF_ST_ab1", businessobject.Get(7072).ToString());
                    pdfFormFields.SetField("HF_ST_ab2", businessobject.Get(7073).ToString());
                    pdfFormFields.SetField("HF_ST_ab3", businessobject.Get(7074).ToString());
                    pdfFormFields.SetField("HF_ST_ab4", businessobject.Get(7075).ToString());
                    pdfFormFields.SetField("HF_ST_TEUR1", businessobject.Get(7076).ToString());
                    pdfFormFields.SetField("HF_ST_TEUR2", businessobject.Get(7077).ToString());
                    pdfFormFields.SetField("HF_ST_TEUR3", businessobject.Get(7078).ToString());
                    pdfFormFields.SetField("HF_ST_TEUR4", businessobject.Get(7079).ToString());
                
                    // The second table pairs ST_ST1 to ST_ST4 (fields 7060 to 7063) with ST_AS1 to
                    // ST_AS4 (fields 7064 to 7067) row by row.
                    pdfFormFields.SetField("ST_ST1", businessobject.Get(7060).ToString());
                    pdfFormFields.SetField("ST_ST2", businessobject.Get(7061).ToString());
                    pdfFormFields.SetField("ST_ST3", businessobject.Get(7062).ToString());
                    pdfFormFields.SetField("ST_ST4", businessobject.Get(7063).ToString());
                    pdfFormFields.SetField("ST_AS1", businessobject.Get(7064).ToString());
                    pdfFormFields.SetField("ST_AS2", businessobject.Get(7065).ToString());
                    pdfFormFields.SetField("ST_AS3", businessobject.Get(7066).ToString());
                    pdfFormFields.SetField("ST_AS4", businessobject.Get(7067).ToString());
                
                    // Text1 describes a single increase stage and ends with "Folgende Stufe ist
                    // vereinbart:"; Text2 describes several stages and ends with "Folgende Stufen
                    // sind vereinbart:".
                    string Text1 = "In diesem Fall wird der Umsatz zwischen der letzten erreichten Volumenbonusstufe und der Steigerungsbonusstufe mit dem vereinbarten Aufschlag gemäß Steigerungsbonus bonifiziert. Umsätze, die über die Steigerungsstufe hinaus gehen, werden ebenfalls mit diesem Aufschlag bonifiziert. Folgende Stufe ist vereinbart:";
                    string Text2 = "In diesem Fall wird der Umsatz zwischen der letzten erreichten Volumenbonusstufe und der ersten Steigerungsbonusstufe mit dem vereinbarten Aufschlag gemäß Steigerungsbonus bonifiziert. Für den Fall, dass die nächsthöhere Steigerungsbonusstufe erreicht wird, wird der Umsatz zwischen den erreichten Steigerungsbonusstufen mit dem vereinbarten Aufschlag gemäß Steigerungsbonus zusätzlich bonifiziert. Umsätze, die über die erreichte Steigerungsstufe hinaus gehen, werden ebenfalls mit dem erreichten Aufschlag bonifiziert. Folgende Stufen sind vereinbart:";
                
                    // Field 7061 is the second stage (ST_ST2). If it is null or empty, only one
                    // stage is agreed and Text1 is used; any value there selects Text2.
                    if (string.IsNullOrEmpty(businessobject.Get(7061)))
                        pdfFormFields.SetField("Steigerungsstufen", Text1);
                    else
                        pdfFormFields.SetField("Steigerungsstufen", Text2);
                
                    // Flattening must be set before Close writes the output.
                    pdfStamper.FormFlattening = true;
                    pdfStamper.Close();
                

                    // Copies the bytes out of the closed filledStream into a readable stream at
                    // position 0.
                    MemoryStream result = new MemoryStream(filledStream.ToArray());
                    result.Position = 0;
                    
                    // Same file name cleanup as in CHZV_50Vers: characters outside the class
                    // become spaces.
                    Regex reg = new Regex("[^a-zA-Z0-9 -_äöüÄÖÜ]");
                    
                    var infoAreaService = services.GetInfoAreaService("D1");
                    var create = infoAreaService.CreateCommand<INewCommand>();
                    
                    create.BusinessObject = new Documents(base.Services)
                    {
                        Name = "Bonus" + string.Format("{0:yyyy}", businessobject.GetDate(65)) + "_Anlage_Steigerungsbonus_" + reg.Replace(FIBusinessObject.Get(2).ToString(), " ") + ".pdf"
                    };
                
                    // Creates the D1 record first so its Uid exists for SaveDocument and the link.
                    create.Execute();
                
                
                    documentService.SaveDocument(create.BusinessObject.Uid, result);
                
                    // Links the new document to the source record.
                    RecordUid documentLinkUid = DocumentsTools.CreateLink(Services, recordUid, create.BusinessObject.Uid);
                    IDocumentsService documentService2 = Services.Get<IDocumentsService>();
                
                    return documentService2.ToDocumentKey(create.BusinessObject.Uid);
                }
            }
            catch(Exception)
            {
                // Fallback key for D1 record "0", returned for any exception inside the try.
                RecordUid recordUid = RecordUid.Parse("D1", "0");
                IDocumentsService documentService = Services.Get<IDocumentsService>();
                
                return documentService.ToDocumentKey(recordUid);
                
            }
        }
        
     
        /// <summary>
        /// Lists every FI record that shares the linked company's F7205 value, in three multi-line
        /// form fields: partner numbers, F7205 values, and name plus address. No company header
        /// fields are filled here. The result is stored with the suffix
        /// "_Anlage_Angeschlossene_Betriebe_"; failure handling matches the other methods.
        /// </summary>
        [ChannelMethod]
        public string CHAngeschlBetriebe(IChannelWriter writer, AppointmentRecordOptions options)
        { 
            if (options == null) throw new ArgumentNullException("options");
        
            IServiceLocator services = Services;
            try
            {
                if (options.X3Link == null || !options.X3Link.IsValid) {
                    throw new InvalidOperationException("X3 link is required!");
                }


                // Fixed D1 record holding this annex's PDF template.
                RecordUid templateUid = RecordUid.Parse("D1", "x000000030002E36A");
                RecordUid recordUid = RecordUid.Parse(options.X3Link.InfoAreaId,options.X3Link.RecordId.ToString());
            
                var sourceInfoAreaService = services.GetInfoAreaService(options.X3Link.InfoAreaId);
                var read = sourceInfoAreaService.CreateCommand<IReadCommand>();
            
                read.RecordId = options.X3Link.RecordId;
                // Of these fields, only 65 is used below, for the year in the document name.
                read.OutputFields.Add(new[]
                {
                    7072,
                    7073,
                    7074,
                    7075,
                    7060,
                    7061,
                    7062,
                    7063,
                    7076,
                    7077,
                    7078,
                    7079,
                    7064,
                    7065,
                    7066,
                    7067,
                    7080,
                    65
                });
                
                IBusinessObject businessobject = read.Execute();
                
                var companyInfoArea = services.FromInfoArea("FI");
                // Unlike the other methods, field 7205 is selected as well, because it is the
                // grouping value for the query below.
                var find = companyInfoArea.Select(2, 3, 7, 8, 10, 7205).LinkedTo(LinkTools.CreateLink(recordUid)).LimitTo(1);
                IFindResultsCollection CollectionBusinessObjects = find.Execute();
                IBusinessObject FIBusinessObject = CollectionBusinessObjects.FirstBusinessObjectOrDefault();
                
                string bdknr = FIBusinessObject.Get(7205);
                // The value is placed between single quotes in find2. A value containing a quote
                // would end the literal early, so it throws and the caller gets the fallback key.
                // A null value passes this check.
                if (bdknr != null && bdknr.IndexOf('\'') >= 0) {
                    throw new InvalidOperationException("Invalid value in field F7205.");
                }
                // These strings accumulate column text across the rows of the query below; they
                // stay empty when no rows are read.
                string lfdnrs = "";
                string lfdnrsbonus = "";
                string partner = "";
                string zeile = "";
                string name = "";
                string straße = "";
                string stadt = "";
                string strasseundstadt = "";
                
                // Selects every FI record that shares this F7205 value, the linked company
                // included, sorted by ZipCode. A company without an F7205 value lists no rows.
                var find2 = "select (Synonym, FreeN4, Company, ZipCode, City, Street, F7205) from(FI) where (F7205 = '" + bdknr + "') orderby (ZipCode)";
                // MaxRows caps the result at 50 records; further matching records are not listed.
                QueryCommand query2 = new QueryCommand(find2) { MaxRows = 50 };
                
                IQueryResultSet FIBusinessObjects = query2.Execute(Services);
                
                if (!string.IsNullOrEmpty(bdknr))
                foreach (var zeilen in FIBusinessObjects.Rows)
                {
                    // Each row's first element is read as a BusinessObject, and its fields are
                    // taken by number.
                    var businessObject = zeilen[0] as BusinessObject;
                    // Each F7205 value and each field 3 value is followed by two line breaks. This
                    // keeps them level with the partner entry, which always spans two lines.
                    lfdnrsbonus = lfdnrsbonus + businessObject.Get(7205) + Environment.NewLine + Environment.NewLine;
                    lfdnrs = lfdnrs + businessObject.Get(3) + Environment.NewLine + Environment.NewLine;
                    // Recomputed for each row rather than accumulated; line breaks inside zip and
                    // city are flattened to spaces so the address stays on one line.
                    strasseundstadt = businessObject.Get(10) + ", " + businessObject.Get(7).Replace(Environment.NewLine, " ") + " " + businessObject.Get(8).Replace(Environment.NewLine, " ");
                    // Example with two rows: partner becomes "N1⏎(S1, Z1 C1)⏎N2⏎(S2, Z2 C2)⏎" and
                    // lfdnrs becomes "P1⏎⏎P2⏎⏎", so each number lines up with its company name.
                    partner = partner + businessObject.Get(2).ReplaceLineBreaks(" ") + Environment.NewLine + "(" + strasseundstadt + ")" + Environment.NewLine;
                }
                
                Stream templateStream = new MemoryStream();
                
                IDocumentsService documentService = Services.Get<IDocumentsService>();
                documentService.LoadDocument(templateUid, templateStream);
 
                using (MemoryStream filledStream = new MemoryStream())
                {               
                    // Rewinds after LoadDocument so PdfReader reads the template from its start.
                    templateStream.Position = 0;
                    
                    iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(templateStream);
                    iTextSharp.text.pdf.PdfStamper pdfStamper = new iTextSharp.text.pdf.PdfStamper(reader, filledStream);
                    
                    iTextSharp.text.pdf.AcroFields pdfFormFields = pdfStamper.AcroFields;
                
                    // The three fields receive the accumulated columns; with an empty F7205 value
                    // they are set to empty strings.
                    pdfFormFields.SetField("Partner-Nr", lfdnrs.ToString());
                    pdfFormFields.SetField("Partner-Nr_Bonus", lfdnrsbonus.ToString());
                    pdfFormFields.SetField("Firma", partner.ToString());
                    
                    pdfStamper.FormFlattening = true;
                    pdfStamper.Close();
                

                    // Copies the bytes out of the closed filledStream into a readable stream at
                    // position 0.
                    MemoryStream result = new MemoryStream(filledStream.ToArray());
                    result.Position = 0;
                    
                    Regex reg = new Regex("[^a-zA-Z0-9 -_äöüÄÖÜ]");
                    
                    var infoAreaService = services.GetInfoAreaService("D1");
                    var create = infoAreaService.CreateCommand<INewCommand>();
                    
                    // The year comes from field 65 of the source record and the name part from the
                    // linked company's field 2, not from the listed rows.
                    create.BusinessObject = new Documents(base.Services)
                    {
                        Name = "Bonus" + string.Format("{0:yyyy}", businessobject.GetDate(65)) + "_Anlage_Angeschlossene_Betriebe_" + reg.Replace(FIBusinessObject.Get(2).ToString(), " ") + ".pdf"
                    };
                
                    // Creates the D1 record first so its Uid exists for SaveDocument and the link.
                    create.Execute();
                
                
                    documentService.SaveDocument(create.BusinessObject.Uid, result);
                
                    RecordUid documentLinkUid = DocumentsTools.CreateLink(Services, recordUid, create.BusinessObject.Uid);
                    IDocumentsService documentService2 = Services.Get<IDocumentsService>();
                
                    return documentService2.ToDocumentKey(create.BusinessObject.Uid);
                }
            }
            catch(Exception)
            {
                // Fallback key for D1 record "0", returned for any exception inside the try,
                // including the F7205 quote check.
                RecordUid recordUid = RecordUid.Parse("D1", "0");
                IDocumentsService documentService = Services.Get<IDocumentsService>();
                
                return documentService.ToDocumentKey(recordUid);
                
            }
        }
     
        /// <summary>
        /// Follows the same steps as CHZV_50Vers: it fills only the company header from the linked
        /// FI record. It uses a different template and stores the result with the suffix
        /// "_Anlage_Doppelter_Bonus_".
        /// </summary>
        public string CHDopQuartal(IChannelWriter writer, AppointmentRecordOptions options)
        { 
            if (options == null) throw new ArgumentNullException("options");
        
            IServiceLocator services = Services;
            try
            {
                if (options.X3Link == null || !options.X3Link.IsValid) {
                    throw new InvalidOperationException("X3 link is required!");
                }
            
                // Fixed D1 record holding this annex's PDF template.
                RecordUid templateUid = RecordUid.Parse("D1", "x000000030002E391");
                RecordUid recordUid = RecordUid.Parse(options.X3Link.InfoAreaId,options.X3Link.RecordId.ToString());
            
                var sourceInfoAreaService = services.GetInfoAreaService(options.X3Link.InfoAreaId);
                var read = sourceInfoAreaService.CreateCommand<IReadCommand>();
            
                read.RecordId = options.X3Link.RecordId;
                read.OutputFields.Add(new[]
                {
                    7045,
                    7040,
                    7039,
                    7038,
                    7037,
                    7036,
                    7035,
                    7021,
                    7020,
                    76,
                    75,
                    74,
                    65,
                    49,
                    48,
                    47,
                    23,
                    22,
                    21,
                    20,
                    5
                });

                // Only GetDate(65) from this read is used, for the year in the document name.
                IBusinessObject businessobject = read.Execute();
                
                var companyInfoArea = services.FromInfoArea("FI");
                var find = companyInfoArea.Select(2, 3, 7, 8, 10).LinkedTo(LinkTools.CreateLink(recordUid)).LimitTo(1);
                IFindResultsCollection CollectionBusinessObjects = find.Execute();
                // If no linked FI record is found and this is null, the Get calls below throw and
                // the catch returns the fallback key.
                IBusinessObject FIBusinessObject = CollectionBusinessObjects.FirstBusinessObjectOrDefault();
                
                Stream templateStream = new MemoryStream();
                
                IDocumentsService documentService = Services.Get<IDocumentsService>();
                documentService.LoadDocument(templateUid, templateStream);
 
                using (MemoryStream filledStream = new MemoryStream())
                {               
                    // Rewinds after LoadDocument so PdfReader reads the template from its start.
                    templateStream.Position = 0;
                    
                    iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(templateStream);
                    iTextSharp.text.pdf.PdfStamper pdfStamper = new iTextSharp.text.pdf.PdfStamper(reader, filledStream);
                    
                    iTextSharp.text.pdf.AcroFields pdfFormFields = pdfStamper.AcroFields;
                
                    pdfFormFields.SetField("Firma", FIBusinessObject.Get(2).ToString());
                    pdfFormFields.SetField("Straße", FIBusinessObject.Get(10).ToString());
                    pdfFormFields.SetField("HDLNummer", FIBusinessObject.Get(3).ToString());
                    // Zip and city share one field, joined by a single space.
                    pdfFormFields.SetField("PLZ_Ort", FIBusinessObject.Get(7).ToString() + " " + FIBusinessObject.Get(8).ToString());
                    
                    // Flattening must be set before Close writes the output into filledStream.
                    pdfStamper.FormFlattening = true;
                    pdfStamper.Close();
                

                    // Copies the bytes out of the closed filledStream into a readable stream at
                    // position 0.
                    MemoryStream result = new MemoryStream(filledStream.ToArray());
                    result.Position = 0;
                    
                    Regex reg = new Regex("[^a-zA-Z0-9 -_äöüÄÖÜ]");
                    
                    var infoAreaService = services.GetInfoAreaService("D1");
                    var create = infoAreaService.CreateCommand<INewCommand>();
                    
                    // Name pattern: "Bonus", four-digit year of field 65,
                    // "_Anlage_Doppelter_Bonus_", cleaned company name, ".pdf".
                    create.BusinessObject = new Documents(base.Services)
                    {
                        Name = "Bonus" + string.Format("{0:yyyy}", businessobject.GetDate(65)) + "_Anlage_Doppelter_Bonus_" + reg.Replace(FIBusinessObject.Get(2).ToString(), " ") + ".pdf"
                    };
                
                    // Creates the D1 record first so its Uid exists for SaveDocument and the link.
                    create.Execute();
                
                
                    // Stores the flattened PDF as the content of the new D1 record.
                    documentService.SaveDocument(create.BusinessObject.Uid, result);
                
                    // Links the new document to the source record.
                    RecordUid documentLinkUid = DocumentsTools.CreateLink(Services, recordUid, create.BusinessObject.Uid);
                    IDocumentsService documentService2 = Services.Get<IDocumentsService>();
                
                    return documentService2.ToDocumentKey(create.BusinessObject.Uid);
                }
            }
            catch(Exception)
            {
                // Fallback key for D1 record "0", returned instead of an error for any exception
                // inside the try.
                RecordUid recordUid = RecordUid.Parse("D1", "0");
                IDocumentsService documentService = Services.Get<IDocumentsService>();
                
                return documentService.ToDocumentKey(recordUid);
                
            }
        }
    }
}
