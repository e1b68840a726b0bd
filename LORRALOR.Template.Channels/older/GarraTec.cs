/*
 * Fills stored PDF form templates with values from the record named by the options' X3 link and
 * from one FI record linked to it, then stores each filled form as a new D1 document and returns
 * that document's key. Every public method repeats one pipeline: check the options, read a fixed
 * list of field ids from the linked record, query one linked FI record, load the template into
 * memory, set named AcroFields through an iTextSharp PdfStamper, flatten and close, then create a
 * D1 record and save the bytes into it. The calls share no state beyond the channel's Services,
 * and each call builds its own streams and commands. Within a call the order matters: the stamper
 * must be closed before its output is copied, and the D1 record must exist before content can be
 * saved under its Uid. Any exception raised after the null check ends in a key for D1 record "0"
 * instead of propagating.
 */
using System;
using System.IO;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Links;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Channels;
using iTextSharp.text;
using iTextSharp.text.pdf;
using update.Crm.Contracts.Extensions;

namespace LORRALOR.Template.Channels
{
    /// <summary>
    /// Channel whose methods each fill one stored PDF form template with values from the record
    /// named by the options' X3 link and from one FI record linked to it. Each method then flattens
    /// the form and saves it as a new document. All methods run the same steps.
    /// They differ only in the template key, the field ids they read and the form field names they
    /// fill.
    /// </summary>
    [Channel]
    class GarraTec : Channel
    {
        private const string LogFacilityName = "GarraTec";

        [ChannelMethod]
        public string CHBonus1(IChannelWriter writer, AppointmentRecordOptions options)
        {
            // This check sits before the try, so a null options is the one case that reaches the
            // caller as an exception; every later failure is turned into the fallback key.
            if (options == null) throw new ArgumentNullException("options");
            // sl is the channel's service locator. It serves the record read, the FI query, the
            // creation of the D1 record, and both the template load and the save of the result.
            var sl = Services;

            try
            {
                // A missing link and a link whose IsValid is false are both refused. The throw is
                // inside the try, so the caller receives the fallback key rather than this
                // exception.
                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }
             
                // Key of the form template to fill. Each method loads its own template.
                var SourceKey = RecordUid.Parse("D1", "x00000003000004ed");

                // The record key combines the link's info area id with its record id, which
                // RecordUid.Parse takes as text. It serves only to build the link that ties the FI
                // query to this record.
                var X3Key = RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());
                // The info area comes from the link, not from a fixed id, so the same code reads
                // whichever info area the link points to, provided it has the field ids listed
                // below.
                var X3Is = sl.GetInfoAreaService(options.X3Link.InfoAreaId);
                var X3r = X3Is.CreateCommand<IReadCommand>();
                X3r.RecordId = options.X3Link.RecordId;
                // Each id that is later read with X3.Get is listed here, in the same descending
                // order as the SetField calls. A new form value needs its id added both here and
                // in a SetField call.
                X3r.OutputFields.Add(new[] { 7044, 7043, 7042, 7041, 7033, 7032, 7031, 7030, 7028, 7027, 7021, 7020, 7013, 7012, 7011, 7010, 7006, 7000, 76, 75, 74, 65, 64, 49, 48, 47, 42, 41, 23, 22, 21, 20 });
                // Execute performs the read once; X3 then supplies every record value that goes
                // into the form.
                var X3 = X3r.Execute();



                // The query selects FI fields 2, 3, 7, 8 and 10 from records linked to the X3
                // record and stops after one. FirstBusinessObjectOrDefault yields that record, or
                // null when no FI record is linked. In the null case the first FIReq.Get call
                // throws and the method returns the fallback key. When several FI records are
                // linked, only the one the query returns is used.
                var FIReq = sl.FromInfoArea("FI").Select(2,3,7,8,10)
                .LinkedTo(LinkTools.CreateLink(X3Key))
                .LimitTo(1)
                .Execute()
                .FirstBusinessObjectOrDefault();


                // Source receives the bytes of the template stored under SourceKey. The template
                // and the stamped output live in separate streams.
                var Source = new MemoryStream();
                sl.Get<IDocumentsService>().LoadDocument(SourceKey, Source);

                // Dest collects the stamped PDF. The return statement sits inside this using, so
                // Dest is disposed only after its bytes have been copied and the key has been
                // computed.
                using (var Dest = new MemoryStream())
                {
                    // The stream is rewound so that PdfReader starts at the first byte, whatever
                    // position LoadDocument left after writing.
                    Source.Position = 0;
                    PdfReader pdfReader = new PdfReader(Source);
                    // The stamper reads the template through pdfReader and writes a changed copy
                    // into Dest, so the stored template itself is never modified.
                    PdfStamper pdfStamper = new PdfStamper(pdfReader, Dest);
                    // Fields set on this collection belong to the stamper, so their values end up
                    // in the output written to Dest.
                    AcroFields pdfFormFields = pdfStamper.AcroFields;

                    // The five FI values fill the address block: field 2 goes to Firma, 7 to PLZ,
                    // 8 to Ort, 10 to Straße and 3 to HDLNummer. Each value passes through
                    // ToString, so a null value throws and leads to the fallback key. SetField
                    // returns false when the template has no field of that name, and that result
                    // is not checked here, so each name must match the template's field name
                    // exactly.
                    pdfFormFields.SetField("Firma", FIReq.Get(2).ToString());
                    pdfFormFields.SetField("PLZ", FIReq.Get(7).ToString());
                    pdfFormFields.SetField("Ort", FIReq.Get(8).ToString());
                    pdfFormFields.SetField("Straße", FIReq.Get(10).ToString());
                    pdfFormFields.SetField("HDLNummer", FIReq.Get(3).ToString());

                    // The record values follow in descending field id, the order of the
                    // OutputFields list. The order has no effect on the result, because each call
                    // addresses a field by name. For example, field 7044 fills teur5 and field
                    // 7043 fills teur4.
                    pdfFormFields.SetField("teur5", X3.Get(7044).ToString());
                    pdfFormFields.SetField("teur4", X3.Get(7043).ToString());
                    // This form field name ends in a space. SetField looks the name up exactly as
                    // written, so it must stay in step with the template's field name.
                    pdfFormFields.SetField("ab5 ", X3.Get(7042).ToString());
                    pdfFormFields.SetField("ab4", X3.Get(7041).ToString());
                    pdfFormFields.SetField("stufeproz5", X3.Get(7033).ToString());
                    pdfFormFields.SetField("stufeproz4", X3.Get(7032).ToString());
                    pdfFormFields.SetField("stufeteur5", X3.Get(7031).ToString());
                    pdfFormFields.SetField("stufeteur4", X3.Get(7030).ToString());
                    // The TST_ fields take record fields 7028, 7027, 7021 and 7020 here, and 23,
                    // 22, 21 and 20 at the end of the block.
                    pdfFormFields.SetField("TST_partnernr", X3.Get(7028).ToString());
                    pdfFormFields.SetField("TST_plzort", X3.Get(7027).ToString());
                    pdfFormFields.SetField("TST_pb ", X3.Get(7021).ToString());
                    pdfFormFields.SetField("TST_gb", X3.Get(7020).ToString());
                    pdfFormFields.SetField("teur3", X3.Get(7013).ToString());
                    pdfFormFields.SetField("teur2", X3.Get(7012).ToString());
                    pdfFormFields.SetField("teur1", X3.Get(7011).ToString());
                    // ab1 comes from 7010, while ab2 and ab3 come from 41 and 42 and ab4 and ab5
                    // from 7041 and 7042, so one tier row draws on two id ranges.
                    pdfFormFields.SetField("ab1", X3.Get(7010).ToString());
                    pdfFormFields.SetField("Allgemein2", X3.Get(7006).ToString());
                    pdfFormFields.SetField("Allgemein", X3.Get(7000).ToString());
                    // stufeproz1 to stufeproz3 come from 74 to 76, and stufeproz4 and stufeproz5
                    // come from 7032 and 7033 above.
                    pdfFormFields.SetField("stufeproz3", X3.Get(76).ToString());
                    pdfFormFields.SetField("stufeproz2", X3.Get(75).ToString());
                    pdfFormFields.SetField("stufeproz1", X3.Get(74).ToString());
                    // gültigab takes field 65 and gültigbis takes field 64. Every method in this
                    // class maps those two ids the same way.
                    pdfFormFields.SetField("gültigab", X3.Get(65).ToString());
                    pdfFormFields.SetField("gültigbis", X3.Get(64).ToString());
                    // stufeteur1 to stufeteur3 come from 47 to 49, and stufeteur4 and stufeteur5
                    // come from 7030 and 7031 above.
                    pdfFormFields.SetField("stufeteur3", X3.Get(49).ToString());
                    pdfFormFields.SetField("stufeteur2", X3.Get(48).ToString());
                    pdfFormFields.SetField("stufeteur1", X3.Get(47).ToString());
                    pdfFormFields.SetField("ab3", X3.Get(42).ToString());
                    pdfFormFields.SetField("ab2", X3.Get(41).ToString());
                    pdfFormFields.SetField("TST_vp", X3.Get(23).ToString());
                    pdfFormFields.SetField("TST_zahlung", X3.Get(22).ToString());
                    pdfFormFields.SetField("TST_bvart", X3.Get(21).ToString());
                    pdfFormFields.SetField("TST_herkunft", X3.Get(20).ToString());
                    
                    // With flattening on, Close draws each field value as fixed page content and
                    // removes the interactive fields, so the saved PDF can no longer be edited as
                    // a form.
                    pdfStamper.FormFlattening = true;
                    // Close completes the PDF in Dest. Before this call Dest holds an incomplete
                    // file, so it has to come before Dest.ToArray.
                    pdfStamper.Close();

                    // Each call saves into a new document record, so no call overwrites the form
                    // that another call returned.
                    var DocNew = sl.GetInfoAreaService("D1").CreateCommand<INewCommand>();
                    // The new document record gets only a Name, which is the file name the result
                    // is stored under. Repeated calls create further records with the same name.
                    DocNew.BusinessObject = new Documents(sl) { Name = "Bonus1.pdf" };
                    // Execute creates the record. The Uid read from the business object afterwards
                    // is the key the content is saved under and the key that is returned.
                    DocNew.Execute();
                    var DocKey = DocNew.BusinessObject.Uid;

                    // ToArray copies every byte Dest holds, whatever its position, into a new
                    // stream that does not depend on Dest. Its position is set to 0 so that
                    // SaveDocument reads from the first byte.
                    var Result = new MemoryStream(Dest.ToArray()); ;
                    Result.Position = 0;
                  
                    var ds = sl.Get<IDocumentsService>();
                    // SaveDocument writes the flattened PDF as the content of the record just
                    // created. If it throws, that record remains in place and the method still
                    // returns the fallback key.
                    ds.SaveDocument(DocKey, Result);
                                       
                    return ds.ToDocumentKey(DocKey);
                }
            }
            catch (Exception e)
            {
                // Every exception from the try ends here. This covers a missing or invalid link,
                // no linked FI record, a null field value, a failed template load or stamping, and
                // a failed save. The caller receives the key for D1 record "0" in place of an
                // exception.
                var DocKey = RecordUid.Parse("D1", "0");
                var ds = sl.Get<IDocumentsService>();
                return ds.ToDocumentKey(DocKey);
            }
        }
       
        /// <summary>
        /// Produces the Bonus4 form from its own template and stores it as "Bonus4.pdf". On top of
        /// the Bonus1 values it fills Produktbonus, Formulartext1, Formulartext2, FML_ProdText and
        /// Produktquote from record fields 7034, 7025, 7026, 7022 and 63. It follows the same order
        /// of read, query, stamp, close, create and save, and uses the same fallback key on
        /// failure.
        /// </summary>
        public string CHBonus4(IChannelWriter writer, AppointmentRecordOptions options)
        {
            // As in every method here, only a null options leaves as an exception.
            if (options == null) throw new ArgumentNullException("options");
            var sl = Services;

            try
            {
                // An absent or invalid link throws inside the try, so it results in the fallback
                // key.
                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }

                // Each method loads a different stored template; this key selects the Bonus4
                // template.
                var SourceKey = RecordUid.Parse("D1", "x00000003000004f0");

                var X3Key = RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());
                var X3Is = sl.GetInfoAreaService(options.X3Link.InfoAreaId);
                var X3r = X3Is.CreateCommand<IReadCommand>();
                X3r.RecordId = options.X3Link.RecordId;
                // The ids are the Bonus1 list plus 7034, 7026, 7025, 7022 and 63, which gives 37
                // ids. Each of them is read by a SetField call below.
                X3r.OutputFields.Add(new[] {
                                                7044, 7043, 7042, 7041, 7034, 7033, 7032, 7031, 7030, 7028,
                                                7027, 7026, 7025, 7022, 7021, 7020, 7013, 7012, 7011, 7010,
                                                7006, 7000, 76, 75, 74, 65, 64, 63, 49, 48, 47, 42, 41, 23, 22, 21, 20 
                                            });
                var X3 = X3r.Execute();



                // This is the same FI query as in every method: the first linked FI record, or
                // null, in which case the first FIReq.Get throws.
                var FIReq = sl.FromInfoArea("FI").Select(2, 3, 7, 8, 10)
                .LinkedTo(LinkTools.CreateLink(X3Key))
                .LimitTo(1)
                .Execute()
                .FirstBusinessObjectOrDefault();


                // The template bytes are loaded into memory; the rewind inside the using lets the
                // reader start at byte 0.
                var Source = new MemoryStream();
                sl.Get<IDocumentsService>().LoadDocument(SourceKey, Source);

                using (var Dest = new MemoryStream())
                {
                    Source.Position = 0;
                    PdfReader pdfReader = new PdfReader(Source);
                    // The stamper writes into Dest, while the template stream is only read.
                    PdfStamper pdfStamper = new PdfStamper(pdfReader, Dest);
                    AcroFields pdfFormFields = pdfStamper.AcroFields;

                    // The address block is filled from the same five FI fields as in every other
                    // form.
                    pdfFormFields.SetField("Firma", FIReq.Get(2).ToString());
                    pdfFormFields.SetField("PLZ", FIReq.Get(7).ToString());
                    pdfFormFields.SetField("Ort", FIReq.Get(8).ToString());
                    pdfFormFields.SetField("Straße", FIReq.Get(10).ToString());
                    pdfFormFields.SetField("HDLNummer", FIReq.Get(3).ToString());

                    // Field names are matched separately for each template. Here teur5 is written
                    // with a trailing space, as are the ab5 and TST_pb names below.
                    pdfFormFields.SetField("teur5 ", X3.Get(7044).ToString());
                    pdfFormFields.SetField("teur4", X3.Get(7043).ToString());
                    pdfFormFields.SetField("ab5 ", X3.Get(7042).ToString());
                    pdfFormFields.SetField("ab4", X3.Get(7041).ToString());
                    // Produktbonus comes from field 7034, the first of the values this form adds
                    // to the Bonus1 set.
                    pdfFormFields.SetField("Produktbonus", X3.Get(7034).ToString());
                    pdfFormFields.SetField("stufeproz5", X3.Get(7033).ToString());
                    pdfFormFields.SetField("stufeproz4", X3.Get(7032).ToString());
                    pdfFormFields.SetField("stufeteur5", X3.Get(7031).ToString());
                    pdfFormFields.SetField("stufeteur4", X3.Get(7030).ToString());
                    pdfFormFields.SetField("TST_partnernr", X3.Get(7028).ToString());
                    pdfFormFields.SetField("TST_plzort", X3.Get(7027).ToString());
                    // Formulartext2 and Formulartext1 take fields 7026 and 7025, and FML_ProdText
                    // below takes 7022.
                    pdfFormFields.SetField("Formulartext2", X3.Get(7026).ToString());
                    pdfFormFields.SetField("Formulartext1", X3.Get(7025).ToString());
                    pdfFormFields.SetField("FML_ProdText", X3.Get(7022).ToString());
                    pdfFormFields.SetField("TST_pb ", X3.Get(7021).ToString());
                    pdfFormFields.SetField("TST_gb", X3.Get(7020).ToString());
                    pdfFormFields.SetField("teur3", X3.Get(7013).ToString());
                    pdfFormFields.SetField("teur2", X3.Get(7012).ToString());
                    pdfFormFields.SetField("teur1", X3.Get(7011).ToString());
                    pdfFormFields.SetField("ab1", X3.Get(7010).ToString());
                    pdfFormFields.SetField("Allgemein2", X3.Get(7006).ToString());
                    pdfFormFields.SetField("Allgemein", X3.Get(7000).ToString());
                    pdfFormFields.SetField("stufeproz3", X3.Get(76).ToString());
                    pdfFormFields.SetField("stufeproz2", X3.Get(75).ToString());
                    pdfFormFields.SetField("stufeproz1", X3.Get(74).ToString());
                    pdfFormFields.SetField("gültigab", X3.Get(65).ToString());
                    pdfFormFields.SetField("gültigbis", X3.Get(64).ToString());
                    // Produktquote takes field 63, which lies below the 7000 range next to the
                    // validity dates.
                    pdfFormFields.SetField("Produktquote", X3.Get(63).ToString());
                    pdfFormFields.SetField("Produktquote", X3.Get(63).ToString());
                    pdfFormFields.SetField("stufeteur3", X3.Get(49).ToString());
                    pdfFormFields.SetField("stufeteur2", X3.Get(48).ToString());
                    pdfFormFields.SetField("stufeteur1", X3.Get(47).ToString());
                    pdfFormFields.SetField("ab3", X3.Get(42).ToString());
                    pdfFormFields.SetField("ab2 ", X3.Get(41).ToString());
                    // The four TST_ fields here come from the low ids 23 down to 20, as in Bonus1.
                    pdfFormFields.SetField("TST_vp", X3.Get(23).ToString());
                    pdfFormFields.SetField("TST_zahlung", X3.Get(22).ToString());
                    pdfFormFields.SetField("TST_bvart", X3.Get(21).ToString());
                    pdfFormFields.SetField("TST_herkunft", X3.Get(20).ToString());

                    // Flattening turns the filled fields into static page content when the stamper
                    // closes.
                    pdfStamper.FormFlattening = true;
                    // Closing writes the finished PDF into Dest and must happen before its bytes
                    // are copied.
                    pdfStamper.Close();

                    var DocNew = sl.GetInfoAreaService("D1").CreateCommand<INewCommand>();
                    // The stored name is "Bonus4.pdf", and each call creates a separate D1 record.
                    DocNew.BusinessObject = new Documents(sl) { Name = "Bonus4.pdf" };
                    DocNew.Execute();
                    // The Uid exists only after Execute, so it is read afterwards.
                    var DocKey = DocNew.BusinessObject.Uid;

                    // The copied bytes are put in a fresh stream and rewound for the save.
                    var Result = new MemoryStream(Dest.ToArray()); ;
                    Result.Position = 0;

                    var ds = sl.Get<IDocumentsService>();
                    // The new record receives the flattened PDF as its content.
                    ds.SaveDocument(DocKey, Result);

                    return ds.ToDocumentKey(DocKey);
                }
            }
            catch (Exception e)
            {
                // On any caught failure the result is the key for D1 record "0".
                var DocKey = RecordUid.Parse("D1", "0");
                var ds = sl.Get<IDocumentsService>();
                return ds.ToDocumentKey(DocKey);
            }
        }

        /// <summary>
        /// Produces the Bonus2 form as "Bonus2.pdf". On top of the Bonus1 values it fills three
        /// versquotext, three versstaff and three versqou fields, Versbontext, and a second
        /// threshold row ab12, ab22 and ab32. It does not fill the product fields that Bonus4 adds.
        /// </summary>
        public string CHBonus2(IChannelWriter writer, AppointmentRecordOptions options)
        {
            // A null options is refused before the try and therefore reaches the caller.
            if (options == null) throw new ArgumentNullException("options");
            var sl = Services;

            try
            {
                // The link check throws inside the try, so its failure returns the fallback key.
                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }

                // This key selects the Bonus2 template.
                var SourceKey = RecordUid.Parse("D1", "x00000003000004ee");

                var X3Key = RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());
                var X3Is = sl.GetInfoAreaService(options.X3Link.InfoAreaId);
                var X3r = X3Is.CreateCommand<IReadCommand>();
                X3r.RecordId = options.X3Link.RecordId;
                // The ids are the Bonus1 list plus 7015, 7014, 7009, 7008, 7007, 7004, 62, 51, 50,
                // 45, 40, 39 and 38, which gives 45 ids.
                X3r.OutputFields.Add(new[] {
                                                7044, 7043, 7042, 7041, 7033, 7032, 7031, 7030, 7028, 
                                                7027, 7021, 7020, 7015, 7014, 7013, 7012, 7011, 7010, 7009, 7008, 
                                                7007, 7006, 7004, 7000, 76, 75, 74, 65, 64, 62, 51, 50, 49, 48, 47, 45, 42, 41, 40, 39, 38, 23, 22, 21, 20 
                                            });
                var X3 = X3r.Execute();



                // If this query finds no linked FI record, FIReq is null and the address block
                // throws.
                var FIReq = sl.FromInfoArea("FI").Select(2, 3, 7, 8, 10)
                .LinkedTo(LinkTools.CreateLink(X3Key))
                .LimitTo(1)
                .Execute()
                .FirstBusinessObjectOrDefault();


                // Source holds the Bonus2 template once LoadDocument has written it.
                var Source = new MemoryStream();
                sl.Get<IDocumentsService>().LoadDocument(SourceKey, Source);

                using (var Dest = new MemoryStream())
                {
                    // Rewinding lets PdfReader parse the template from its first byte.
                    Source.Position = 0;
                    PdfReader pdfReader = new PdfReader(Source);
                    PdfStamper pdfStamper = new PdfStamper(pdfReader, Dest);
                    AcroFields pdfFormFields = pdfStamper.AcroFields;

                    // The address block takes the same FI fields as in every method.
                    pdfFormFields.SetField("Firma", FIReq.Get(2).ToString());
                    pdfFormFields.SetField("PLZ", FIReq.Get(7).ToString());
                    pdfFormFields.SetField("Ort", FIReq.Get(8).ToString());
                    pdfFormFields.SetField("Straße", FIReq.Get(10).ToString());
                    pdfFormFields.SetField("HDLNummer", FIReq.Get(3).ToString());

                    pdfFormFields.SetField("teur5 ", X3.Get(7044).ToString());
                    pdfFormFields.SetField("teur4", X3.Get(7043).ToString());
                    pdfFormFields.SetField("ab5 ", X3.Get(7042).ToString());
                    pdfFormFields.SetField("ab4", X3.Get(7041).ToString());
                    pdfFormFields.SetField("stufeproz5", X3.Get(7033).ToString());
                    pdfFormFields.SetField("stufeproz4", X3.Get(7032).ToString());
                    pdfFormFields.SetField("stufeteur5", X3.Get(7031).ToString());
                    pdfFormFields.SetField("stufeteur4", X3.Get(7030).ToString());
                    pdfFormFields.SetField("TST_partnernr", X3.Get(7028).ToString());
                    pdfFormFields.SetField("TST_plzort", X3.Get(7027).ToString());
                    pdfFormFields.SetField("TST_pb ", X3.Get(7021).ToString());
                    pdfFormFields.SetField("TST_gb", X3.Get(7020).ToString());
                    // versquotext3 and versquotext2 come from 7015 and 7014, while versquotext1
                    // comes from 7004 further down, so the three texts are not read from
                    // consecutive ids.
                    pdfFormFields.SetField("versquotext3", X3.Get(7015).ToString());
                    pdfFormFields.SetField("versquotext2", X3.Get(7014).ToString());
                    pdfFormFields.SetField("teur3", X3.Get(7013).ToString());
                    pdfFormFields.SetField("teur2", X3.Get(7012).ToString());
                    pdfFormFields.SetField("teur1", X3.Get(7011).ToString());
                    pdfFormFields.SetField("ab1", X3.Get(7010).ToString());
                    // versstaff3, versstaff2 and versstaff1 take 7009, 7008 and 7007 in that
                    // order.
                    pdfFormFields.SetField("versstaff3", X3.Get(7009).ToString());
                    pdfFormFields.SetField("versstaff2", X3.Get(7008).ToString());
                    pdfFormFields.SetField("versstaff1", X3.Get(7007).ToString());
                    pdfFormFields.SetField("Allgemein2", X3.Get(7006).ToString());
                    pdfFormFields.SetField("versquotext1", X3.Get(7004).ToString());
                    pdfFormFields.SetField("Allgemein", X3.Get(7000).ToString());
                    pdfFormFields.SetField("stufeproz3", X3.Get(76).ToString());
                    pdfFormFields.SetField("stufeproz2", X3.Get(75).ToString());
                    pdfFormFields.SetField("stufeproz1", X3.Get(74).ToString());
                    pdfFormFields.SetField("gültigab", X3.Get(65).ToString());
                    pdfFormFields.SetField("gültigbis", X3.Get(64).ToString());
                    // versqou3, versqou2 and versqou1 take 62, 51 and 50. The names are matched
                    // exactly as written, with the trailing space on the first two.
                    pdfFormFields.SetField("versqou3 ", X3.Get(62).ToString());
                    pdfFormFields.SetField("versqou2 ", X3.Get(51).ToString());
                    pdfFormFields.SetField("versqou1", X3.Get(50).ToString());
                    pdfFormFields.SetField("stufeteur3", X3.Get(49).ToString());
                    pdfFormFields.SetField("stufeteur2", X3.Get(48).ToString());
                    pdfFormFields.SetField("stufeteur1", X3.Get(47).ToString());
                    // Versbontext comes from field 45.
                    pdfFormFields.SetField("Versbontext", X3.Get(45).ToString());
                    pdfFormFields.SetField("ab3", X3.Get(42).ToString());
                    pdfFormFields.SetField("ab2 ", X3.Get(41).ToString());
                    // ab32, ab22 and ab12 take 40, 39 and 38, a threshold row separate from ab1 to
                    // ab5.
                    pdfFormFields.SetField("ab32", X3.Get(40).ToString());
                    pdfFormFields.SetField("ab22", X3.Get(39).ToString());
                    pdfFormFields.SetField("ab12", X3.Get(38).ToString());
                    pdfFormFields.SetField("TST_vp", X3.Get(23).ToString());
                    pdfFormFields.SetField("TST_zahlung", X3.Get(22).ToString());
                    pdfFormFields.SetField("TST_bvart", X3.Get(21).ToString());
                    pdfFormFields.SetField("TST_herkunft", X3.Get(20).ToString());

                    // Flattening removes the form fields from the output when Close runs.
                    pdfStamper.FormFlattening = true;
                    // Close must run before Dest.ToArray, because Dest is complete only
                    // afterwards.
                    pdfStamper.Close();

                    var DocNew = sl.GetInfoAreaService("D1").CreateCommand<INewCommand>();
                    // The stored name is "Bonus2.pdf".
                    DocNew.BusinessObject = new Documents(sl) { Name = "Bonus2.pdf" };
                    DocNew.Execute();
                    var DocKey = DocNew.BusinessObject.Uid;

                    // The copy is rewound so that the save starts at byte 0.
                    var Result = new MemoryStream(Dest.ToArray());
                    Result.Position = 0;

                    var ds = sl.Get<IDocumentsService>();
                    // The flattened PDF is saved as the content of the new D1 record.
                    ds.SaveDocument(DocKey, Result);

                    return ds.ToDocumentKey(DocKey);
                }
            }
            catch (Exception e)
            {
                // This fallback key is returned for any failure inside the try.
                var DocKey = RecordUid.Parse("D1", "0");
                var ds = sl.Get<IDocumentsService>();
                return ds.ToDocumentKey(DocKey);
            }
        }

        /// <summary>
        /// Produces the Bonus3 form as "Bonus3.pdf". It combines the Bonus1 values with both the
        /// product fields of Bonus4 and the versquotext, versstaff, versqou, Versbontext and second
        /// threshold fields of Bonus2, which makes it the largest set among the methods without the
        /// FSS suffix.
        /// </summary>
        public string CHBonus3(IChannelWriter writer, AppointmentRecordOptions options)
        {
            // Only a null options is thrown to the caller.
            if (options == null) throw new ArgumentNullException("options");
            var sl = Services;

            try
            {
                // A missing or invalid link leads to the fallback key, because the throw is caught
                // below.
                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }

                // This key selects the Bonus3 template.
                var SourceKey = RecordUid.Parse("D1", "x00000003000004ef");

                var X3Key = RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());
                var X3Is = sl.GetInfoAreaService(options.X3Link.InfoAreaId);
                var X3r = X3Is.CreateCommand<IReadCommand>();
                X3r.RecordId = options.X3Link.RecordId;
                // The ids are the Bonus1 list plus the five Bonus4 ids (7034, 7026, 7025, 7022,
                // 63) and the thirteen Bonus2 ids (7015, 7014, 7009, 7008, 7007, 7004, 62, 51, 50,
                // 45, 40, 39, 38), which gives 50 ids.
                X3r.OutputFields.Add(new[] {
                                                7044, 7043, 7042, 7041, 7034, 7033, 7032, 7031, 7030, 7028, 
                                                7027, 7026, 7025, 7022, 7021, 7020, 7015, 7014, 7013, 7012, 
                                                7011, 7010, 7009, 7008, 7007, 7006, 7004, 7000, 76, 75, 74, 65, 64, 63, 62, 51, 50, 49, 48, 47, 45, 42, 41, 40, 39, 38, 23, 22, 21, 20 
                                            });
                var X3 = X3r.Execute();



                // The first linked FI record supplies the address block, and no linked record
                // leads to the fallback key.
                var FIReq = sl.FromInfoArea("FI").Select(2, 3, 7, 8, 10)
                .LinkedTo(LinkTools.CreateLink(X3Key))
                .LimitTo(1)
                .Execute()
                .FirstBusinessObjectOrDefault();


                // The template bytes are held in memory and are never written back.
                var Source = new MemoryStream();
                sl.Get<IDocumentsService>().LoadDocument(SourceKey, Source);

                using (var Dest = new MemoryStream())
                {
                    // The reader parses from byte 0 after this rewind.
                    Source.Position = 0;
                    PdfReader pdfReader = new PdfReader(Source);
                    PdfStamper pdfStamper = new PdfStamper(pdfReader, Dest);
                    AcroFields pdfFormFields = pdfStamper.AcroFields;

                    // The FI address values go into the same five form fields as elsewhere.
                    pdfFormFields.SetField("Firma", FIReq.Get(2).ToString());
                    pdfFormFields.SetField("PLZ", FIReq.Get(7).ToString());
                    pdfFormFields.SetField("Ort", FIReq.Get(8).ToString());
                    pdfFormFields.SetField("Straße", FIReq.Get(10).ToString());
                    pdfFormFields.SetField("HDLNummer", FIReq.Get(3).ToString());

                    pdfFormFields.SetField("teur5 ", X3.Get(7044).ToString());
                    pdfFormFields.SetField("teur4", X3.Get(7043).ToString());
                    pdfFormFields.SetField("ab5 ", X3.Get(7042).ToString());
                    pdfFormFields.SetField("ab4", X3.Get(7041).ToString());
                    // Produktbonus, Formulartext2, Formulartext1 and FML_ProdText take 7034, 7026,
                    // 7025 and 7022, as in Bonus4.
                    pdfFormFields.SetField("Produktbonus", X3.Get(7034).ToString());
                    pdfFormFields.SetField("stufeproz5", X3.Get(7033).ToString());
                    pdfFormFields.SetField("stufeproz4", X3.Get(7032).ToString());
                    pdfFormFields.SetField("stufeteur5", X3.Get(7031).ToString());
                    pdfFormFields.SetField("stufeteur4", X3.Get(7030).ToString());
                    pdfFormFields.SetField("TST_partnernr", X3.Get(7028).ToString());
                    pdfFormFields.SetField("TST_plzort", X3.Get(7027).ToString());
                    pdfFormFields.SetField("Formulartext2", X3.Get(7026).ToString());
                    pdfFormFields.SetField("Formulartext1", X3.Get(7025).ToString());
                    pdfFormFields.SetField("FML_ProdText", X3.Get(7022).ToString());
                    pdfFormFields.SetField("TST_pb ", X3.Get(7021).ToString());
                    pdfFormFields.SetField("TST_gb", X3.Get(7020).ToString());
                    // versquotext3 and versquotext2 take 7015 and 7014, and versstaff3 to
                    // versstaff1 further down take 7009 to 7007, as in Bonus2.
                    pdfFormFields.SetField("versquotext3", X3.Get(7015).ToString());
                    pdfFormFields.SetField("versquotext2", X3.Get(7014).ToString());
                    pdfFormFields.SetField("teur3", X3.Get(7013).ToString());
                    pdfFormFields.SetField("teur2", X3.Get(7012).ToString());
                    pdfFormFields.SetField("teur1", X3.Get(7011).ToString());
                    pdfFormFields.SetField("ab1", X3.Get(7010).ToString());
                    pdfFormFields.SetField("versstaff3", X3.Get(7009).ToString());
                    pdfFormFields.SetField("versstaff2", X3.Get(7008).ToString());
                    pdfFormFields.SetField("versstaff1", X3.Get(7007).ToString());
                    pdfFormFields.SetField("Allgemein2", X3.Get(7006).ToString());
                    pdfFormFields.SetField("versquotext1", X3.Get(7004).ToString());
                    pdfFormFields.SetField("Allgemein", X3.Get(7000).ToString());
                    pdfFormFields.SetField("stufeproz3", X3.Get(76).ToString());
                    pdfFormFields.SetField("stufeproz2", X3.Get(75).ToString());
                    pdfFormFields.SetField("stufeproz1", X3.Get(74).ToString());
                    pdfFormFields.SetField("gültigab", X3.Get(65).ToString());
                    pdfFormFields.SetField("gültigbis", X3.Get(64).ToString());
                    // Produktquote takes field 63, and versqou3 to versqou1 after it take 62, 51
                    // and 50.
                    pdfFormFields.SetField("Produktquote", X3.Get(63).ToString());
                    pdfFormFields.SetField("versqou3 ", X3.Get(62).ToString());
                    pdfFormFields.SetField("versqou2 ", X3.Get(51).ToString());
                    pdfFormFields.SetField("versqou1", X3.Get(50).ToString());
                    pdfFormFields.SetField("stufeteur3", X3.Get(49).ToString());
                    pdfFormFields.SetField("stufeteur2", X3.Get(48).ToString());
                    pdfFormFields.SetField("stufeteur1", X3.Get(47).ToString());
                    // Versbontext takes field 45.
                    pdfFormFields.SetField("Versbontext", X3.Get(45).ToString());
                    pdfFormFields.SetField("ab3", X3.Get(42).ToString());
                    pdfFormFields.SetField("ab2 ", X3.Get(41).ToString());
                    // The second threshold row ab32, ab22 and ab12 takes 40, 39 and 38.
                    pdfFormFields.SetField("ab32", X3.Get(40).ToString());
                    pdfFormFields.SetField("ab22", X3.Get(39).ToString());
                    pdfFormFields.SetField("ab12", X3.Get(38).ToString());
                    pdfFormFields.SetField("TST_vp", X3.Get(23).ToString());
                    pdfFormFields.SetField("TST_zahlung", X3.Get(22).ToString());
                    pdfFormFields.SetField("TST_bvart", X3.Get(21).ToString());
                    pdfFormFields.SetField("TST_herkunft", X3.Get(20).ToString());

                    // The form is flattened on close, so the result carries the values as static
                    // content.
                    pdfStamper.FormFlattening = true;
                    // Dest holds the complete PDF only after this call.
                    pdfStamper.Close();

                    var DocNew = sl.GetInfoAreaService("D1").CreateCommand<INewCommand>();
                    // The stored name is "Bonus3.pdf".
                    DocNew.BusinessObject = new Documents(sl) { Name = "Bonus3.pdf" };
                    DocNew.Execute();
                    var DocKey = DocNew.BusinessObject.Uid;

                    // The bytes are copied into a new stream positioned at 0 for the save.
                    var Result = new MemoryStream(Dest.ToArray());
                    Result.Position = 0;

                    var ds = sl.Get<IDocumentsService>();
                    // The filled form becomes the content of the D1 record created just above.
                    ds.SaveDocument(DocKey, Result);

                    return ds.ToDocumentKey(DocKey);
                }
            }
            catch (Exception e)
            {
                // Any caught exception ends in the key for D1 record "0".
                var DocKey = RecordUid.Parse("D1", "0");
                var ds = sl.Get<IDocumentsService>();
                return ds.ToDocumentKey(DocKey);
            }
        }

        /// <summary>
        /// Produces the Bonus4FSS form as "Bonus4FSS.pdf". It uses the Bonus4 field set with two
        /// changes: FM_Ort_Datum is filled from field 7045, and TST_vp is taken from field 7016
        /// instead of field 23.
        /// </summary>
        public string CHBonus4FSS(IChannelWriter writer, AppointmentRecordOptions options)
        {
            // A null options throws before the try and is the only exception the caller sees.
            if (options == null) throw new ArgumentNullException("options");
            var sl = Services;

            try
            {
                // The link check throws inside the try, so it produces the fallback key.
                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }

                // This key selects the Bonus4FSS template.
                var SourceKey = RecordUid.Parse("D1", "x0000000300000427");

                var X3Key = RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());
                var X3Is = sl.GetInfoAreaService(options.X3Link.InfoAreaId);
                var X3r = X3Is.CreateCommand<IReadCommand>();
                X3r.RecordId = options.X3Link.RecordId;
                // The ids are the Bonus4 list with 7045 and 7016 added and 23 left out, which
                // gives 38 ids.
                X3r.OutputFields.Add(new[] {
                                                7045, 7044, 7043, 7042, 7041, 7034, 7033, 7032, 7031, 7030, 
                                                7028, 7027, 7026, 7025, 7022, 7021, 7020, 7016, 7013, 7012, 
                                                7011, 7010, 7006, 7000, 76, 75, 74, 65, 64, 63, 49, 48, 47, 42, 41, 22, 21, 20 
                                            });
                var X3 = X3r.Execute();



                // No linked FI record means a null FIReq, which makes the address block throw.
                var FIReq = sl.FromInfoArea("FI").Select(2, 3, 7, 8, 10)
                .LinkedTo(LinkTools.CreateLink(X3Key))
                .LimitTo(1)
                .Execute()
                .FirstBusinessObjectOrDefault();


                // Source is filled with the template by LoadDocument.
                var Source = new MemoryStream();
                sl.Get<IDocumentsService>().LoadDocument(SourceKey, Source);

                using (var Dest = new MemoryStream())
                {
                    // The rewind lets the reader start at the beginning of the template.
                    Source.Position = 0;
                    PdfReader pdfReader = new PdfReader(Source);
                    PdfStamper pdfStamper = new PdfStamper(pdfReader, Dest);
                    AcroFields pdfFormFields = pdfStamper.AcroFields;

                    // The address block is filled from FI fields 2, 7, 8, 10 and 3.
                    pdfFormFields.SetField("Firma", FIReq.Get(2).ToString());
                    pdfFormFields.SetField("PLZ", FIReq.Get(7).ToString());
                    pdfFormFields.SetField("Ort", FIReq.Get(8).ToString());
                    pdfFormFields.SetField("Straße", FIReq.Get(10).ToString());
                    pdfFormFields.SetField("HDLNummer", FIReq.Get(3).ToString());

                    // FM_Ort_Datum comes from field 7045. The FSS variants and CHFFSGWBonus fill
                    // it, while the other bonus forms do not.
                    pdfFormFields.SetField("FM_Ort_Datum", X3.Get(7045).ToString());
                    pdfFormFields.SetField("teur5 ", X3.Get(7044).ToString());
                    pdfFormFields.SetField("teur4", X3.Get(7043).ToString());
                    pdfFormFields.SetField("ab5 ", X3.Get(7042).ToString());
                    pdfFormFields.SetField("ab4", X3.Get(7041).ToString());
                    // Produktbonus takes 7034, and the Formulartext and FML_ProdText fields below
                    // take 7026, 7025 and 7022.
                    pdfFormFields.SetField("Produktbonus", X3.Get(7034).ToString());
                    pdfFormFields.SetField("stufeproz5", X3.Get(7033).ToString());
                    pdfFormFields.SetField("stufeproz4", X3.Get(7032).ToString());
                    pdfFormFields.SetField("stufeteur5", X3.Get(7031).ToString());
                    pdfFormFields.SetField("stufeteur4", X3.Get(7030).ToString());
                    pdfFormFields.SetField("TST_partnernr", X3.Get(7028).ToString());
                    pdfFormFields.SetField("TST_plzort", X3.Get(7027).ToString());
                    pdfFormFields.SetField("Formulartext2", X3.Get(7026).ToString());
                    pdfFormFields.SetField("Formulartext1", X3.Get(7025).ToString());
                    pdfFormFields.SetField("FML_ProdText", X3.Get(7022).ToString());
                    pdfFormFields.SetField("TST_pb ", X3.Get(7021).ToString());
                    pdfFormFields.SetField("TST_gb", X3.Get(7020).ToString());
                    // TST_vp takes field 7016 here, not field 23 as in Bonus1 to Bonus4, and 23 is
                    // not in this method's read list.
                    pdfFormFields.SetField("TST_vp", X3.Get(7016).ToString());
                    pdfFormFields.SetField("teur3", X3.Get(7013).ToString());
                    pdfFormFields.SetField("teur2", X3.Get(7012).ToString());
                    pdfFormFields.SetField("teur1", X3.Get(7011).ToString());
                    pdfFormFields.SetField("ab1", X3.Get(7010).ToString());
                    pdfFormFields.SetField("Allgemein2", X3.Get(7006).ToString());
                    pdfFormFields.SetField("Allgemein", X3.Get(7000).ToString());
                    pdfFormFields.SetField("stufeproz3", X3.Get(76).ToString());
                    pdfFormFields.SetField("stufeproz2", X3.Get(75).ToString());
                    pdfFormFields.SetField("stufeproz1", X3.Get(74).ToString());
                    pdfFormFields.SetField("gültigab", X3.Get(65).ToString());
                    pdfFormFields.SetField("gültigbis", X3.Get(64).ToString());
                    // Produktquote takes field 63.
                    pdfFormFields.SetField("Produktquote", X3.Get(63).ToString());
                    pdfFormFields.SetField("Produktquote", X3.Get(63).ToString());
                    pdfFormFields.SetField("stufeteur3", X3.Get(49).ToString());
                    pdfFormFields.SetField("stufeteur2", X3.Get(48).ToString());
                    pdfFormFields.SetField("stufeteur1", X3.Get(47).ToString());
                    pdfFormFields.SetField("ab3", X3.Get(42).ToString());
                    pdfFormFields.SetField("ab2 ", X3.Get(41).ToString());
                    // Only three low TST_ fields remain here, taken from 22, 21 and 20.
                    pdfFormFields.SetField("TST_zahlung", X3.Get(22).ToString());
                    pdfFormFields.SetField("TST_bvart", X3.Get(21).ToString());
                    pdfFormFields.SetField("TST_herkunft", X3.Get(20).ToString());

                    // Flattening freezes the values into the page when the stamper closes.
                    pdfStamper.FormFlattening = true;
                    // The PDF in Dest is complete only after Close.
                    pdfStamper.Close();

                    var DocNew = sl.GetInfoAreaService("D1").CreateCommand<INewCommand>();
                    // The stored name is "Bonus4FSS.pdf".
                    DocNew.BusinessObject = new Documents(sl) { Name = "Bonus4FSS.pdf" };
                    DocNew.Execute();
                    var DocKey = DocNew.BusinessObject.Uid;

                    // The copy is rewound so that SaveDocument reads every byte.
                    var Result = new MemoryStream(Dest.ToArray());
                    Result.Position = 0;

                    var ds = sl.Get<IDocumentsService>();
                    // The flattened PDF becomes the content of the new record.
                    ds.SaveDocument(DocKey, Result);

                    return ds.ToDocumentKey(DocKey);
                }
            }
            catch (Exception e)
            {
                // Every failure caught here returns the key for D1 record "0".
                var DocKey = RecordUid.Parse("D1", "0");
                var ds = sl.Get<IDocumentsService>();
                return ds.ToDocumentKey(DocKey);
            }
        }

        /// <summary>
        /// Produces the Bonus2FSS form as "Bonus2FSS.pdf". It uses the Bonus2 field set with
        /// FM_Ort_Datum added from 7045 and TST_vp taken from 7016, not from 23. It has no product
        /// fields.
        /// </summary>
        public string CHBonus2FSS(IChannelWriter writer, AppointmentRecordOptions options)
        {
            // Only a null options escapes as an exception.
            if (options == null) throw new ArgumentNullException("options");
            var sl = Services;

            try
            {
                // An absent or invalid link ends in the fallback key.
                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }

                // This key selects the Bonus2FSS template.
                var SourceKey = RecordUid.Parse("D1", "x0000000300000425");

                var X3Key = RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());
                var X3Is = sl.GetInfoAreaService(options.X3Link.InfoAreaId);
                var X3r = X3Is.CreateCommand<IReadCommand>();
                X3r.RecordId = options.X3Link.RecordId;
                // The ids are the Bonus2 ids with 7045 and 7016 added and 23 left out. Every id
                // read below appears in this list.
                X3r.OutputFields.Add(new[] {
                                                7045, 7044, 7043, 7042, 7041, 7033, 7032, 7031, 7030, 7028, 
                                                7027, 7021, 7021, 7020, 7016, 7015, 7014, 7013, 7012, 7011, 
                                                7010, 7009, 7008, 7007, 7006, 7004, 7000, 76, 75, 74, 65, 64, 62, 51, 50, 49, 48, 47, 45, 42, 41, 40, 39, 38, 22, 21, 20 
                                            });
                var X3 = X3r.Execute();



                // The address block depends on this query finding a linked FI record.
                var FIReq = sl.FromInfoArea("FI").Select(2, 3, 7, 8, 10)
                .LinkedTo(LinkTools.CreateLink(X3Key))
                .LimitTo(1)
                .Execute()
                .FirstBusinessObjectOrDefault();


                // The template is loaded into memory before the stamping.
                var Source = new MemoryStream();
                sl.Get<IDocumentsService>().LoadDocument(SourceKey, Source);

                using (var Dest = new MemoryStream())
                {
                    // The rewind ensures that the reader parses from byte 0.
                    Source.Position = 0;
                    PdfReader pdfReader = new PdfReader(Source);
                    PdfStamper pdfStamper = new PdfStamper(pdfReader, Dest);
                    AcroFields pdfFormFields = pdfStamper.AcroFields;

                    // The FI address values fill Firma, PLZ, Ort, Straße and HDLNummer.
                    pdfFormFields.SetField("Firma", FIReq.Get(2).ToString());
                    pdfFormFields.SetField("PLZ", FIReq.Get(7).ToString());
                    pdfFormFields.SetField("Ort", FIReq.Get(8).ToString());
                    pdfFormFields.SetField("Straße", FIReq.Get(10).ToString());
                    pdfFormFields.SetField("HDLNummer", FIReq.Get(3).ToString());

                    // FM_Ort_Datum takes field 7045.
                    pdfFormFields.SetField("FM_Ort_Datum", X3.Get(7045).ToString());
                    pdfFormFields.SetField("teur5 ", X3.Get(7044).ToString());
                    pdfFormFields.SetField("teur4", X3.Get(7043).ToString());
                    pdfFormFields.SetField("ab5 ", X3.Get(7042).ToString());
                    pdfFormFields.SetField("ab4", X3.Get(7041).ToString());
                    pdfFormFields.SetField("stufeproz5", X3.Get(7033).ToString());
                    pdfFormFields.SetField("stufeproz4", X3.Get(7032).ToString());
                    pdfFormFields.SetField("stufeteur5", X3.Get(7031).ToString());
                    pdfFormFields.SetField("stufeteur4", X3.Get(7030).ToString());
                    pdfFormFields.SetField("TST_partnernr", X3.Get(7028).ToString());
                    pdfFormFields.SetField("TST_plzort", X3.Get(7027).ToString());
                    pdfFormFields.SetField("TST_pb ", X3.Get(7021).ToString());
                    pdfFormFields.SetField("TST_pb ", X3.Get(7021).ToString());
                    pdfFormFields.SetField("TST_gb", X3.Get(7020).ToString());
                    // TST_vp takes 7016, as in the other FSS forms.
                    pdfFormFields.SetField("TST_vp", X3.Get(7016).ToString());
                    // versquotext3 and versquotext2 come from 7015 and 7014, and versquotext1
                    // comes from 7004 below.
                    pdfFormFields.SetField("versquotext3", X3.Get(7015).ToString());
                    pdfFormFields.SetField("versquotext2", X3.Get(7014).ToString());
                    pdfFormFields.SetField("teur3", X3.Get(7013).ToString());
                    pdfFormFields.SetField("teur2", X3.Get(7012).ToString());
                    pdfFormFields.SetField("teur1", X3.Get(7011).ToString());
                    pdfFormFields.SetField("ab1", X3.Get(7010).ToString());
                    // versstaff3 to versstaff1 take 7009 to 7007.
                    pdfFormFields.SetField("versstaff3", X3.Get(7009).ToString());
                    pdfFormFields.SetField("versstaff2", X3.Get(7008).ToString());
                    pdfFormFields.SetField("versstaff1", X3.Get(7007).ToString());
                    pdfFormFields.SetField("Allgemein2", X3.Get(7006).ToString());
                    pdfFormFields.SetField("versquotext1", X3.Get(7004).ToString());
                    pdfFormFields.SetField("Allgemein", X3.Get(7000).ToString());
                    pdfFormFields.SetField("stufeproz3", X3.Get(76).ToString());
                    pdfFormFields.SetField("stufeproz2", X3.Get(75).ToString());
                    pdfFormFields.SetField("stufeproz1", X3.Get(74).ToString());
                    pdfFormFields.SetField("gültigab", X3.Get(65).ToString());
                    pdfFormFields.SetField("gültigbis", X3.Get(64).ToString());
                    // versqou3 to versqou1 take 62, 51 and 50.
                    pdfFormFields.SetField("versqou3 ", X3.Get(62).ToString());
                    pdfFormFields.SetField("versqou2 ", X3.Get(51).ToString());
                    pdfFormFields.SetField("versqou1", X3.Get(50).ToString());
                    pdfFormFields.SetField("stufeteur3", X3.Get(49).ToString());
                    pdfFormFields.SetField("stufeteur2", X3.Get(48).ToString());
                    pdfFormFields.SetField("stufeteur1", X3.Get(47).ToString());
                    // Versbontext takes 45, and the ab32, ab22 and ab12 row below takes 40, 39 and
                    // 38.
                    pdfFormFields.SetField("Versbontext", X3.Get(45).ToString());
                    pdfFormFields.SetField("ab3", X3.Get(42).ToString());
                    pdfFormFields.SetField("ab2 ", X3.Get(41).ToString());
                    pdfFormFields.SetField("ab32", X3.Get(40).ToString());
                    pdfFormFields.SetField("ab22", X3.Get(39).ToString());
                    pdfFormFields.SetField("ab12", X3.Get(38).ToString());
                    pdfFormFields.SetField("TST_zahlung", X3.Get(22).ToString());
                    pdfFormFields.SetField("TST_bvart", X3.Get(21).ToString());
                    pdfFormFields.SetField("TST_herkunft", X3.Get(20).ToString());

                    // Flattening makes the output read-only content.
                    pdfStamper.FormFlattening = true;
                    // Close finishes the PDF in Dest before the copy.
                    pdfStamper.Close();

                    var DocNew = sl.GetInfoAreaService("D1").CreateCommand<INewCommand>();
                    // The stored name is "Bonus2FSS.pdf".
                    DocNew.BusinessObject = new Documents(sl) { Name = "Bonus2FSS.pdf" };
                    DocNew.Execute();
                    var DocKey = DocNew.BusinessObject.Uid;

                    // A rewound copy of the finished bytes is passed to the save.
                    var Result = new MemoryStream(Dest.ToArray());
                    Result.Position = 0;

                    var ds = sl.Get<IDocumentsService>();
                    // The filled PDF is saved under the new record's Uid.
                    ds.SaveDocument(DocKey, Result);

                    return ds.ToDocumentKey(DocKey);
                }
            }
            catch (Exception e)
            {
                // Any caught exception yields the key for D1 record "0".
                var DocKey = RecordUid.Parse("D1", "0");
                var ds = sl.Get<IDocumentsService>();
                return ds.ToDocumentKey(DocKey);
            }
        }

        /// <summary>
        /// Produces the Bonus3FSS form as "Bonus3FSS.pdf". It reads the same values as Bonus3, adds
        /// FM_Ort_Datum from 7045 and takes TST_vp from 7016 instead of 23, so it fills the most
        /// fields of any method here.
        /// </summary>
        public string CHBonus3FSS(IChannelWriter writer, AppointmentRecordOptions options)
        {
            // A null options is refused before the try.
            if (options == null) throw new ArgumentNullException("options");
            var sl = Services;

            try
            {
                // An invalid or absent link results in the fallback key.
                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }

                // This key selects the Bonus3FSS template.
                var SourceKey = RecordUid.Parse("D1", "x0000000300000426");

                var X3Key = RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());
                var X3Is = sl.GetInfoAreaService(options.X3Link.InfoAreaId);
                var X3r = X3Is.CreateCommand<IReadCommand>();
                X3r.RecordId = options.X3Link.RecordId;
                // The ids are the Bonus3 list with 7045 and 7016 added and 23 left out, which
                // gives 51 ids.
                X3r.OutputFields.Add(new[] {
                                                7045, 7044, 7043, 7042, 7041, 7034, 7033, 7032, 7031, 7030, 
                                                7028, 7027, 7026, 7025, 7022, 7021, 7020, 7016, 7015, 7014,
                                                7013, 7012, 7011, 7010, 7009, 7008, 7007, 7006, 7004, 7000, 
                                                76, 75, 74, 65, 64, 63, 62, 51, 50, 49, 48, 47, 45, 42, 41, 40, 39, 38, 22, 21, 20 
                                            });
                var X3 = X3r.Execute();



                // The first linked FI record provides the address values; without one, the method
                // returns the fallback key.
                var FIReq = sl.FromInfoArea("FI").Select(2, 3, 7, 8, 10)
                .LinkedTo(LinkTools.CreateLink(X3Key))
                .LimitTo(1)
                .Execute()
                .FirstBusinessObjectOrDefault();


                // Source receives the Bonus3FSS template.
                var Source = new MemoryStream();
                sl.Get<IDocumentsService>().LoadDocument(SourceKey, Source);

                using (var Dest = new MemoryStream())
                {
                    // The rewind puts the reader at the first byte.
                    Source.Position = 0;
                    PdfReader pdfReader = new PdfReader(Source);
                    PdfStamper pdfStamper = new PdfStamper(pdfReader, Dest);
                    AcroFields pdfFormFields = pdfStamper.AcroFields;

                    // The address block comes from the FI record.
                    pdfFormFields.SetField("Firma", FIReq.Get(2).ToString());
                    pdfFormFields.SetField("PLZ", FIReq.Get(7).ToString());
                    pdfFormFields.SetField("Ort", FIReq.Get(8).ToString());
                    pdfFormFields.SetField("Straße", FIReq.Get(10).ToString());
                    pdfFormFields.SetField("HDLNummer", FIReq.Get(3).ToString());

                    // FM_Ort_Datum takes field 7045.
                    pdfFormFields.SetField("FM_Ort_Datum", X3.Get(7045).ToString());
                    pdfFormFields.SetField("teur5 ", X3.Get(7044).ToString());
                    pdfFormFields.SetField("teur4", X3.Get(7043).ToString());
                    pdfFormFields.SetField("ab5 ", X3.Get(7042).ToString());
                    pdfFormFields.SetField("ab4", X3.Get(7041).ToString());
                    // The product fields take 7034, 7026, 7025 and 7022.
                    pdfFormFields.SetField("Produktbonus", X3.Get(7034).ToString());
                    pdfFormFields.SetField("stufeproz5", X3.Get(7033).ToString());
                    pdfFormFields.SetField("stufeproz4", X3.Get(7032).ToString());
                    pdfFormFields.SetField("stufeteur5", X3.Get(7031).ToString());
                    pdfFormFields.SetField("stufeteur4", X3.Get(7030).ToString());
                    pdfFormFields.SetField("TST_partnernr", X3.Get(7028).ToString());
                    pdfFormFields.SetField("TST_plzort", X3.Get(7027).ToString());
                    pdfFormFields.SetField("Formulartext2", X3.Get(7026).ToString());
                    pdfFormFields.SetField("Formulartext1", X3.Get(7025).ToString());
                    pdfFormFields.SetField("FML_ProdText", X3.Get(7022).ToString());
                    pdfFormFields.SetField("TST_pb ", X3.Get(7021).ToString());
                    pdfFormFields.SetField("TST_gb", X3.Get(7020).ToString());
                    // TST_vp takes 7016, as in every FSS variant.
                    pdfFormFields.SetField("TST_vp", X3.Get(7016).ToString());
                    // The versquotext, versstaff and versqou fields follow the same ids as in
                    // Bonus3.
                    pdfFormFields.SetField("versquotext3", X3.Get(7015).ToString());
                    pdfFormFields.SetField("versquotext2", X3.Get(7014).ToString());
                    pdfFormFields.SetField("teur3", X3.Get(7013).ToString());
                    pdfFormFields.SetField("teur2", X3.Get(7012).ToString());
                    pdfFormFields.SetField("teur1", X3.Get(7011).ToString());
                    pdfFormFields.SetField("ab1", X3.Get(7010).ToString());
                    pdfFormFields.SetField("versstaff3", X3.Get(7009).ToString());
                    pdfFormFields.SetField("versstaff2", X3.Get(7008).ToString());
                    pdfFormFields.SetField("versstaff1", X3.Get(7007).ToString());
                    pdfFormFields.SetField("Allgemein2", X3.Get(7006).ToString());
                    pdfFormFields.SetField("versquotext1", X3.Get(7004).ToString());
                    pdfFormFields.SetField("Allgemein", X3.Get(7000).ToString());
                    pdfFormFields.SetField("stufeproz3", X3.Get(76).ToString());
                    pdfFormFields.SetField("stufeproz2", X3.Get(75).ToString());
                    pdfFormFields.SetField("stufeproz1", X3.Get(74).ToString());
                    pdfFormFields.SetField("gültigab", X3.Get(65).ToString());
                    pdfFormFields.SetField("gültigbis", X3.Get(64).ToString());
                    // Produktquote takes 63.
                    pdfFormFields.SetField("Produktquote", X3.Get(63).ToString());
                    pdfFormFields.SetField("Produktquote", X3.Get(63).ToString());
                    pdfFormFields.SetField("versqou3 ", X3.Get(62).ToString());
                    pdfFormFields.SetField("versqou2 ", X3.Get(51).ToString());
                    pdfFormFields.SetField("versqou1", X3.Get(50).ToString());
                    pdfFormFields.SetField("stufeteur3", X3.Get(49).ToString());
                    pdfFormFields.SetField("stufeteur2", X3.Get(48).ToString());
                    pdfFormFields.SetField("stufeteur1", X3.Get(47).ToString());
                    // Versbontext takes 45, and the second threshold row below takes 40, 39 and
                    // 38.
                    pdfFormFields.SetField("Versbontext", X3.Get(45).ToString());
                    pdfFormFields.SetField("ab3", X3.Get(42).ToString());
                    pdfFormFields.SetField("ab2 ", X3.Get(41).ToString());
                    pdfFormFields.SetField("ab32", X3.Get(40).ToString());
                    pdfFormFields.SetField("ab22", X3.Get(39).ToString());
                    pdfFormFields.SetField("ab12", X3.Get(38).ToString());
                    pdfFormFields.SetField("TST_zahlung", X3.Get(22).ToString());
                    pdfFormFields.SetField("TST_bvart", X3.Get(21).ToString());
                    pdfFormFields.SetField("TST_herkunft", X3.Get(20).ToString());

                    // The fields are flattened into page content on close.
                    pdfStamper.FormFlattening = true;
                    // Close must precede the copy of Dest.
                    pdfStamper.Close();

                    var DocNew = sl.GetInfoAreaService("D1").CreateCommand<INewCommand>();
                    // The stored name is "Bonus3FSS.pdf".
                    DocNew.BusinessObject = new Documents(sl) { Name = "Bonus3FSS.pdf" };
                    DocNew.Execute();
                    var DocKey = DocNew.BusinessObject.Uid;

                    // The copy starts at position 0 for the save.
                    var Result = new MemoryStream(Dest.ToArray());
                    Result.Position = 0;

                    var ds = sl.Get<IDocumentsService>();
                    // The result is stored as the content of the new D1 record.
                    ds.SaveDocument(DocKey, Result);

                    return ds.ToDocumentKey(DocKey);
                }
            }
            catch (Exception e)
            {
                // Any caught failure returns the key for D1 record "0".
                var DocKey = RecordUid.Parse("D1", "0");
                var ds = sl.Get<IDocumentsService>();
                return ds.ToDocumentKey(DocKey);
            }
        }

        /// <summary>
        /// Produces the Bonus1FSS form as "Bonus1FSS.pdf". It uses the Bonus1 field set with
        /// FM_Ort_Datum added from 7045 and TST_vp taken from 7016 instead of 23.
        /// </summary>
        public string CHBonus1FSS(IChannelWriter writer, AppointmentRecordOptions options)
        {
            // Only a null options is thrown to the caller.
            if (options == null) throw new ArgumentNullException("options");
            var sl = Services;

            try
            {
                // The link check is caught like any other failure, so it ends in the fallback key.
                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }

                // This key selects the Bonus1FSS template.
                var SourceKey = RecordUid.Parse("D1", "x00000003000003c1");

                var X3Key = RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());
                var X3Is = sl.GetInfoAreaService(options.X3Link.InfoAreaId);
                var X3r = X3Is.CreateCommand<IReadCommand>();
                X3r.RecordId = options.X3Link.RecordId;
                // The ids are the Bonus1 list with 7045 and 7016 added and 23 left out, which
                // gives 33 ids.
                X3r.OutputFields.Add(new[] {
                                                7045, 7044, 7043, 7042, 7041, 7033, 7032, 7031, 7030, 7028, 
                                                7027, 7021, 7020, 7016, 7013, 7012, 7011, 7010, 7006, 7000, 
                                                76, 75, 74, 65, 64, 49, 48, 47, 42, 41, 22, 21, 20 
                                            });
                var X3 = X3r.Execute();



                // The query result is null when no FI record is linked, and the address block then
                // throws.
                var FIReq = sl.FromInfoArea("FI").Select(2, 3, 7, 8, 10)
                .LinkedTo(LinkTools.CreateLink(X3Key))
                .LimitTo(1)
                .Execute()
                .FirstBusinessObjectOrDefault();


                // The template bytes are held in memory for the reader.
                var Source = new MemoryStream();
                sl.Get<IDocumentsService>().LoadDocument(SourceKey, Source);

                using (var Dest = new MemoryStream())
                {
                    // The rewind lets the reader parse from byte 0.
                    Source.Position = 0;
                    PdfReader pdfReader = new PdfReader(Source);
                    PdfStamper pdfStamper = new PdfStamper(pdfReader, Dest);
                    AcroFields pdfFormFields = pdfStamper.AcroFields;

                    // The FI address values fill the same five form fields.
                    pdfFormFields.SetField("Firma", FIReq.Get(2).ToString());
                    pdfFormFields.SetField("PLZ", FIReq.Get(7).ToString());
                    pdfFormFields.SetField("Ort", FIReq.Get(8).ToString());
                    pdfFormFields.SetField("Straße", FIReq.Get(10).ToString());
                    pdfFormFields.SetField("HDLNummer", FIReq.Get(3).ToString());

                    // FM_Ort_Datum takes field 7045.
                    pdfFormFields.SetField("FM_Ort_Datum", X3.Get(7045).ToString());
                    pdfFormFields.SetField("teur5 ", X3.Get(7044).ToString());
                    pdfFormFields.SetField("teur4", X3.Get(7043).ToString());
                    pdfFormFields.SetField("ab5 ", X3.Get(7042).ToString());
                    pdfFormFields.SetField("ab4", X3.Get(7041).ToString());
                    pdfFormFields.SetField("stufeproz5", X3.Get(7033).ToString());
                    pdfFormFields.SetField("stufeproz4", X3.Get(7032).ToString());
                    pdfFormFields.SetField("stufeteur5", X3.Get(7031).ToString());
                    pdfFormFields.SetField("stufeteur4", X3.Get(7030).ToString());
                    pdfFormFields.SetField("TST_partnernr", X3.Get(7028).ToString());
                    pdfFormFields.SetField("TST_plzort", X3.Get(7027).ToString());
                    pdfFormFields.SetField("TST_pb ", X3.Get(7021).ToString());
                    pdfFormFields.SetField("TST_gb", X3.Get(7020).ToString());
                    // TST_vp takes 7016 rather than 23.
                    pdfFormFields.SetField("TST_vp", X3.Get(7016).ToString());
                    pdfFormFields.SetField("teur3", X3.Get(7013).ToString());
                    pdfFormFields.SetField("teur2", X3.Get(7012).ToString());
                    pdfFormFields.SetField("teur1", X3.Get(7011).ToString());
                    pdfFormFields.SetField("ab1", X3.Get(7010).ToString());
                    pdfFormFields.SetField("Allgemein2", X3.Get(7006).ToString());
                    pdfFormFields.SetField("Allgemein", X3.Get(7000).ToString());
                    pdfFormFields.SetField("stufeproz3", X3.Get(76).ToString());
                    pdfFormFields.SetField("stufeproz2", X3.Get(75).ToString());
                    pdfFormFields.SetField("stufeproz1", X3.Get(74).ToString());
                    // The validity dates map 65 to gültigab and 64 to gültigbis.
                    pdfFormFields.SetField("gültigab", X3.Get(65).ToString());
                    pdfFormFields.SetField("gültigbis", X3.Get(64).ToString());
                    pdfFormFields.SetField("stufeteur3", X3.Get(49).ToString());
                    pdfFormFields.SetField("stufeteur2", X3.Get(48).ToString());
                    pdfFormFields.SetField("stufeteur1", X3.Get(47).ToString());
                    pdfFormFields.SetField("ab3", X3.Get(42).ToString());
                    pdfFormFields.SetField("ab2 ", X3.Get(41).ToString());
                    pdfFormFields.SetField("TST_zahlung", X3.Get(22).ToString());
                    pdfFormFields.SetField("TST_bvart", X3.Get(21).ToString());
                    pdfFormFields.SetField("TST_herkunft", X3.Get(20).ToString());

                    // Flattening applies when Close runs.
                    pdfStamper.FormFlattening = true;
                    // Dest holds the finished PDF only after this call.
                    pdfStamper.Close();

                    var DocNew = sl.GetInfoAreaService("D1").CreateCommand<INewCommand>();
                    // The stored name is "Bonus1FSS.pdf".
                    DocNew.BusinessObject = new Documents(sl) { Name = "Bonus1FSS.pdf" };
                    DocNew.Execute();
                    var DocKey = DocNew.BusinessObject.Uid;

                    // The bytes are copied and rewound for the save.
                    var Result = new MemoryStream(Dest.ToArray());
                    Result.Position = 0;

                    var ds = sl.Get<IDocumentsService>();
                    // The flattened form is saved as the new record's content.
                    ds.SaveDocument(DocKey, Result);

                    return ds.ToDocumentKey(DocKey);
                }
            }
            catch (Exception e)
            {
                // On a caught failure the key for D1 record "0" is returned.
                var DocKey = RecordUid.Parse("D1", "0");
                var ds = sl.Get<IDocumentsService>();
                return ds.ToDocumentKey(DocKey);
            }
        }

        /// <summary>
        /// Produces the FFSGWBonus form as "FFSGWBonus.pdf". Its field set differs from the bonus
        /// tiers: it fills six HF_Stufe fields, three stufeproz and three stufeteur fields,
        /// FM_Ort_Datum, the TST_ fields and TST_laufnr. It sets no teur, ab, Allgemein or validity
        /// fields.
        /// </summary>
        public string CHFFSGWBonus(IChannelWriter writer, AppointmentRecordOptions options)
        {
            // A null options throws before the try.
            if (options == null) throw new ArgumentNullException("options");
            var sl = Services;

            try
            {
                // A missing or invalid link leads to the fallback key.
                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }

                // This key selects the FFSGWBonus template.
                var SourceKey = RecordUid.Parse("D1", "x000000030001cf86");

                var X3Key = RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());
                var X3Is = sl.GetInfoAreaService(options.X3Link.InfoAreaId);
                var X3r = X3Is.CreateCommand<IReadCommand>();
                X3r.RecordId = options.X3Link.RecordId;
                // The list holds 20 ids: the six ids 7035 to 7040, field 5, and a subset of the
                // ids the bonus forms use.
                X3r.OutputFields.Add(new[] { 7045, 7040, 7039, 7038, 7037, 7036, 7035, 7021, 7020, 76, 75, 74, 49, 48, 47, 23, 22, 21, 20, 5 });
                var X3 = X3r.Execute();



                // As in the other methods, no linked FI record leads to the fallback key.
                var FIReq = sl.FromInfoArea("FI").Select(2, 3, 7, 8, 10)
                .LinkedTo(LinkTools.CreateLink(X3Key))
                .LimitTo(1)
                .Execute()
                .FirstBusinessObjectOrDefault();


                // The template is loaded into memory.
                var Source = new MemoryStream();
                sl.Get<IDocumentsService>().LoadDocument(SourceKey, Source);

                using (var Dest = new MemoryStream())
                {
                    // The rewind lets the reader start at byte 0.
                    Source.Position = 0;
                    PdfReader pdfReader = new PdfReader(Source);
                    PdfStamper pdfStamper = new PdfStamper(pdfReader, Dest);
                    AcroFields pdfFormFields = pdfStamper.AcroFields;

                    // The address values come from the FI record.
                    pdfFormFields.SetField("Firma", FIReq.Get(2).ToString());
                    pdfFormFields.SetField("PLZ", FIReq.Get(7).ToString());
                    pdfFormFields.SetField("Ort", FIReq.Get(8).ToString());
                    pdfFormFields.SetField("Straße", FIReq.Get(10).ToString());
                    pdfFormFields.SetField("HDLNummer", FIReq.Get(3).ToString());

                    // FM_Ort_Datum takes field 7045.
                    pdfFormFields.SetField("FM_Ort_Datum", X3.Get(7045).ToString());
                    // The HF_Stufe fields map in descending order: 7040, 7039 and 7038 fill
                    // Stufe3, Stufe2 and Stufe1 of the _200 set, and 7037, 7036 and 7035 fill the
                    // same stages of the _100 set. For example, HF_Stufe1_100 takes 7035.
                    pdfFormFields.SetField("HF_Stufe3_200", X3.Get(7040).ToString());
                    pdfFormFields.SetField("HF_Stufe2_200", X3.Get(7039).ToString());
                    pdfFormFields.SetField("HF_Stufe1_200", X3.Get(7038).ToString());
                    pdfFormFields.SetField("HF_Stufe3_100", X3.Get(7037).ToString());
                    pdfFormFields.SetField("HF_Stufe2_100", X3.Get(7036).ToString());
                    pdfFormFields.SetField("HF_Stufe1_100", X3.Get(7035).ToString());
                    // This name has a space on both sides, and SetField looks it up exactly as
                    // written.
                    pdfFormFields.SetField(" TST_pb ", X3.Get(7021).ToString());
                    pdfFormFields.SetField("TST_gb", X3.Get(7020).ToString());
                    // stufeproz1 to stufeproz3 take 74 to 76, and stufeteur1 to stufeteur3 take 47
                    // to 49.
                    pdfFormFields.SetField("stufeproz3", X3.Get(76).ToString());
                    pdfFormFields.SetField("stufeproz2", X3.Get(75).ToString());
                    pdfFormFields.SetField("stufeproz1", X3.Get(74).ToString());
                    pdfFormFields.SetField("stufeteur3", X3.Get(49).ToString());
                    pdfFormFields.SetField("stufeteur2", X3.Get(48).ToString());
                    pdfFormFields.SetField("stufeteur1", X3.Get(47).ToString());
                    // Unlike the FSS forms, TST_vp takes field 23 here.
                    pdfFormFields.SetField("TST_vp", X3.Get(23).ToString());
                    pdfFormFields.SetField("TST_zahlung", X3.Get(22).ToString());
                    pdfFormFields.SetField("TST_bvart", X3.Get(21).ToString());
                    pdfFormFields.SetField("TST_herkunft", X3.Get(20).ToString());
                    // TST_laufnr takes field 5, which no other method in this class reads.
                    pdfFormFields.SetField("TST_laufnr", X3.Get(5).ToString());

                    // Flattening is applied on close.
                    pdfStamper.FormFlattening = true;
                    // The output in Dest is complete after Close.
                    pdfStamper.Close();

                    var DocNew = sl.GetInfoAreaService("D1").CreateCommand<INewCommand>();
                    // The stored name is "FFSGWBonus.pdf".
                    DocNew.BusinessObject = new Documents(sl) { Name = "FFSGWBonus.pdf" };
                    DocNew.Execute();
                    var DocKey = DocNew.BusinessObject.Uid;

                    // The bytes are copied into a fresh stream at position 0.
                    var Result = new MemoryStream(Dest.ToArray());
                    Result.Position = 0;

                    var ds = sl.Get<IDocumentsService>();
                    // The flattened PDF is saved under the new record.
                    ds.SaveDocument(DocKey, Result);

                    return ds.ToDocumentKey(DocKey);
                }
            }
            catch (Exception e)
            {
                // Any caught exception returns the key for D1 record "0".
                var DocKey = RecordUid.Parse("D1", "0");
                var ds = sl.Get<IDocumentsService>();
                return ds.ToDocumentKey(DocKey);
            }
        }

        /// <summary>
        /// Produces the ZusatzOFLBLB form as "ZusatzOFLBLB.pdf". It fills only the FI address block
        /// and the two validity dates.
        /// </summary>
        public string CHZusatzOFLBLB(IChannelWriter writer, AppointmentRecordOptions options)
        {
            // Only a null options reaches the caller as an exception.
            if (options == null) throw new ArgumentNullException("options");
            var sl = Services;

            try
            {
                // An invalid link ends in the fallback key.
                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }

                // This key selects the ZusatzOFLBLB template.
                var SourceKey = RecordUid.Parse("D1", "x000000030001cf5e");

                var X3Key = RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());
                var X3Is = sl.GetInfoAreaService(options.X3Link.InfoAreaId);
                var X3r = X3Is.CreateCommand<IReadCommand>();
                X3r.RecordId = options.X3Link.RecordId;
                // Only fields 64 and 65 are read. They are listed in ascending order, which has no
                // effect, because each value is fetched by id.
                X3r.OutputFields.Add(new[] { 64, 65 });
                var X3 = X3r.Execute();



                // The linked FI record supplies most of this form, and a null result leads to the
                // fallback key.
                var FIReq = sl.FromInfoArea("FI").Select(2, 3, 7, 8, 10)
                .LinkedTo(LinkTools.CreateLink(X3Key))
                .LimitTo(1)
                .Execute()
                .FirstBusinessObjectOrDefault();


                // The template is loaded into memory.
                var Source = new MemoryStream();
                sl.Get<IDocumentsService>().LoadDocument(SourceKey, Source);

                using (var Dest = new MemoryStream())
                {
                    // The rewind lets the reader start at byte 0.
                    Source.Position = 0;
                    PdfReader pdfReader = new PdfReader(Source);
                    PdfStamper pdfStamper = new PdfStamper(pdfReader, Dest);
                    AcroFields pdfFormFields = pdfStamper.AcroFields;

                    // The FI address values fill the five address fields.
                    pdfFormFields.SetField("Firma", FIReq.Get(2).ToString());
                    pdfFormFields.SetField("PLZ", FIReq.Get(7).ToString());
                    pdfFormFields.SetField("Ort", FIReq.Get(8).ToString());
                    pdfFormFields.SetField("Straße", FIReq.Get(10).ToString());
                    pdfFormFields.SetField("HDLNummer", FIReq.Get(3).ToString());

                    // gültigbis takes 64 and gültigab takes 65, as in every method here.
                    pdfFormFields.SetField("gültigbis", X3.Get(64).ToString());
                    pdfFormFields.SetField("gültigab", X3.Get(65).ToString());

                    // Flattening applies on close.
                    pdfStamper.FormFlattening = true;
                    // Close completes the PDF before the copy.
                    pdfStamper.Close();

                    var DocNew = sl.GetInfoAreaService("D1").CreateCommand<INewCommand>();
                    // The stored name is "ZusatzOFLBLB.pdf".
                    DocNew.BusinessObject = new Documents(sl) { Name = "ZusatzOFLBLB.pdf" };
                    DocNew.Execute();
                    var DocKey = DocNew.BusinessObject.Uid;

                    // The copy is rewound for the save.
                    var Result = new MemoryStream(Dest.ToArray());
                    Result.Position = 0;

                    var ds = sl.Get<IDocumentsService>();
                    // The result is saved as the content of the new record.
                    ds.SaveDocument(DocKey, Result);

                    return ds.ToDocumentKey(DocKey);
                }
            }
            catch (Exception e)
            {
                // On a caught failure the key for D1 record "0" is returned.
                var DocKey = RecordUid.Parse("D1", "0");
                var ds = sl.Get<IDocumentsService>();
                return ds.ToDocumentKey(DocKey);
            }
        }

        /// <summary>
        /// Produces the ZusatzLSP form as "ZusatzLSP.pdf". It fills the address block, the validity
        /// dates and the gesellschafter field from record field 79.
        /// </summary>
        public string CHZusatzLSP(IChannelWriter writer, AppointmentRecordOptions options)
        {
            // A null options throws before the try.
            if (options == null) throw new ArgumentNullException("options");
            var sl = Services;

            try
            {
                // A missing link results in the fallback key.
                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }

                // This key selects the ZusatzLSP template.
                var SourceKey = RecordUid.Parse("D1", "x000000030001cf72");

                var X3Key = RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());
                var X3Is = sl.GetInfoAreaService(options.X3Link.InfoAreaId);
                var X3r = X3Is.CreateCommand<IReadCommand>();
                X3r.RecordId = options.X3Link.RecordId;
                // Fields 64, 65 and 79 are read. 79 is read by no other method here.
                X3r.OutputFields.Add(new[] { 64, 65, 79 });
                var X3 = X3r.Execute();



                // A null FI result makes the address block throw.
                var FIReq = sl.FromInfoArea("FI").Select(2, 3, 7, 8, 10)
                .LinkedTo(LinkTools.CreateLink(X3Key))
                .LimitTo(1)
                .Execute()
                .FirstBusinessObjectOrDefault();


                // The template is loaded into memory.
                var Source = new MemoryStream();
                sl.Get<IDocumentsService>().LoadDocument(SourceKey, Source);

                using (var Dest = new MemoryStream())
                {
                    // The rewind lets the reader start at byte 0.
                    Source.Position = 0;
                    PdfReader pdfReader = new PdfReader(Source);
                    PdfStamper pdfStamper = new PdfStamper(pdfReader, Dest);
                    AcroFields pdfFormFields = pdfStamper.AcroFields;

                    // The address block is filled from the FI record.
                    pdfFormFields.SetField("Firma", FIReq.Get(2).ToString());
                    pdfFormFields.SetField("PLZ", FIReq.Get(7).ToString());
                    pdfFormFields.SetField("Ort", FIReq.Get(8).ToString());
                    pdfFormFields.SetField("Straße", FIReq.Get(10).ToString());
                    pdfFormFields.SetField("HDLNummer", FIReq.Get(3).ToString());

                    pdfFormFields.SetField("gültigbis", X3.Get(64).ToString());
                    pdfFormFields.SetField("gültigab", X3.Get(65).ToString());
                    // gesellschafter takes field 79.
                    pdfFormFields.SetField("gesellschafter", X3.Get(79).ToString());

                    // Flattening applies on close.
                    pdfStamper.FormFlattening = true;
                    // Dest holds the complete PDF after Close.
                    pdfStamper.Close();

                    var DocNew = sl.GetInfoAreaService("D1").CreateCommand<INewCommand>();
                    // The stored name is "ZusatzLSP.pdf".
                    DocNew.BusinessObject = new Documents(sl) { Name = "ZusatzLSP.pdf" };
                    DocNew.Execute();
                    var DocKey = DocNew.BusinessObject.Uid;

                    // The bytes are copied and rewound for the save.
                    var Result = new MemoryStream(Dest.ToArray());
                    Result.Position = 0;

                    var ds = sl.Get<IDocumentsService>();
                    // The PDF is saved as the new record's content.
                    ds.SaveDocument(DocKey, Result);

                    return ds.ToDocumentKey(DocKey);
                }
            }
            catch (Exception e)
            {
                // Any caught exception returns the key for D1 record "0".
                var DocKey = RecordUid.Parse("D1", "0");
                var ds = sl.Get<IDocumentsService>();
                return ds.ToDocumentKey(DocKey);
            }
        }
        

        /// <summary>
        /// Produces the ZusatzOFL form as "ZusatzOFL.pdf". It reads and fills the same values as
        /// ZusatzOFLBLB but loads a different template.
        /// </summary>
        public string CHZusatzOFL(IChannelWriter writer, AppointmentRecordOptions options)
        {
            // Only a null options leaves as an exception.
            if (options == null) throw new ArgumentNullException("options");
            var sl = Services;

            try
            {
                // A missing or invalid link yields the fallback key.
                if (options.X3Link == null || !options.X3Link.IsValid)
                {
                    throw new InvalidOperationException("X3 link is required!");
                }

                // This key selects the ZusatzOFL template.
                var SourceKey = RecordUid.Parse("D1", "x000000030001d0a6");

                var X3Key = RecordUid.Parse(options.X3Link.InfoAreaId, options.X3Link.RecordId.ToString());
                var X3Is = sl.GetInfoAreaService(options.X3Link.InfoAreaId);
                var X3r = X3Is.CreateCommand<IReadCommand>();
                X3r.RecordId = options.X3Link.RecordId;
                // Only the validity dates 64 and 65 are read from the record.
                X3r.OutputFields.Add(new[] { 64, 65 });
                var X3 = X3r.Execute();



                // Without a linked FI record the method ends in the fallback key.
                var FIReq = sl.FromInfoArea("FI").Select(2, 3, 7, 8, 10)
                .LinkedTo(LinkTools.CreateLink(X3Key))
                .LimitTo(1)
                .Execute()
                .FirstBusinessObjectOrDefault();


                // The template is loaded into memory.
                var Source = new MemoryStream();
                sl.Get<IDocumentsService>().LoadDocument(SourceKey, Source);

                using (var Dest = new MemoryStream())
                {
                    // The rewind lets the reader start at byte 0.
                    Source.Position = 0;
                    PdfReader pdfReader = new PdfReader(Source);
                    PdfStamper pdfStamper = new PdfStamper(pdfReader, Dest);
                    AcroFields pdfFormFields = pdfStamper.AcroFields;

                    // The address values fill the five FI-based fields.
                    pdfFormFields.SetField("Firma", FIReq.Get(2).ToString());
                    pdfFormFields.SetField("PLZ", FIReq.Get(7).ToString());
                    pdfFormFields.SetField("Ort", FIReq.Get(8).ToString());
                    pdfFormFields.SetField("Straße", FIReq.Get(10).ToString());
                    pdfFormFields.SetField("HDLNummer", FIReq.Get(3).ToString());

                    // The validity dates map 64 to gültigbis and 65 to gültigab.
                    pdfFormFields.SetField("gültigbis", X3.Get(64).ToString());
                    pdfFormFields.SetField("gültigab", X3.Get(65).ToString());

                    // Flattening applies on close.
                    pdfStamper.FormFlattening = true;
                    // Close finishes the PDF before the copy.
                    pdfStamper.Close();

                    var DocNew = sl.GetInfoAreaService("D1").CreateCommand<INewCommand>();
                    // The stored name is "ZusatzOFL.pdf".
                    DocNew.BusinessObject = new Documents(sl) { Name = "ZusatzOFL.pdf" };
                    DocNew.Execute();
                    var DocKey = DocNew.BusinessObject.Uid;

                    // The copy is rewound for the save.
                    var Result = new MemoryStream(Dest.ToArray());
                    Result.Position = 0;

                    var ds = sl.Get<IDocumentsService>();
                    // The filled form is saved under the new record.
                    ds.SaveDocument(DocKey, Result);

                    return ds.ToDocumentKey(DocKey);
                }
            }
            catch (Exception e)
            {
                // On any caught failure the key for D1 record "0" is returned.
                var DocKey = RecordUid.Parse("D1", "0");
                var ds = sl.Get<IDocumentsService>();
                return ds.ToDocumentKey(DocKey);
            }
        }

    }
}
