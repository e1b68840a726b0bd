/*
 * Each public method turns a stored PDF form into a filled document for the record that
 * options.X3Link points to. Each one checks the link and reads fields from that record. It then
 * finds one FI record linked to it and loads a fixed template from info area D1. iTextSharp stamps
 * the values into the template and flattens it. The result is saved as a new D1 document, linked
 * back to the source record, and the method returns its document key. The methods share no state
 * beyond the Services locator. A failure inside the try blocks does not reach the caller; the
 * methods return a key for D1 record "0" instead.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using update.Web.Base.Contracts.Channels;
using update.Web.Channels;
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
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using iTextSharp.text.pdf;



namespace LORRALOR.Template.Channels
{
    internal partial class GarraTec : Channel
    {
        /// <summary>
        /// Builds the JuhuAuto attachment from the template and stamps it with the FI record's
        /// company, street, number and postcode/city. The document is named from the year of field
        /// 65 and the cleaned company name.
        /// </summary>
        public string CHAnlageJuhuAuto(IChannelWriter writer, AppointmentRecordOptions options)
        {
            // This check sits outside the try, so a null options reaches the caller as an
            // exception instead of being turned into the fallback key.
            if (options == null) throw new ArgumentNullException("options");

            IServiceLocator sl = Services;
            try
            {

                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    // This is thrown inside the try, so the catch below swallows it and the caller
                    // gets the fallback key rather than this exception.
                    throw new InvalidOperationException("X3 link is required!");
                }

                // This is the fixed D1 record that holds this method's PDF template; each of the
                // three methods loads its own template id.
                var TemplateRid = RecordUid.Parse("D1", "x000000030002E390");

                // The source record's uid is used twice: to find the linked FI record and to link
                // the finished document back to it.
                var actionRes = RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());

                var actionService = sl.GetInfoAreaService(options.X3Link.InfoAreaId);

                //Daten zu Notiz
                var readCommAction = actionService.CreateCommand<IReadCommand>();
                readCommAction.RecordId = options.X3Link.RecordId;
                readCommAction.OutputFields.Add(new[]
                                                    {
                                                        7045, //Datum Lftext
                                                        7040, //Verein
                                                        7039, //Straße
                                                        7038, //PLZ
                                                        7037, //Ort
                                                        7036, //Kontoverbindung
                                                        7035, //Kontoinhaber
                                                        7021, //PB
                                                        7020, //GB	
                                                        76, //Zusatzstufe Faktor
                                                        75, //2von3 Faktor
                                                        74, //1von3 Faktor
                                                        65, //gültig ab
                                                        49, //teur3
                                                        48, //teur2	
                                                        47, //teur1
                                                        23, //ZL
                                                        22, //DEZ
                                                        21, //BVA
                                                        20, //piklist_bonherk_20
                                                        5 //Firmiert als
                                                    }
                    );
                // Of the fields read here, this method later uses only field 65, through GetDate,
                // for the year in the document name.
                var resultAction = readCommAction.Execute();

                // Hole BN
                var service = sl.FromInfoArea("FI");

                // Asks FI for fields 2, 3, 7, 8 and 10 of records linked to the source record,
                // keeping at most one.
                var find = service.Select(2, 3, 7, 8, 10).LinkedTo(LinkTools.CreateLink(actionRes)).LimitTo(1);

                var bN = find.Execute();

                // This is null when no FI record is linked; the first BNBO.Get below then throws,
                // and the catch returns the fallback key.
                IBusinessObject BNBO = bN.FirstBusinessObjectOrDefault();

                Stream txtTemplate = new MemoryStream();
                var docService = sl.Get<IDocumentsService>();
                // LoadDocument writes the template bytes into txtTemplate, which PdfReader reads
                // below.
                docService.LoadDocument(TemplateRid, txtTemplate);

                using (MemoryStream output = new MemoryStream())
                {
                    // Rewinds after LoadDocument so that PdfReader starts at the first template
                    // byte.
                    txtTemplate.Position = 0;
                    iTextSharp.text.pdf.PdfReader pdfReader = new PdfReader(txtTemplate);
                    // The stamper writes a copy of the template into output with the field values
                    // applied; the copy is complete only after Close.
                    PdfStamper pdfStamper = new PdfStamper(pdfReader, output);
                    AcroFields pdfFormFields = pdfStamper.AcroFields;

                    // The names must match the template's form field names; AcroFields.SetField
                    // returns false and fills nothing when a name is absent. FI field 2 gives the
                    // company, 10 the street and 3 the number.
                    pdfFormFields.SetField("Firma", BNBO.Get(2).ToString());
                    pdfFormFields.SetField("Straße", BNBO.Get(10).ToString());
                    pdfFormFields.SetField("HDLNummer", BNBO.Get(3).ToString());
                    // FI fields 7 and 8 are joined by one space; for example, 12345 and Bonn give
                    // "12345 Bonn".
                    pdfFormFields.SetField("PLZ_Ort", BNBO.Get(7).ToString() + " " + BNBO.Get(8).ToString());

                    // This must be set before Close; it turns the filled fields into fixed page
                    // content, so the saved PDF is no longer an editable form.
                    pdfStamper.FormFlattening = true;
                    // Close writes the finished PDF into output and, by iTextSharp's default, also
                    // closes output.
                    pdfStamper.Close();


                    // ToArray still works on a closed MemoryStream, so the bytes are copied into a
                    // fresh stream that SaveDocument can read.
                    MemoryStream documentStream = new MemoryStream(output.ToArray());
                    documentStream.Position = 0;

                    // Matches every character that is not an ASCII letter, digit, space,
                    // underscore, hyphen or German umlaut; ß is not in the set. Replace turns each
                    // match into one space, so "Auto & Co." becomes "Auto   Co " (three spaces
                    // inside, one at the end).
                    Regex rgx = new Regex("[^a-zA-Z0-9 _äöüÄÖÜ-]");


                    var infoAreaService = sl.GetInfoAreaService("D1");
                    var reco = infoAreaService.CreateCommand<INewCommand>();
                    // The name is "Bonus", then the four-digit year of field 65, then
                    // "_Anlage_JuhuAuto_", the cleaned company name and ".pdf". With the example
                    // above it ends in "_Anlage_JuhuAuto_Auto   Co .pdf".
                    reco.BusinessObject = new Documents(sl)
                    {
                        Name = "Bonus" + string.Format("{0:yyyy}", resultAction.GetDate(65)) + "_Anlage_JuhuAuto_" + rgx.Replace(BNBO.Get(2).ToString(), " ") + ".pdf"
                    };

                    // The D1 record is created first because SaveDocument and CreateLink below
                    // both need its Uid.
                    reco.Execute();

                    docService.SaveDocument(reco.BusinessObject.Uid, documentStream);

                    // Links the new document to the source record from X3Link.
                    var link = DocumentsTools.CreateLink(sl, actionRes, reco.BusinessObject.Uid);

                    var bo = sl.Get<IDocumentsService>();

                    // The documents service turns the new record's uid into the string key that
                    // callers receive.
                    return bo.ToDocumentKey(reco.BusinessObject.Uid);

                }



            }
            catch (Exception)
            {
                // Every exception from the try ends here, including a missing link, a missing FI
                // record or a failed PDF step. The exception is dropped, and the caller gets the
                // key for record id "0" in D1.
                RecordUid result = RecordUid.Parse("D1","0");

                var bo = sl.Get<IDocumentsService>();

                return bo.ToDocumentKey(result);
            }
        }

        /// <summary>
        /// Follows the same steps as CHAnlageJuhuAuto and differs only in the template record id
        /// and the "_Anlage_Remarketing_" part of the name. Edits to the shared steps therefore
        /// belong in both methods.
        /// </summary>
        public string CHAnlageRemarketing(IChannelWriter writer, AppointmentRecordOptions options)
        {
            // A null options escapes the try and is thrown to the caller.
            if (options == null) throw new ArgumentNullException("options");

            IServiceLocator sl = Services;
            try
            {

                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    // This is caught by the catch at the end of the method and becomes the
                    // fallback key.
                    throw new InvalidOperationException("X3 link is required!");
                }

                // This template must contain the fields Firma, Straße, HDLNummer and PLZ_Ort for
                // the four SetField calls below to fill anything.
                var TemplateRid = RecordUid.Parse("D1", "x000000030002E3E9");


                var actionRes = RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());

                var actionService = sl.GetInfoAreaService(options.X3Link.InfoAreaId);

                //Daten zu Notiz
                var readCommAction = actionService.CreateCommand<IReadCommand>();
                readCommAction.RecordId = options.X3Link.RecordId;
                readCommAction.OutputFields.Add(new[]
                                                    {
                                                        7045, //Datum Lftext
                                                        7040, //Verein
                                                        7039, //Straße
                                                        7038, //PLZ
                                                        7037, //Ort
                                                        7036, //Kontoverbindung
                                                        7035, //Kontoinhaber
                                                        7021, //PB
                                                        7020, //GB	
                                                        76, //Zusatzstufe Faktor
                                                        75, //2von3 Faktor
                                                        74, //1von3 Faktor
                                                        65, //gültig ab
                                                        49, //teur3
                                                        48, //teur2	
                                                        47, //teur1
                                                        23, //ZL
                                                        22, //DEZ
                                                        21, //BVA
                                                        20, //piklist_bonherk_20
                                                        5 //Firmiert als
                                                    }
                    );
                // Field 65 of this read supplies the year in the document name.
                var resultAction = readCommAction.Execute();

                // Hole BN
                var service = sl.FromInfoArea("FI");

                var find = service.Select(2, 3, 7, 8, 10).LinkedTo(LinkTools.CreateLink(actionRes)).LimitTo(1);

                var bN = find.Execute();

                // A source record without a linked FI record leaves this null, and the next Get
                // falls to the catch.
                IBusinessObject BNBO = bN.FirstBusinessObjectOrDefault();

                Stream txtTemplate = new MemoryStream();
                var docService = sl.Get<IDocumentsService>();
                docService.LoadDocument(TemplateRid, txtTemplate);

                using (MemoryStream output = new MemoryStream())
                {
                    // Rewinds because LoadDocument leaves txtTemplate positioned after the data it
                    // wrote.
                    txtTemplate.Position = 0;
                    iTextSharp.text.pdf.PdfReader pdfReader = new PdfReader(txtTemplate);
                    PdfStamper pdfStamper = new PdfStamper(pdfReader, output);
                    AcroFields pdfFormFields = pdfStamper.AcroFields;

                    pdfFormFields.SetField("Firma", BNBO.Get(2).ToString());
                    pdfFormFields.SetField("Straße", BNBO.Get(10).ToString());
                    pdfFormFields.SetField("HDLNummer", BNBO.Get(3).ToString());
                    pdfFormFields.SetField("PLZ_Ort", BNBO.Get(7).ToString() + " " + BNBO.Get(8).ToString());

                    // Flattening is set before Close so that it applies to the written PDF.
                    pdfStamper.FormFlattening = true;
                    pdfStamper.Close();


                    // Copies the bytes out of output, which Close has already closed.
                    MemoryStream documentStream = new MemoryStream(output.ToArray());
                    documentStream.Position = 0;

                    // Each character outside letters, digits, space, underscore, hyphen and
                    // umlauts becomes a space in the file name.
                    Regex rgx = new Regex("[^a-zA-Z0-9 _äöüÄÖÜ-]");



                    var infoAreaService = sl.GetInfoAreaService("D1");
                    var reco = infoAreaService.CreateCommand<INewCommand>();
                    // The name is "Bonus", the year of field 65, "_Anlage_Remarketing_", the
                    // cleaned company name and ".pdf".
                    reco.BusinessObject = new Documents(sl)
                    {
                        Name = "Bonus" + string.Format("{0:yyyy}", resultAction.GetDate(65)) + "_Anlage_Remarketing_" + rgx.Replace(BNBO.Get(2).ToString(), " ") + ".pdf"
                    };

                    // Runs before SaveDocument so that the new record has a Uid to save into.
                    reco.Execute();

                    docService.SaveDocument(reco.BusinessObject.Uid, documentStream);

                    // Attaches the saved document to the record the link named.
                    var link = DocumentsTools.CreateLink(sl, actionRes, reco.BusinessObject.Uid);

                    var bo = sl.Get<IDocumentsService>();

                    return bo.ToDocumentKey(reco.BusinessObject.Uid);

                }



            }
            catch (Exception)
            {
                // This is the same fallback as in the other methods: D1 record id "0", returned as
                // a key instead of an error.
                RecordUid result = RecordUid.Parse("D1","0");

                var bo = sl.Get<IDocumentsService>();

                return bo.ToDocumentKey(result);
            }
        }

        /// <summary>
        /// Builds the JuhuAuto supplementary agreement. Besides the four FI address fields, it
        /// fills a year label, tier thresholds, percentages and amounts, partner data and catalog
        /// texts from the source record. It adds a fixed paragraph only when field 7094 is "J".
        /// </summary>
        public string CHZusatz_JuhuAuto(IChannelWriter writer, AppointmentRecordOptions options)
        {
            if (options == null) throw new ArgumentNullException("options");

            IServiceLocator sl = Services;
            try
            {

                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }

                var TemplateRid = RecordUid.Parse("D1", "x000000030002E6B2");

                var actionRes = RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());

                var actionService = sl.GetInfoAreaService(options.X3Link.InfoAreaId);

                //Daten zu Notiz
                var readCommAction = actionService.CreateCommand<IReadCommand>();
                readCommAction.RecordId = options.X3Link.RecordId;
                // Every field that resultAction is read for below appears in this list, including
                // 64 and 65 for the dates and 7094 for the flag.
                readCommAction.OutputFields.Add(new[]
                                                    {
                                                        7094, //Folgevereinbarung Markemarken
                                                        7045, //Datum Lftext
                                                        7088, //HEvrK_Text
                                                        88, //HF_SUB_TEXT
                                                        7087, //HEvtext
                                                        7047, //HFSUB01
                                                        7089, //HFSUB
                                                        7084, //Spargel
                                                        7059, //Finanzierung GFK
                                                        7044, //teur5
                                                        7043, //teur4
                                                        7042, //ab5
                                                        7041, //ab4
                                                        7033, //stufeproz5
                                                        7032, //stufeproz4
                                                        7031, //stufeteur5
                                                        7030, //stufeteur4
                                                        7028, //TST_PARTNERNR
                                                        7027, //TST_PLZORT
                                                        7021, //TST_PB
                                                        7020, //TST_GB
                                                        7013, //teur3
                                                        7012, //teur2
                                                        7011, //teur1
                                                        7010, //ab1
                                                        7006, //Allgemein2
                                                        7000, //Allgemein
                                                        76, //stufeproz3
                                                        75, //stufeproz2
                                                        74, //stufeproz1
                                                        65, //gültigab
                                                        64, //gültigbis
                                                        49, //stufeteur3
                                                        48, //stufeteur2
                                                        47, //stufeteur1
                                                        42, //ab3
                                                        41, //ab2
                                                        23, //ZL
                                                        22, //DEZ
                                                        21, //BVA
                                                        20, //piklist_bonherk_20
                                                        7016, // TST_VP
                                                        7081 // HF_SUB_TEXT
                                                    }
                    );
                // resultAction is the source for nearly every form field filled below.
                var resultAction = readCommAction.Execute();

                // Hole BN
                var service = sl.FromInfoArea("FI");

                var find = service.Select(2, 3, 7, 8, 10).LinkedTo(LinkTools.CreateLink(actionRes)).LimitTo(1);

                var bN = find.Execute();

                // This stays null when no FI record is linked, so the company fields below throw
                // and the catch returns the fallback key.
                IBusinessObject BNBO = bN.FirstBusinessObjectOrDefault();

                Stream txtTemplate = new MemoryStream();
                var docService = sl.Get<IDocumentsService>();
                docService.LoadDocument(TemplateRid, txtTemplate);

                using (MemoryStream output = new MemoryStream())
                {
                    // Rewinds so that PdfReader reads the template from its start.
                    txtTemplate.Position = 0;
                    iTextSharp.text.pdf.PdfReader pdfReader = new PdfReader(txtTemplate);
                    PdfStamper pdfStamper = new PdfStamper(pdfReader, output);
                    AcroFields pdfFormFields = pdfStamper.AcroFields;

                    //Firma, Anschrift,...
                    pdfFormFields.SetField("Firma", BNBO.Get(2).ToString());
                    pdfFormFields.SetField("Straße", BNBO.Get(10).ToString());
                    pdfFormFields.SetField("HDLNummer", BNBO.Get(3).ToString());
                    pdfFormFields.SetField("PLZ_Ort", BNBO.Get(7).ToString() + " " + BNBO.Get(8).ToString());

                    // The year label comes from the years of fields 65 and 64 only; their full
                    // values go to gültigab and gültigbis further down.
                    int vonJahr = resultAction.GetDate(65).Year;
                    int bisJahr = resultAction.GetDate(64).Year;
                    string ausgabeJahr = vonJahr.ToString();

                    // When the start year is below the end year, both are shown, e.g. 2030 and
                    // 2031 give "2030/2031". Equal years, or an end year before the start, show
                    // only the start year.
                    if (vonJahr < bisJahr) ausgabeJahr = vonJahr.ToString() + "/" + bisJahr.ToString();
                    pdfFormFields.SetField("Jahr", ausgabeJahr);

                    // These values are written through ToString, so each appears in the text form
                    // of its value type.
                    pdfFormFields.SetField("teur5", resultAction.Get(7044).ToString());
                    pdfFormFields.SetField("teur4", resultAction.Get(7043).ToString());
                    pdfFormFields.SetField("ab5", resultAction.Get(7042).ToString());
                    pdfFormFields.SetField("ab4", resultAction.Get(7041).ToString());
                    pdfFormFields.SetField("stufeproz5", resultAction.Get(7033).ToString());
                    pdfFormFields.SetField("stufeproz4", resultAction.Get(7032).ToString());
                    pdfFormFields.SetField("stufeteur5", resultAction.Get(7031).ToString());
                    pdfFormFields.SetField("stufeteur4", resultAction.Get(7030).ToString());
                    pdfFormFields.SetField("FM_Ort_Datum", resultAction.Get(7045).ToString());

                    pdfFormFields.SetField("TST_partnernr", resultAction.Get(7028).ToString());
                    pdfFormFields.SetField("TST_plzort", resultAction.Get(7027).ToString());
                    // Unlike the neighbouring Get calls, fields 7021 and 7020 are filled through
                    // GetCatalogText.
                    pdfFormFields.SetField("TST_pb", resultAction.GetCatalogText(7021).ToString());
                    pdfFormFields.SetField("TST_gb", resultAction.GetCatalogText(7020).ToString());


                    pdfFormFields.SetField("teur3", resultAction.Get(7013).ToString());
                    pdfFormFields.SetField("teur2", resultAction.Get(7012).ToString());
                    pdfFormFields.SetField("teur1", resultAction.Get(7011).ToString());
                    pdfFormFields.SetField("ab1", resultAction.Get(7010).ToString());
                    pdfFormFields.SetField("Allgemein2", resultAction.Get(7006).ToString());
                    pdfFormFields.SetField("Allgemein", resultAction.Get(7000).ToString());
                    pdfFormFields.SetField("stufeproz3", resultAction.Get(76).ToString());
                    pdfFormFields.SetField("stufeproz2", resultAction.Get(75).ToString());
                    pdfFormFields.SetField("stufeproz1", resultAction.Get(74).ToString());
                    // gültigab and gültigbis receive the plain ToString of fields 65 and 64, not
                    // just the year used for Jahr.
                    pdfFormFields.SetField("gültigab", resultAction.Get(65).ToString());
                    pdfFormFields.SetField("gültigbis", resultAction.Get(64).ToString());
                    pdfFormFields.SetField("stufeteur3", resultAction.Get(49).ToString());
                    pdfFormFields.SetField("stufeteur2", resultAction.Get(48).ToString());
                    pdfFormFields.SetField("stufeteur1", resultAction.Get(47).ToString());
                    pdfFormFields.SetField("ab3", resultAction.Get(42).ToString());
                    pdfFormFields.SetField("ab2", resultAction.Get(41).ToString());

                    // These four form fields come from fields 7016, 22, 21 and 20 through
                    // GetCatalogText.
                    pdfFormFields.SetField("TST_vp", resultAction.GetCatalogText(7016).ToString());
                    pdfFormFields.SetField("TST_zahlung", resultAction.GetCatalogText(22).ToString());
                    pdfFormFields.SetField("TST_bvart", resultAction.GetCatalogText(21).ToString());
                    pdfFormFields.SetField("TST_herkunft", resultAction.GetCatalogText(20).ToString());
                    // HF_SUB_Text takes field 7081.
                    pdfFormFields.SetField("HF_SUB_Text", resultAction.Get(7081).ToString());

                    string txtFolgevereinbarungMarkenmarkt = "Darüber hinaus erhält der Händler einen weiteren zusätzlichen Bonusaufschlag in Höhe von 0,10% auf die Umsatzsteigerung gegenüber dem Vorjahr (01.01.2020-31.12.2020). Voraussetzung für den Erhalt dieses zusätzlichen Aufschlags ist eine Steigerung der an die LORRALOR und ALD LF vermittelten Finanzierungs- und Leasingumsätze im Vergleich zum Vorjahr (01.01.2020-31.12.2020).";

                    // This is an exact, case-sensitive string comparison: only "J" fills the
                    // field, while "j", "J " or any other value leaves Folgevereinbarung as the
                    // template has it.
                    if (resultAction.Get(7094).ToString() == "J")
                    {
                        pdfFormFields.SetField("Folgevereinbarung", txtFolgevereinbarungMarkenmarkt);
                    }



                    // Flattening is set before Close, which makes all the filled fields fixed page
                    // content.
                    pdfStamper.FormFlattening = true;
                    pdfStamper.Close();


                    // The bytes are taken from output after Close and wrapped in a new stream for
                    // saving.
                    MemoryStream documentStream = new MemoryStream(output.ToArray());
                    documentStream.Position = 0;

                    // Characters outside the allowed set become spaces in the company part of the
                    // file name.
                    Regex rgx = new Regex("[^a-zA-Z0-9 _äöüÄÖÜ-]");


                    var infoAreaService = sl.GetInfoAreaService("D1");
                    var reco = infoAreaService.CreateCommand<INewCommand>();
                    // This name puts the year straight after "Zusatzvereinbarung_JuhuAuto" without
                    // a separator, then "_", the cleaned company name and ".pdf".
                    reco.BusinessObject = new Documents(sl)
                    {
                        Name = "Zusatzvereinbarung_JuhuAuto" + string.Format("{0:yyyy}", resultAction.GetDate(65)) + "_" + rgx.Replace(BNBO.Get(2).ToString(), " ") + ".pdf"
                    };

                    // The new D1 record must exist before its Uid is used for saving and linking.
                    reco.Execute();

                    docService.SaveDocument(reco.BusinessObject.Uid, documentStream);

                    // Links the stored agreement to the source record.
                    var link = DocumentsTools.CreateLink(sl, actionRes, reco.BusinessObject.Uid);

                    var bo = sl.Get<IDocumentsService>();

                    return bo.ToDocumentKey(reco.BusinessObject.Uid);

                }



            }
            catch (Exception)
            {
                // Any failure after the options check ends here and returns the key for D1 record
                // "0".
                RecordUid result = RecordUid.Parse("D1","0");

                var bo = sl.Get<IDocumentsService>();

                return bo.ToDocumentKey(result);
            }
        }
    }
}
