/*
 * Wraps one record of the "BF" info area as a typed object. Each property reads or writes one
 * field of the underlying business object by field id, through the base class and extension
 * helpers. Every constructor ends in a BusinessObjectBase constructor. The info-area service comes
 * from the static lookup, from a supplied service locator, or straight from the caller. Some
 * constructors also bind a record id or wrap another business object. Most ids come from
 * RequirementsFieldIds, while the record bookkeeping properties near the end use literal numeric
 * ids.
 */
using System;
using update.Lib.Contracts.Services;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Schema;
using update.Crm.Extensions;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.InfoAreaServices;

namespace update.Crm.BusinessObjects {

    /// <summary>
    /// Anforderung
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [BusinessObjectAttribute("BF", Vertical=update.Lib.Contracts.VerticalType.Lemonaid)]
    [BusinessObjectAttribute("BF", Vertical=update.Lib.Contracts.VerticalType.Adview)]
    public class Requirements : BusinessObjectBase {

        /// <summary>
        /// Resolves the "BF" info-area service without a service locator and hands it to the base
        /// constructor directly, skipping the overloads below.
        /// </summary>
        public Requirements()
            :
                base(BusinessObjectTools.GetInfoAreaService("BF")) {
        }

        /// <summary>
        /// The (string)null cast selects the defaultsName overload rather than the RecordId one, so
        /// the object gets the "BF" service from the given locator with no named defaults and no
        /// record id.
        /// </summary>
        public Requirements(IServiceLocator services)
            :
                this(BusinessObjectTools.GetInfoAreaService(services, "BF"), (string)null) {
        }

        /// <summary>
        /// Same locator lookup as the overload above, but forwards the record id so the base class
        /// ties this object to an existing record.
        /// </summary>
        public Requirements(IServiceLocator services, RecordId recordId)
            :
                this(BusinessObjectTools.GetInfoAreaService(services, "BF"), recordId) {
        }

        /// <summary>
        /// The two locator-based constructors that do not take a record id funnel into this
        /// overload; defaultsName stays null unless the caller names a set of defaults.
        /// </summary>
        public Requirements(IInfoAreaService infoArea, string defaultsName = null)
            :
                base(infoArea, defaultsName) {
        }

        /// <summary>
        /// Target of the locator-plus-record-id constructor; the base class decides what happens
        /// when the id does not match a stored record.
        /// </summary>
        public Requirements(IInfoAreaService infoArea, RecordId recordId)
            :
                base(infoArea, recordId) {
        }

        /// <summary>
        /// Wraps an existing business object; how its state is shared or copied is up to the base
        /// constructor.
        /// </summary>
        public Requirements(IBusinessObject bo)
            :
                base(bo) {
        }

        /// <summary>
        /// Factory that yields a new object of this concrete type bound to the same info-area
        /// service.
        /// </summary>
        public override IBusinessObject CreateInstance() {
            // Only InfoArea is passed on, so none of this object's field values or its record id
            // reach the new instance; the string cast again picks the defaultsName overload.
            return new Requirements(InfoArea, (string)null);
        }

        /// <summary>
        /// Referenz Option/Lizenz
        /// </summary>
        public string Product {
            get {
                // String fields go straight through the base Get and Set by field id, with no type
                // conversion in this class.
                return Get(RequirementsFieldIds.Product);
            }
            set {
                // The setter must name the same field id as the getter, otherwise a value written
                // here would not be the one read back.
                Set(RequirementsFieldIds.Product, value);
            }
        }

        /// <summary>
        /// Date
        /// </summary>
        public System.DateTime Date {
            get {
                // Date fields are read through the GetDate extension; the matching setter routes
                // the DateTime through the IBusinessObject interface.
                return this.GetDate(RequirementsFieldIds.Date);
            }
            // Non-string values are written via the IBusinessObject interface's Set, which
            // receives the typed value, whereas string properties call Set without the cast.
            set {
                ((IBusinessObject)this).Set(RequirementsFieldIds.Date, value);
            }
        }

        /// <summary>
        /// Status
        /// </summary>
        public System.Int16 StatNo {
            get {
                // GetInt16 is called with no default argument, unlike the GetInt32 reads, which
                // pass 0 explicitly.
                return this.GetInt16(RequirementsFieldIds.StatNo);
            }
            set {
                ((IBusinessObject)this).Set(RequirementsFieldIds.StatNo, value);
            }
        }

        /// <summary>
        /// Lfd.Nr.
        /// </summary>
        public int SeqNo {
            get {
                // 0 is passed as the default value for the read, so an unset field and a stored 0
                // both come back as 0.
                return this.GetInt32(RequirementsFieldIds.SeqNo, 0);
            }
            set {
                ((IBusinessObject)this).Set(RequirementsFieldIds.SeqNo, value);
            }
        }

        /// <summary>
        /// Besuchsfrequenz
        /// </summary>
        public System.Int16 VisitFrq {
            get {
                // Read and written as a 16-bit value; a caller assigning a larger int must narrow
                // it to Int16 first.
                return this.GetInt16(RequirementsFieldIds.VisitFrq);
            }
            set {
                ((IBusinessObject)this).Set(RequirementsFieldIds.VisitFrq, value);
            }
        }

        /// <summary>
        /// Besuchseinheit
        /// </summary>
        public string VisitUnit {
            get {
                // Stored as a plain string, separately from VisitFrq; nothing in this class checks
                // that the two fit together.
                return Get(RequirementsFieldIds.VisitUnit);
            }
            set {
                Set(RequirementsFieldIds.VisitUnit, value);
            }
        }

        /// <summary>
        /// Bemerkung
        /// </summary>
        public string Text {
            get {
                // Plain string field; any length or format rule is left to the info-area schema,
                // not enforced here.
                return Get(RequirementsFieldIds.Text);
            }
            set {
                Set(RequirementsFieldIds.Text, value);
            }
        }

        /// <summary>
        /// Frei K1
        /// </summary>
        public string FreeK1 {
            get {
                // One of three parallel free string fields; FreeK2 and FreeK3 follow the same
                // Get/Set pattern with their own ids.
                return Get(RequirementsFieldIds.FreeK1);
            }
            set {
                Set(RequirementsFieldIds.FreeK1, value);
            }
        }

        /// <summary>
        /// Frei K2
        /// </summary>
        public string FreeK2 {
            get {
                return Get(RequirementsFieldIds.FreeK2);
            }
            set {
                Set(RequirementsFieldIds.FreeK2, value);
            }
        }

        /// <summary>
        /// Frei K3
        /// </summary>
        public string FreeK3 {
            get {
                return Get(RequirementsFieldIds.FreeK3);
            }
            set {
                Set(RequirementsFieldIds.FreeK3, value);
            }
        }

        /// <summary>
        /// Option Kriterium Anzahl/Datum
        /// </summary>
        public string FreeC1 {
            get {
                // Holds a string value only; nothing in this class interprets or converts it.
                return Get(RequirementsFieldIds.FreeC1);
            }
            set {
                Set(RequirementsFieldIds.FreeC1, value);
            }
        }

        /// <summary>
        /// Frei C2
        /// </summary>
        public string FreeC2 {
            get {
                return Get(RequirementsFieldIds.FreeC2);
            }
            set {
                Set(RequirementsFieldIds.FreeC2, value);
            }
        }

        /// <summary>
        /// Frei C3
        /// </summary>
        public string FreeC3 {
            get {
                return Get(RequirementsFieldIds.FreeC3);
            }
            set {
                Set(RequirementsFieldIds.FreeC3, value);
            }
        }

        /// <summary>
        /// Anzahl
        /// </summary>
        public int FreeN1 {
            get {
                // Like SeqNo, reads with an explicit default of 0 passed to GetInt32.
                return this.GetInt32(RequirementsFieldIds.FreeN1, 0);
            }
            set {
                ((IBusinessObject)this).Set(RequirementsFieldIds.FreeN1, value);
            }
        }

        /// <summary>
        /// Frei N2
        /// </summary>
        public int FreeN2 {
            get {
                return this.GetInt32(RequirementsFieldIds.FreeN2, 0);
            }
            set {
                ((IBusinessObject)this).Set(RequirementsFieldIds.FreeN2, value);
            }
        }

        /// <summary>
        /// Frei N3
        /// </summary>
        public int FreeN3 {
            get {
                return this.GetInt32(RequirementsFieldIds.FreeN3, 0);
            }
            set {
                ((IBusinessObject)this).Set(RequirementsFieldIds.FreeN3, value);
            }
        }

        /// <summary>
        /// Datum
        /// </summary>
        public System.DateTime FreeD1 {
            get {
                // Read via GetDate like the other DateTime properties; the value is written as a
                // full DateTime.
                return this.GetDate(RequirementsFieldIds.FreeD1);
            }
            set {
                ((IBusinessObject)this).Set(RequirementsFieldIds.FreeD1, value);
            }
        }

        /// <summary>
        /// Frei D2
        /// </summary>
        public System.DateTime FreeD2 {
            get {
                return this.GetDate(RequirementsFieldIds.FreeD2);
            }
            set {
                ((IBusinessObject)this).Set(RequirementsFieldIds.FreeD2, value);
            }
        }

        /// <summary>
        /// Frei D3
        /// </summary>
        public System.DateTime FreeD3 {
            get {
                return this.GetDate(RequirementsFieldIds.FreeD3);
            }
            set {
                ((IBusinessObject)this).Set(RequirementsFieldIds.FreeD3, value);
            }
        }

        /// <summary>
        /// Aktiv
        /// </summary>
        public bool FreeL1 {
            get {
                // Boolean fields use the GetBoolean extension; FreeL2 and FreeL3 repeat this
                // pattern with their own ids.
                return this.GetBoolean(RequirementsFieldIds.FreeL1);
            }
            set {
                ((IBusinessObject)this).Set(RequirementsFieldIds.FreeL1, value);
            }
        }

        /// <summary>
        /// Frei L2
        /// </summary>
        public bool FreeL2 {
            get {
                return this.GetBoolean(RequirementsFieldIds.FreeL2);
            }
            set {
                ((IBusinessObject)this).Set(RequirementsFieldIds.FreeL2, value);
            }
        }

        /// <summary>
        /// Frei L3
        /// </summary>
        public bool FreeL3 {
            get {
                return this.GetBoolean(RequirementsFieldIds.FreeL3);
            }
            set {
                ((IBusinessObject)this).Set(RequirementsFieldIds.FreeL3, value);
            }
        }

        /// <summary>
        /// Auswahl-Schlüssel Personen
        /// </summary>
        public string Person {
            get {
                // Another plain string field read through the base Get, separate from the numeric
                // PeGrp and PeNo properties below.
                return Get(RequirementsFieldIds.Person);
            }
            set {
                Set(RequirementsFieldIds.Person, value);
            }
        }

        /// <summary>
        /// Datum Anlage Satz
        /// </summary>
        public System.DateTime New {
            get {
                // Uses the literal id 4010 instead of a RequirementsFieldIds member; getter and
                // setter must stay on the same number.
                return this.GetDate(4010);
            }
            set {
                ((IBusinessObject)this).Set(4010, value);
            }
        }

        /// <summary>
        /// Datum Letzte Änderung Satz
        /// </summary>
        public System.DateTime Upd {
            get {
                // Literal id 4011 in both accessors, read with the same GetDate helper as New.
                return this.GetDate(4011);
            }
            set {
                ((IBusinessObject)this).Set(4011, value);
            }
        }

        /// <summary>
        /// Löschkennzeichen Satz
        /// </summary>
        public bool DelCd {
            get {
                // Literal id 4013, read through GetBoolean; the setter writes a bool to the same
                // id.
                return this.GetBoolean(4013);
            }
            set {
                ((IBusinessObject)this).Set(4013, value);
            }
        }

        /// <summary>
        /// Archivstufe
        /// </summary>
        public System.Int16 Astnr {
            get {
                // Literal id 4012 read as Int16, so the value must fit the 16-bit range when set.
                return this.GetInt16(4012);
            }
            set {
                ((IBusinessObject)this).Set(4012, value);
            }
        }

        /// <summary>
        /// Review-Markierung
        /// </summary>
        public bool CmCd {
            get {
                // Literal id 4014, handled like DelCd as a boolean field.
                return this.GetBoolean(4014);
            }
            set {
                ((IBusinessObject)this).Set(4014, value);
            }
        }

        /// <summary>
        /// Betrag
        /// </summary>
        public double FreeDec1 {
            get {
                // Unlike the other reads, GetDouble is called through the IBusinessObject
                // interface rather than as an extension on this.
                return ((IBusinessObject)this).GetDouble(RequirementsFieldIds.FreeDec1);
            }
            set {
                ((IBusinessObject)this).Set(RequirementsFieldIds.FreeDec1, value);
            }
        }

        /// <summary>
        /// Frei Dec2
        /// </summary>
        public double FreeDec2 {
            get {
                return ((IBusinessObject)this).GetDouble(RequirementsFieldIds.FreeDec2);
            }
            set {
                ((IBusinessObject)this).Set(RequirementsFieldIds.FreeDec2, value);
            }
        }

        /// <summary>
        /// Frei Dec3
        /// </summary>
        public double FreeDec3 {
            get {
                return ((IBusinessObject)this).GetDouble(RequirementsFieldIds.FreeDec3);
            }
            set {
                ((IBusinessObject)this).Set(RequirementsFieldIds.FreeDec3, value);
            }
        }

        /// <summary>
        /// Prozent
        /// </summary>
        public double FreeP1 {
            get {
                // GetPercent is given 0d as its default; FreeP2 and FreeP3 use the same call with
                // their own ids.
                return this.GetPercent(RequirementsFieldIds.FreeP1, 0d);
            }
            set {
                ((IBusinessObject)this).Set(RequirementsFieldIds.FreeP1, value);
            }
        }

        /// <summary>
        /// Frei P 2
        /// </summary>
        public double FreeP2 {
            get {
                return this.GetPercent(RequirementsFieldIds.FreeP2, 0d);
            }
            set {
                ((IBusinessObject)this).Set(RequirementsFieldIds.FreeP2, value);
            }
        }

        /// <summary>
        /// Frei P 3
        /// </summary>
        public double FreeP3 {
            get {
                return this.GetPercent(RequirementsFieldIds.FreeP3, 0d);
            }
            set {
                ((IBusinessObject)this).Set(RequirementsFieldIds.FreeP3, value);
            }
        }

        /// <summary>
        /// Gruppen-Api
        /// </summary>
        public System.Int16 CoGrp {
            get {
                // CoGrp and CoNo are separate fields; setting one never updates the other, so
                // callers keep the pair consistent.
                return this.GetInt16(RequirementsFieldIds.CoGrp);
            }
            set {
                ((IBusinessObject)this).Set(RequirementsFieldIds.CoGrp, value);
            }
        }

        /// <summary>
        /// Kontakt
        /// </summary>
        public int CoNo {
            get {
                // Reads with an explicit default of 0, like the other Int32 properties.
                return this.GetInt32(RequirementsFieldIds.CoNo, 0);
            }
            set {
                ((IBusinessObject)this).Set(RequirementsFieldIds.CoNo, value);
            }
        }

        /// <summary>
        /// Gruppen-Api
        /// </summary>
        public System.Int16 PeGrp {
            get {
                // Same pairing as CoGrp and CoNo: PeGrp and PeNo are read and written
                // independently.
                return this.GetInt16(RequirementsFieldIds.PeGrp);
            }
            set {
                ((IBusinessObject)this).Set(RequirementsFieldIds.PeGrp, value);
            }
        }

        /// <summary>
        /// Person
        /// </summary>
        public int PeNo {
            get {
                // Default of 0 passed to GetInt32, matching CoNo.
                return this.GetInt32(RequirementsFieldIds.PeNo, 0);
            }
            set {
                ((IBusinessObject)this).Set(RequirementsFieldIds.PeNo, value);
            }
        }

        /// <summary>
        /// Uhrzeit Anlage Satz
        /// </summary>
        public System.TimeSpan NewTime {
            get {
                // Time-of-day fields use GetTime with literal id 4015 and are exposed as TimeSpan.
                return this.GetTime(4015);
            }
            set {
                ((IBusinessObject)this).Set(4015, value);
            }
        }

        /// <summary>
        /// Uhrzeit Letzte Änderung Satz
        /// </summary>
        public System.TimeSpan UpdTime {
            get {
                // Literal id 4016 read through GetTime; the setter writes the TimeSpan back to the
                // same id.
                return this.GetTime(4016);
            }
            set {
                ((IBusinessObject)this).Set(4016, value);
            }
        }

    }
}
