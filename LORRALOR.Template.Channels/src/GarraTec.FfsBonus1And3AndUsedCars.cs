/*
 * Fills a stored PDF form template with values from an X3 record and from one FI company record
 * linked to it, then stores the result as a new D1 document linked back to the X3 record. All
 * three public methods follow the same path: check the X3 link, read the X3 fields, query the
 * company, load the template into memory, set AcroFields with iTextSharp, flatten, create the D1
 * record, save the bytes under its Uid, link it and return its document key. They differ only in
 * template record, field set, extra text logic and file name infix. Any exception after the null
 * check is swallowed and turned into the document key of D1 record "0".
 */
using System;
using update.Web.Base.Contracts.Channels;


namespace LORRALOR.Template.Channels
{
    using update.Lib.Contracts.Services;
    using update.Crm.Contracts;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Extensions;
    using update.Lib.Extensions;
    using update.Crm.Lib;
    using update.Crm.Links;
    using System.IO;
    using update.Crm.Contracts.Services;
    using update.Crm.Contracts.Extensions;
    using update.Crm.Contracts.BusinessObjects;
using iTextSharp.text.pdf;
using System.Text.RegularExpressions;


    internal partial class GarraTec : update.Web.Channels.Channel
    {
        /// <summary>
        /// Builds the document from template record x0000000300000426, copying 4 company values and
        /// 51 X3 values into form fields of the same names, and returns the key of the new D1
        /// document (or the fallback key when anything inside the try fails).
        /// </summary>
        public string CHBonus3FFS(update.Web.Base.Contracts.Channels.IChannelWriter writer, AppointmentRecordOptions options)
        {
            // This check sits outside the try, so a null options object is the one failure that
            // reaches the caller as an exception instead of becoming the fallback key.
            if (options == null) throw new System.ArgumentNullException("options");
            var svcCrm = Services;

            try
            {
                // The exception thrown here is caught by the catch below, so a missing or invalid
                // X3 link ends in the D1 "0" key; the caller never sees this message.
                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }

                // Fixed template record in the documents info area; each of the three methods
                // points at a different template record here.
                var templateUid = RecordUid.Parse("D1", "x0000000300000426");
                // The X3 record's Uid is used twice later: to find the linked company and to link
                // the new document back to this record.
                var x3Uid = RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());


                // Reads the X3 record named by the link. Only the field numbers listed below are
                // requested, and the SetField calls further down read their values by the same
                // numbers.
                var srcInfoAreaServiceX3 = svcCrm.GetInfoAreaService(options.X3Link.InfoAreaId); // source info area service
                var readCommandX3 = srcInfoAreaServiceX3.CreateCommand<IReadCommand>();
                readCommandX3.RecordId = options.X3Link.RecordId;
                readCommandX3.OutputFields.Add(new int[]
                {
                    7045,//FM_Ort_Datum
                    7044,//teur5
                    7043,//teur4
                    7042,//ab5
                    7041,//ab4
                    7034,//Produktbonus
                    7033,//stufeproz5
                    7032,//stufeproz4
                    7031,//stufeteur5
                    7030,//stufeteur4
                    7028,//TST_partnernr
                    7027,//TST_plzort
                    7026,//Formulartext2
                    7025,//Formulartext1
                    7022,//FML_ProdText
                    7021,//TST_pb
                    7020,//TST_gb
                    7016,//TST_vp
                    7015,//versquotext3
                    7014,//versquotext2
                    7013,//teur3
                    7012,//teur2
                    7011,//teur1
                    7010,//ab1
                    7009,
                    7008,
                    7007,
                    7006,//Allgemein2
                    7004,//versquotext1
                    7000,//Allgemein
                    76,//stufeproz3
                    75,//stufeproz2
                    74,//stufeproz1
                    65,//gültigab
                    64,//gültigbis
                    63,//Produktquote
                    62,//versqou3
                    51,//versqou2
                    50,//versqou1
                    49,//stufeteur3
                    48,//stufeteur2
                    47,//stufeteur1
                    45,//Versbontext
                    42,//ab3
                    41,//ab2
                    40,//ab32
                    39,//ab22
                    38,//ab12
                    22,//TST_zahlung
                    21,//TST_bvart
                    20, //TST_herkunft
                    7052, //Produktanteil2
                    7053, //Produktbonus2
                    7049, //versstaff1
                    7050,//versstaff2
                    7051, //versstaff3
                    7056 //HF_Prod_ab
                });

                // inputBO holds the X3 values for all form fields and, through field 65, the year
                // used in the document name.
                var inputBO = readCommandX3.Execute();

                // Asks for FI fields 2, 3, 7, 8 and 10 of at most one company linked to the X3
                // record; these feed the four address fields and the file name.
                var companies = svcCrm.FromInfoArea("FI").Select(2, 3, 7, 8, 10)
                .LinkedTo(LinkTools.CreateLink(x3Uid)).LimitTo(1).Execute();


                // All company values below are read through this object; if no usable record comes
                // back, the resulting exception lands in the catch and the fallback key is
                // returned.
                IBusinessObject FIbusinessObject = companies.FirstBusinessObjectOrDefault();



                            // Holds the raw template PDF in memory; it is only read from, by the
                            // PdfReader below.
                            System.IO.Stream pdfInputStream = new System.IO.MemoryStream();
            
                            //get bonus pdf document
                            var docSvc = svcCrm.Get<IDocumentsService>();
                            // Loads the bytes of the template record into pdfInputStream.
                            docSvc.LoadDocument(templateUid, pdfInputStream);
            
                            // Receives the filled PDF written by the stamper; the using block
                            // disposes it once the method returns from inside.
                            using (System.IO.MemoryStream pdfOutputStream = new System.IO.MemoryStream())
                            {
                                //create object of the source document (our pdf template)
                                pdfInputStream.Position = 0;
                                // The rewind just above lets PdfReader parse the template from its
                                // first byte rather than from wherever LoadDocument left the
                                // stream position.
                                var documentSource = new iTextSharp.text.pdf.PdfReader(pdfInputStream);
                                // The stamper copies the template into pdfOutputStream with every
                                // change made through its AcroFields applied.
                                var stamper = new iTextSharp.text.pdf.PdfStamper(documentSource, pdfOutputStream);
                                // Fields are addressed by name; each SetField below writes one
                                // value into the field of that name in the template.
                                var form = stamper.AcroFields;
            
                                //Field Value from FI
                                form.SetField("Firma", FIbusinessObject.Get(2).ToString());
                                // Company address block: field 2 fills Firma (and later the file
                                // name), field 10 Straße and field 3 HDLNummer.
                                form.SetField("Straße", FIbusinessObject.Get(10).ToString());
                                form.SetField("HDLNummer", FIbusinessObject.Get(3).ToString());
                                // String plus char plus string yields one string, so postal code
                                // "12345" and town "Town" become "12345 Town".
                                form.SetField("PLZ_Ort", FIbusinessObject.Get(7).ToString() +  ' ' + FIbusinessObject.Get(8).ToString());

                                //Field Value from X3
                                form.SetField("FM_Ort_Datum", inputBO.Get(7045).ToString());
                                // From here on each X3 field number is copied as text into the
                                // form field whose name matches the comment next to that number in
                                // the read list above.
                                form.SetField("teur5", inputBO.Get(7044).ToString());
                                form.SetField("teur4", inputBO.Get(7043).ToString());
                                form.SetField("ab5", inputBO.Get(7042).ToString());
                                form.SetField("ab4", inputBO.Get(7041).ToString());
                                form.SetField("Produktbonus", inputBO.Get(7034).ToString());
                                form.SetField("stufeproz5", inputBO.Get(7033).ToString());
                                form.SetField("stufeproz4", inputBO.Get(7032).ToString());
                                form.SetField("stufeteur5", inputBO.Get(7031).ToString());
                                form.SetField("stufeteur4", inputBO.Get(7030).ToString());
                                form.SetField("TST_partnernr", inputBO.Get(7028).ToString());
                                form.SetField("TST_plzort", inputBO.Get(7027).ToString());
                                form.SetField("Formulartext2", inputBO.Get(7026).ToString());
                                form.SetField("Formulartext1", inputBO.Get(7025).ToString());
                                form.SetField("FML_ProdText", inputBO.Get(7022).ToString());
                                // These three fields, and 22, 21 and 20 further down, go through
                                // GetCatalogText rather than Get.
                                form.SetField("TST_pb", inputBO.GetCatalogText(7021).ToString());
                                form.SetField("TST_gb", inputBO.GetCatalogText(7020).ToString());
                                form.SetField("TST_vp", inputBO.GetCatalogText(7016).ToString());
                                form.SetField("versquotext3", inputBO.Get(7015).ToString());
                                form.SetField("versquotext2", inputBO.Get(7014).ToString());
                                form.SetField("teur3", inputBO.Get(7013).ToString());
                                form.SetField("teur2", inputBO.Get(7012).ToString());
                                form.SetField("teur1", inputBO.Get(7011).ToString());
                                form.SetField("ab1", inputBO.Get(7010).ToString());
                                form.SetField("Allgemein2", inputBO.Get(7006).ToString());
                                form.SetField("versquotext1", inputBO.Get(7004).ToString());
                                form.SetField("Allgemein", inputBO.Get(7000).ToString());
                                // The low-numbered fields (74 to 76, 62 to 65, 38 to 51) are
                                // written the same way as the 70xx ones; order of SetField calls
                                // does not matter.
                                form.SetField("stufeproz3", inputBO.Get(76).ToString());
                                form.SetField("stufeproz2", inputBO.Get(75).ToString());
                                form.SetField("stufeproz1", inputBO.Get(74).ToString());
                                // Field 65 is written here as text and is also read as a date
                                // further down to get the year for the document name.
                                form.SetField("gültigab", inputBO.Get(65).ToString());
                                form.SetField("gültigbis", inputBO.Get(64).ToString());
                                form.SetField("Produktquote", inputBO.Get(63).ToString());
                                form.SetField("versqou3", inputBO.Get(62).ToString());
                                form.SetField("versqou2", inputBO.Get(51).ToString());
                                form.SetField("versqou1", inputBO.Get(50).ToString());
                                form.SetField("stufeteur3", inputBO.Get(49).ToString());
                                form.SetField("stufeteur2", inputBO.Get(48).ToString());
                                form.SetField("stufeteur1", inputBO.Get(47).ToString());
                                form.SetField("Versbontext", inputBO.Get(45).ToString());
                                form.SetField("ab3", inputBO.Get(42).ToString());
                                form.SetField("ab2", inputBO.Get(41).ToString());
                                form.SetField("ab32", inputBO.Get(40).ToString());
                                form.SetField("ab22", inputBO.Get(39).ToString());
                                form.SetField("ab12", inputBO.Get(38).ToString());
                                form.SetField("TST_zahlung", inputBO.GetCatalogText(22).ToString());
                                form.SetField("TST_bvart", inputBO.GetCatalogText(21).ToString());
                                form.SetField("TST_herkunft", inputBO.GetCatalogText(20).ToString());
                                // The last six fields match the last six numbers of the read list.
                                form.SetField("Produktanteil2", inputBO.Get(7052).ToString());
                                form.SetField("Produktbonus2", inputBO.Get(7053).ToString());
                                form.SetField("versstaff1", inputBO.Get(7049).ToString());
                                form.SetField("versstaff2", inputBO.Get(7050).ToString());
                                form.SetField("versstaff3", inputBO.Get(7051).ToString());
                                form.SetField("HF_Prod_ab", inputBO.Get(7056).ToString());
                                
                                // Flattening turns the filled fields into fixed page content, so
                                // the saved PDF no longer has editable fields; it must be set
                                // before Close.
                                stamper.FormFlattening = true;
                                // Close writes the finished PDF into pdfOutputStream and, with
                                // iTextSharp's default settings, also closes that stream.
                                stamper.Close();
            
                                // ToArray still works on a closed MemoryStream, so the bytes are
                                // copied into a fresh readable stream for SaveDocument.
                                System.IO.MemoryStream outputDocument = new System.IO.MemoryStream(pdfOutputStream.ToArray());
                                outputDocument.Position = 0; //reset stream position
            
            
                                //Create Document as Object
                                var rgx = new Regex("[^a-zA-Z0-9 _äöüÄÖÜ-]");
                                var infoAreaServiceDocuments = svcCrm.GetInfoAreaService("D1");
                                var newCommandDocuments = infoAreaServiceDocuments.CreateCommand<INewCommand>();
                                // The name is "Bonus", the four-digit year of date field 65,
                                // "_3_FFS_", then the company name in which the regex above
                                // replaces each character other than ASCII letters, digits, space,
                                // underscore, hyphen and äöüÄÖÜ with a space; "Meier & Co."
                                // becomes "Meier   Co " before ".pdf" is appended.
                                newCommandDocuments.BusinessObject = new update.Crm.BusinessObjects.Documents(svcCrm)
                                {
                                    Name = "Bonus"+ string.Format("{0:yyyy}", inputBO.GetDate(65))  +"_3_FFS_" + rgx.Replace(FIbusinessObject.Get(2).ToString(), " ") + ".pdf", //document name
                                };
                                // Creating the record first gives it the Uid under which the PDF
                                // bytes are stored next.
                                newCommandDocuments.Execute();
            
                                // Stores the flattened PDF as the content of the just created
                                // document record.
                                docSvc.SaveDocument(newCommandDocuments.BusinessObject.Uid, outputDocument);
                                // Links the new document to the X3 record the data came from.
                                var linkDoc = DocumentsTools.CreateLink(svcCrm, x3Uid, (RecordId)newCommandDocuments.BusinessObject.Uid);

                                var docsSvc = svcCrm.Get<IDocumentsService>();
                                // The returned key identifies the newly created document.
                                return docsSvc.ToDocumentKey(newCommandDocuments.BusinessObject.Uid);
                            }
            }
            catch (Exception exc)
            {
                                // Any exception inside the try, including the missing-link case,
                                // ends here and yields the key of D1 record "0" instead of an
                                // error.
                                RecordUid templateUidex = RecordUid.Parse("D1", "0");

                var docSvcex = svcCrm.Get<IDocumentsService>();
                return docSvcex.ToDocumentKey(templateUidex);
            }
        }

        /// <summary>
        /// Same pipeline as CHBonus3FFS with template record x00000003000003c1, plus a computed
        /// year field, an introduction text chosen by a flag and a list of attachments built from
        /// seven flag fields.
        /// </summary>
        public string CHBonus1FFS(update.Web.Base.Contracts.Channels.IChannelWriter writer, AppointmentRecordOptions options)
        {
            if (options == null) throw new System.ArgumentNullException("options");
            var svcCrm = Services;

            try
            {
                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }

                // Template record used only by this method.
                var templateUid = RecordUid.Parse("D1", "x00000003000003c1");
                var x3Uid = RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());


                var srcInfoAreaServiceX3 = svcCrm.GetInfoAreaService(options.X3Link.InfoAreaId); // source info area service
                var readCommandX3 = srcInfoAreaServiceX3.CreateCommand<IReadCommand>();
                readCommandX3.RecordId = options.X3Link.RecordId;
                // Besides the values copied to the form, this list brings in the flag fields 7047,
                // 7087, 7088, 88, 7089, 7084 and 7059 that drive the introduction and attachment
                // texts below.
                readCommandX3.OutputFields.Add(new int[]
                {
                    7047,
                    7087,
                    7088,
                    88,//Loyalitätsbonus
                    7089,
                    7084,//HF_SUB_Plus50
                    7059,//HF_STBO
                    7016,
                    7081,//HF_SUB
                    7045,//FM_Ort_Datum
                    7044,//teur5
                    7043,//teur4
                    7042,//ab5
                    7041,//ab4
                    7033,//stufeproz5
                    7032,//stufeproz4
                    7031,//stufeteur5
                    7030,//stufeteur4
                    7028,//TST_partnernr
                    7027,//TST_plzort
                    7021,//TST_pb
                    7020,//TST_gb
                    7016,//TST_vp
                    7013,//teur3
                    7012,//teur2
                    7011,//teur1
                    7010,//ab1
                    7006,//Allgemein2
                    7000,//Allgemein
                    76,//stufeproz3
                    75,//stufeproz2
                    74,//stufeproz1
                    65,//gültigab
                    64,//gültigbis
                    49,//stufeteur3
                    48,//stufeteur2
                    47,//stufeteur1
                    42,//ab3
                    41,//ab2
                    22,//TST_zahlung
                    21,//TST_bvart
                    20 //TST_herkunft
                });

                // inputBO supplies the plain values, the two dates for the year and the flag
                // fields.
                var inputBO = readCommandX3.Execute();

                var companies = svcCrm.FromInfoArea("FI").Select(2, 3, 7, 8, 10)
                .LinkedTo(LinkTools.CreateLink(x3Uid)).LimitTo(1).Execute();


                IBusinessObject FIbusinessObject = companies.FirstBusinessObjectOrDefault();



                            System.IO.Stream pdfInputStream = new System.IO.MemoryStream();
            
                            //get bonus pdf document
                            var docSvc = svcCrm.Get<IDocumentsService>();
                            // Template bytes are loaded and rewound exactly as in CHBonus3FFS.
                            docSvc.LoadDocument(templateUid, pdfInputStream);
            
                            using (System.IO.MemoryStream pdfOutputStream = new System.IO.MemoryStream())
                            {
                                //create object of the source document (our pdf template)
                                pdfInputStream.Position = 0;
                                var documentSource = new iTextSharp.text.pdf.PdfReader(pdfInputStream);
                                var stamper = new iTextSharp.text.pdf.PdfStamper(documentSource, pdfOutputStream);
                                var form = stamper.AcroFields;
            
                                //Field Value from FI
                                form.SetField("Firma", FIbusinessObject.Get(2).ToString());
                                form.SetField("Straße", FIbusinessObject.Get(10).ToString());
                                form.SetField("HDLNummer", FIbusinessObject.Get(3).ToString());
                                form.SetField("PLZ_Ort", FIbusinessObject.Get(7).ToString() +  ' ' + FIbusinessObject.Get(8).ToString());

                                // The years of the valid-from date (field 65) and valid-to date
                                // (field 64) build the text for Jahr.
                                int year1 = inputBO.GetDate(65).Year;
                                int year2 = inputBO.GetDate(64).Year;
                                string year = year1.ToString();
                                // Two years appear only when the to-year is later: 2030 and 2031
                                // give "2030/2031"; equal years, or a to-year earlier than the
                                // from-year, give just "2030".
                                if (year1 < year2)
                                    year = year1 + "/" + year2;

                                // The same year text is reused inside the attachment paragraph
                                // below.
                                form.SetField("Jahr", year);
            
                                //Field Value from X3
                                form.SetField("FM_Ort_Datum", inputBO.Get(7045).ToString());
                                form.SetField("teur5", inputBO.Get(7044).ToString());
                                form.SetField("teur4", inputBO.Get(7043).ToString());
                                form.SetField("ab5", inputBO.Get(7042).ToString());
                                form.SetField("ab4", inputBO.Get(7041).ToString());
                                form.SetField("stufeproz5", inputBO.Get(7033).ToString());
                                form.SetField("stufeproz4", inputBO.Get(7032).ToString());
                                form.SetField("stufeteur5", inputBO.Get(7031).ToString());
                                form.SetField("stufeteur4", inputBO.Get(7030).ToString());
                                form.SetField("TST_partnernr", inputBO.Get(7028).ToString());
                                form.SetField("TST_plzort", inputBO.Get(7027).ToString());
                                form.SetField("TST_pb", inputBO.GetCatalogText(7021).ToString());
                                form.SetField("TST_gb", inputBO.GetCatalogText(7020).ToString());
                                form.SetField("TST_vp", inputBO.GetCatalogText(7016).ToString());
                                form.SetField("teur3", inputBO.Get(7013).ToString());
                                form.SetField("teur2", inputBO.Get(7012).ToString());
                                form.SetField("teur1", inputBO.Get(7011).ToString());
                                form.SetField("ab1", inputBO.Get(7010).ToString());
                                form.SetField("Allgemein2", inputBO.Get(7006).ToString());
                                form.SetField("Allgemein", inputBO.Get(7000).ToString());
                                form.SetField("stufeproz3", inputBO.Get(76).ToString());
                                form.SetField("stufeproz2", inputBO.Get(75).ToString());
                                form.SetField("stufeproz1", inputBO.Get(74).ToString());
                                form.SetField("gültigab", inputBO.Get(65).ToString());
                                form.SetField("gültigbis", inputBO.Get(64).ToString());
                                form.SetField("stufeteur3", inputBO.Get(49).ToString());
                                form.SetField("stufeteur2", inputBO.Get(48).ToString());
                                form.SetField("stufeteur1", inputBO.Get(47).ToString());
                                form.SetField("ab3", inputBO.Get(42).ToString());
                                form.SetField("ab2", inputBO.Get(41).ToString());
                                form.SetField("TST_zahlung", inputBO.GetCatalogText(22).ToString());
                                form.SetField("TST_bvart", inputBO.GetCatalogText(21).ToString());
                                form.SetField("TST_herkunft", inputBO.GetCatalogText(20).ToString());
                                // Field 7081 fills HF_SUB_Text.
                                form.SetField("HF_SUB_Text", inputBO.Get(7081).ToString());
                                
                                // Two variants of the introduction; the first also mentions the
                                // businesses listed in the attachment, the second does not.
                                string text1Allg = @"durch den Händler und dessen in der Anlage Angeschlossene Betriebe aufgeführten Betriebe an die LORRALOR/ALD LF vermittelten Finanzierungs- und Leasingverträge nachfolgende Boni. Zum besseren Verständnis werden zunächst die zentralen Begriffe der Vereinbarung erläutert und anschließend die Voraussetzungen zur Erreichung der Boni beschrieben.";
                                string text2Allg = @"durch den Händler an die LORRALOR/ALD LF vermittelten Finanzierungs- und Leasingverträge nachfolgende Boni. Zum besseren Verständnis werden zunächst die zentralen Begriffe der Vereinbarung erläutert und anschließend die Voraussetzungen zur Erreichung der Boni beschrieben.";
                                // Only the exact string "J" selects the first variant; any other
                                // value of field 7089, including empty, selects the second.
                                if (inputBO.Get(7089).ToString() == "J")
                                form.SetField("EinleitungBonus", text1Allg);
                                else
                                form.SetField("EinleitungBonus", text2Allg);

                                // Stays "- Keine Anlagen" unless at least one of the seven flags
                                // checked next equals "J".
                                string text = "- Keine Anlagen";
                                // The outer test checks the same seven flags as the inner ifs, so
                                // whenever it passes at least one attachment line is added.
                                if (inputBO.Get(7059).ToString() == "J" || inputBO.Get(7084).ToString() == "J" || inputBO.Get(7088).ToString() == "J" || inputBO.Get(88).ToString() == "J" || inputBO.Get(7087).ToString() == "J" || inputBO.Get(7047).ToString() == "J" || inputBO.Get(7089).ToString() == "J")
                                {
                                    // Each line is appended with a leading newline, so the text
                                    // starts with a line break; with 7059 and 88 set to "J" it
                                    // reads newline, "- Anlage Steigerungsbonus", newline, "-
                                    // Anlage Loyalitätsbonus", then the closing paragraph.
                                    text = "";
                                    if (inputBO.Get(7059).ToString() == "J")
                                        text = text + System.Environment.NewLine + "- Anlage Steigerungsbonus";
                                    if (inputBO.Get(7084).ToString() == "J")
                                        text = text + System.Environment.NewLine + "- Anlage Plus 50% Versicherungsprovision";
                                    if (inputBO.Get(7088).ToString() == "J")
                                        text = text + System.Environment.NewLine + "- Anlage JuhuAuto";
                                    if (inputBO.Get(88).ToString() == "J")
                                        text = text + System.Environment.NewLine + "- Anlage Loyalitätsbonus";
                                    if (inputBO.Get(7087).ToString() == "J")
                                        text = text + System.Environment.NewLine + "- Anlage Doppelter Bonus";
                                    if (inputBO.Get(7047).ToString() == "J")
                                        text = text + System.Environment.NewLine + "- Anlage Remarketing";
                                        // This check is independent of the one for 7047 above it;
                                        // each if governs only the single statement that follows
                                        // it.
                                        if (inputBO.Get(7089).ToString() == "J")
                                        text = text + System.Environment.NewLine + "- Anlage Angeschlossene Betriebe";
                                    // After a blank line, adds the paragraph that makes the listed
                                    // attachments part of the agreement, naming the year text
                                    // three times.
                                    text = text + System.Environment.NewLine + System.Environment.NewLine + "Die jeweilige vorstehend aufgeführte Anlage ist Bestandteil dieser Bonusvereinbarung " + year + ". Sofern Regelungen in einer der Anlagen Regelungen dieser Bonusvereinbarung " + year + " widersprechen, gehen die Regelungen der Anlage den Regelungen dieser Bonusvereinbarung " + year + " vor.";
                                }
                                // Writes either the no-attachments line or the built list into the
                                // Anlagen field.
                                form.SetField("Anlagen", text);
                                // Flattening, closing and copying the output follow the same order
                                // and reasons as in CHBonus3FFS.
                                stamper.FormFlattening = true;
                                stamper.Close();
            
                                System.IO.MemoryStream outputDocument = new System.IO.MemoryStream(pdfOutputStream.ToArray());
                                outputDocument.Position = 0; //reset stream position
            
            
                                //Create Document as Object
                                var rgx = new Regex("[^a-zA-Z0-9 _äöüÄÖÜ-]");
                                var infoAreaServiceDocuments = svcCrm.GetInfoAreaService("D1");
                                var newCommandDocuments = infoAreaServiceDocuments.CreateCommand<INewCommand>();
                                // Name built as in CHBonus3FFS with the same regex cleaning, but
                                // with the infix "_1_" followed by another fixed word.
                                newCommandDocuments.BusinessObject = new update.Crm.BusinessObjects.Documents(svcCrm)
                                {
                                    Name = "Bonus" + string.Format("{0:yyyy}", inputBO.GetDate(65)) + "_1_Subaru_" + rgx.Replace(FIbusinessObject.Get(2).ToString(), " ")  + ".pdf", //document name
                                };
                                newCommandDocuments.Execute();
            
                                // The new document record gets the flattened PDF, is linked to the
                                // X3 record and its key is returned.
                                docSvc.SaveDocument(newCommandDocuments.BusinessObject.Uid, outputDocument);
                                var linkDoc = DocumentsTools.CreateLink(svcCrm, x3Uid, (RecordId)newCommandDocuments.BusinessObject.Uid);

                                var docsSvc = svcCrm.Get<IDocumentsService>();
                                return docsSvc.ToDocumentKey(newCommandDocuments.BusinessObject.Uid);
                            }
            }
            catch (Exception exc)
            {
                                // Same fallback as in CHBonus3FFS: every caught exception returns
                                // the key of D1 record "0".
                                RecordUid templateUidex = RecordUid.Parse("D1", "0");

                var docSvcex = svcCrm.Get<IDocumentsService>();
                return docSvcex.ToDocumentKey(templateUidex);
            }
        }

        /// <summary>
        /// Same pipeline with template record x000000030001cf86, a different X3 field set including
        /// the six HF_Stufe values, and "_GWBonus_" in the file name.
        /// </summary>
        public string CHFFSGWBonus(update.Web.Base.Contracts.Channels.IChannelWriter writer, AppointmentRecordOptions options)
        {
            if (options == null) throw new System.ArgumentNullException("options");
            var svcCrm = Services;

            try
            {
                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }

                // Template record used only by this method.
                var templateUid = RecordUid.Parse("D1", "x000000030001cf86");
                var x3Uid = RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());


                var srcInfoAreaServiceX3 = svcCrm.GetInfoAreaService(options.X3Link.InfoAreaId); // source info area service
                var readCommandX3 = srcInfoAreaServiceX3.CreateCommand<IReadCommand>();
                readCommandX3.RecordId = options.X3Link.RecordId;
                // Fields 7035 to 7040 feed the HF_Stufe fields and field 5 feeds TST_laufnr; 22
                // and 20 are read as catalog text below.
                readCommandX3.OutputFields.Add(new int[]
                {
                    7045,//FM_Ort_Datum
                    7040,
                    7039,
                    7038,
                    7037,
                    7036,
                    7035,
                    7021,//TST_pb
                    7020,//TST_gb
                    76,//stufeproz3
                    75,//stufeproz2
                    74,//stufeproz1
                    65,//gültigab
                    49,//stufeteur3
                    48,//stufeteur2
                    47,//stufeteur1
                    23,//TST_vp
                    22,
                    21,//TST_bvart
                    20,
                    5
                });

                var inputBO = readCommandX3.Execute();

                var companies = svcCrm.FromInfoArea("FI").Select(2, 3, 7, 8, 10)
                .LinkedTo(LinkTools.CreateLink(x3Uid)).LimitTo(1).Execute();


                IBusinessObject FIbusinessObject = companies.FirstBusinessObjectOrDefault();



                            System.IO.Stream pdfInputStream = new System.IO.MemoryStream();
            
                            //get bonus pdf document
                            var docSvc = svcCrm.Get<IDocumentsService>();
                            docSvc.LoadDocument(templateUid, pdfInputStream);
            
                            using (System.IO.MemoryStream pdfOutputStream = new System.IO.MemoryStream())
                            {
                                //create object of the source document (our pdf template)
                                pdfInputStream.Position = 0;
                                var documentSource = new iTextSharp.text.pdf.PdfReader(pdfInputStream);
                                var stamper = new iTextSharp.text.pdf.PdfStamper(documentSource, pdfOutputStream);
                                var form = stamper.AcroFields;
            
                                //Field Value from FI
                                form.SetField("Firma", FIbusinessObject.Get(2).ToString());
                                form.SetField("Straße", FIbusinessObject.Get(10).ToString());
                                form.SetField("HDLNummer", FIbusinessObject.Get(3).ToString());
                                form.SetField("PLZ_Ort", FIbusinessObject.Get(7).ToString() +  ' ' + FIbusinessObject.Get(8).ToString());

                                //Field Value from X3
                                form.SetField("FM_Ort_Datum", inputBO.Get(7045).ToString());
                                // Fields 7040 down to 7035 fill the three "_200" and the three
                                // "_100" step fields, in that order.
                                form.SetField("HF_Stufe3_200", inputBO.Get(7040).ToString());
                                form.SetField("HF_Stufe2_200", inputBO.Get(7039).ToString());
                                form.SetField("HF_Stufe1_200", inputBO.Get(7038).ToString());
                                form.SetField("HF_Stufe3_100", inputBO.Get(7037).ToString());
                                form.SetField("HF_Stufe2_100", inputBO.Get(7036).ToString());
                                form.SetField("HF_Stufe1_100", inputBO.Get(7035).ToString());
                                form.SetField("TST_pb", inputBO.GetCatalogText(7021).ToString());
                                form.SetField("TST_gb", inputBO.GetCatalogText(7020).ToString());
                                form.SetField("gültigab", inputBO.Get(65).ToString());
                                form.SetField("stufeproz3", inputBO.Get(76).ToString());
                                form.SetField("stufeproz2", inputBO.Get(75).ToString());
                                form.SetField("stufeproz1", inputBO.Get(74).ToString());
                                form.SetField("stufeteur3", inputBO.Get(49).ToString());
                                form.SetField("stufeteur2", inputBO.Get(48).ToString());
                                form.SetField("stufeteur1", inputBO.Get(47).ToString());
                                // Here TST_vp comes from catalog field 23, while CHBonus3FFS and
                                // CHBonus1FFS fill it from field 7016.
                                form.SetField("TST_vp", inputBO.GetCatalogText(23).ToString());
                                form.SetField("TST_zahlung", inputBO.GetCatalogText(22).ToString());
                                form.SetField("TST_bvart", inputBO.GetCatalogText(21).ToString());
                                form.SetField("TST_herkunft", inputBO.GetCatalogText(20).ToString());
                                // Field 5 is written as plain text into TST_laufnr.
                                form.SetField("TST_laufnr", inputBO.Get(5).ToString());
                                
                                // Flattening and closing must come before the bytes are taken from
                                // pdfOutputStream, as in the other two methods.
                                stamper.FormFlattening = true;
                                stamper.Close();
            
                                System.IO.MemoryStream outputDocument = new System.IO.MemoryStream(pdfOutputStream.ToArray());
                                outputDocument.Position = 0; //reset stream position
            
            
                                //Create Document as Object
                                var rgx = new Regex("[^a-zA-Z0-9 _äöüÄÖÜ-]");
                                var infoAreaServiceDocuments = svcCrm.GetInfoAreaService("D1");
                                var newCommandDocuments = infoAreaServiceDocuments.CreateCommand<INewCommand>();
                                // The document name uses the year of field 65, the infix
                                // "_GWBonus_" and the regex-cleaned company name.
                                newCommandDocuments.BusinessObject = new update.Crm.BusinessObjects.Documents(svcCrm)
                                {
                                    Name = "Bonus"+ string.Format("{0:yyyy}", inputBO.GetDate(65))  +"_GWBonus_" + rgx.Replace(FIbusinessObject.Get(2).ToString(), " ") + ".pdf", //document name
                                };
                                newCommandDocuments.Execute();
            
                                // Stores the PDF, links it to the X3 record and returns the new
                                // document's key, as in the other two methods.
                                docSvc.SaveDocument(newCommandDocuments.BusinessObject.Uid, outputDocument);
                                var linkDoc = DocumentsTools.CreateLink(svcCrm, x3Uid, (RecordId)newCommandDocuments.BusinessObject.Uid);

                                var docsSvc = svcCrm.Get<IDocumentsService>();
                                return docsSvc.ToDocumentKey(newCommandDocuments.BusinessObject.Uid);
                            }
            }
            catch (Exception exc)
            {
                                // Every exception caught here returns the key of D1 record "0".
                                RecordUid templateUidex = RecordUid.Parse("D1", "0");

                var docSvcex = svcCrm.Get<IDocumentsService>();
                return docSvcex.ToDocumentKey(templateUidex);
            }
        }
    }
}
