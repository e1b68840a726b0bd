namespace update.Crm.BusinessObjects
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using update.Crm.Contracts;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Extensions;
    using update.Crm.Schema;
    using update.Lib.Contracts.Services;

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("KP")]
    public class Person : BusinessObjectBase
    {
        #region usual constructors.

        public Person()
            : base(BusinessObjectTools.GetInfoAreaService("KP"))
        { }

        public Person(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "KP"), null)
        { }

        public Person(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "KP"), recordId)
        { }

        public Person(IInfoAreaService infoArea, String defaultsName = null)
            : base (infoArea, defaultsName)
        { }
        
        public Person(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        { }

        public Person(IBusinessObject bo)
            : base (bo)
        { }
        #endregion usual constructors.

        public override IBusinessObject CreateInstance()
        {
            return new Person(InfoArea, null);
        }

        /// <summary>Get or set the value of field Sex(Geschlecht)</summary>
        public String Sex
        {
           get { return Get(PersonFieldIds.Sex); }
           set { Set(PersonFieldIds.Sex, value); }
        }
        
        /// <summary>Get or set the value of field LastName</summary>
        public String LastName
        {
           get { return Get(PersonFieldIds.LastName); }
           set { Set(PersonFieldIds.LastName, value); }
        }

        /// <summary>Get or set the value of field FirstName</summary>
        public String FirstName
        {
           get { return Get(PersonFieldIds.FirstName); }
           set { Set(PersonFieldIds.FirstName, value); }
        }

        /// <summary>Get or set the value of field IntAddr(Internationale Anrede)</summary>
        public String IntAddr
        {
           get { return Get(PersonFieldIds.IntAddr); }
           set { Set(PersonFieldIds.IntAddr, value); }
        }

        /// <summary>Get or set the value of field Tel1(Telefon geschftlich)</summary>
        public String Tel1
        {
           get { return Get(PersonFieldIds.Tel1); }
           set { Set(PersonFieldIds.Tel1, value); }
        }

        /// <summary>Get or set the value of field Tel2(weitere Telefonnummer)</summary>
        public String Tel2
        {
           get { return Get(PersonFieldIds.Tel2); }
           set { Set(PersonFieldIds.Tel2, value); }
        }

        /// <summary>Get or set the value of field Fax(Fa)</summary>
        public String Fax
        {
           get { return Get(PersonFieldIds.Fax); }
           set { Set(PersonFieldIds.Fax, value); }
        }

        /// <summary>Get or set the value of field Email1(E-mail1)</summary>
        [BusinessObjectField("E-mail1")]
        public String Email1
        {
           get { return Get(PersonFieldIds.Email1); }
           set { Set(PersonFieldIds.Email1, value); }
        }

        /// <summary>Get or set the value of field Email2(E-mail2)</summary>
        [BusinessObjectField("E-mail2")]
        public String Email2
        {
           get { return Get(PersonFieldIds.Email2); }
           set { Set(PersonFieldIds.Email2, value); }
        }

        /// <summary>Get or set the value of field Division(Abteilung)</summary>
        public String Division
        {
           get { return Get(PersonFieldIds.Division); }
           set { Set(PersonFieldIds.Division, value); }
        }

        /// <summary>Get or set the value of field Position(Funktion im Kundenreferat)</summary>
        public String Position
        {
           get { return Get(PersonFieldIds.Position); }
           set { Set(PersonFieldIds.Position, value); }
        }

        /// <summary>Get or set the value of field RepID(Berater Schlssel)</summary>
        public Int32 RepID
        {
           get { return this.GetInt32(PersonFieldIds.RepID); }
           set { this.Set(PersonFieldIds.RepID, value); }
        }

        /// <summary>Get or set the value of field Rep2ID(zweiter Berater)</summary>
        public Int32 Rep2ID
        {
           get { return this.GetInt32(PersonFieldIds.Rep2ID); }
           set { this.Set(PersonFieldIds.Rep2ID, value); }
        }

        /// <summary>Get or set the value of field Priority(Mobilittsgeschwindigkeit)</summary>
        public Int16 Priority
        {
           get { return this.GetInt16(PersonFieldIds.Priority); }
           set { this.Set(PersonFieldIds.Priority, value); }
        }

        /// <summary>Get or set the value of field LeadStatus(Interessentenstatus)</summary>
        public String LeadStatus
        {
           get { return Get(PersonFieldIds.LeadStatus); }
           set { Set(PersonFieldIds.LeadStatus, value); }
        }

        /// <summary>Get or set the value of field Influence(Einflusspotential)</summary>
        public String Influence
        {
           get { return Get(PersonFieldIds.Influence); }
           set { Set(PersonFieldIds.Influence, value); }
        }

        /// <summary>Get or set the value of field Country(Land)</summary>
        public String Country
        {
           get { return Get(PersonFieldIds.Country); }
           set { Set(PersonFieldIds.Country, value); }
        }

        /// <summary>Get or set the value of field ZipCode(Postleitzahl)</summary>
        public String ZipCode
        {
           get { return Get(PersonFieldIds.ZipCode); }
           set { Set(PersonFieldIds.ZipCode, value); }
        }

        /// <summary>Get or set the value of field City(Ort)</summary>
        public String City
        {
           get { return Get(PersonFieldIds.City); }
           set { Set(PersonFieldIds.City, value); }
        }

        /// <summary>Get or set the value of field Street(Strae)</summary>
        public String Street
        {
           get { return Get(PersonFieldIds.Street); }
           set { Set(PersonFieldIds.Street, value); }
        }

        /// <summary>Get or set the value of field County(Land, Bundesstaat)</summary>
        public String County
        {
           get { return Get(PersonFieldIds.County); }
           set { Set(PersonFieldIds.County, value); }
        }

        /// <summary>Get or set the value of field CountryCode(Ldr.-Kz. geschftlich)</summary>
        public String CountryCode
        {
           get { return Get(PersonFieldIds.CountryCode); }
           set { Set(PersonFieldIds.CountryCode, value); }
        }

        /// <summary>Get or set the value of field AreaCode(Vorwahl geschftlich)</summary>
        public String AreaCode
        {
           get { return Get(PersonFieldIds.AreaCode); }
           set { Set(PersonFieldIds.AreaCode, value); }
        }

        /// <summary>Get or set the value of field TelPriv(Tel. privat)</summary>
        public String TelPriv
        {
           get { return Get(PersonFieldIds.TelPriv); }
           set { Set(PersonFieldIds.TelPriv, value); }
        }

        /// <summary>Get or set the value of field FaxPriv(Fax privat)</summary>
        public String FaxPriv
        {
           get { return Get(PersonFieldIds.FaxPriv); }
           set { Set(PersonFieldIds.FaxPriv, value); }
        }

        /// <summary>Get or set the value of field Lang(Korrespondenzsprache)</summary>
        public String Lang
        {
           get { return Get(PersonFieldIds.Lang); }
           set { Set(PersonFieldIds.Lang, value); }
        }

        /// <summary>Get or set the value of field DOB(Geburtsdatum)</summary>
        public DateTime DOB
        {
           get { return this.GetDate(PersonFieldIds.DOB); }
           set { this.Set(PersonFieldIds.DOB, value); }
        }

        /// <summary>Get or set the value of field Label(VCF-Label, Adressaufkleber)</summary>
        public String Label
        {
           get { return Get(PersonFieldIds.Label); }
           set { Set(PersonFieldIds.Label, value); }
        }

        /// <summary>Get or set the value of field Salutation(Briefanrede fr Anredefunktion)</summary>
        public String Salutation
        {
           get { return Get(PersonFieldIds.Salutation); }
           set { Set(PersonFieldIds.Salutation, value); }
        }

        /// <summary>Get or set the value of field Gift(Letztes Geschenk)</summary>
        public String Gift
        {
           get { return Get(PersonFieldIds.Gift); }
           set { Set(PersonFieldIds.Gift, value); }
        }

        /// <summary>Get or set the value of field VisitFrq(Wert für Besuchsfrequenz)</summary>
        public Int16 VisitFrq
        {
           get { return this.GetInt16(PersonFieldIds.VisitFrq); }
           set { this.Set(PersonFieldIds.VisitFrq, value); }
        }

        /// <summary>Get or set the value of field VisitUnit(Zeiteinheit für Besuchsfrequenz)</summary>
        public String VisitUnit
        {
           get { return Get(PersonFieldIds.VisitUnit); }
           set { Set(PersonFieldIds.VisitUnit, value); }
        }

        /// <summary>Get or set the value of field VisitDay(Besuchstag(e))</summary>
        public String VisitDay
        {
           get { return Get(PersonFieldIds.VisitDay); }
           set { Set(PersonFieldIds.VisitDay, value); }
        }

        /// <summary>Get or set the value of field VisitFrom(Besuchszeit von)</summary>
        public TimeSpan VisitFrom
        {
           get { return this.GetTime(PersonFieldIds.VisitFrom); }
           set { this.Set(PersonFieldIds.VisitFrom, value); }
        }

        /// <summary>Get or set the value of field VisitTo(Besuchszeit bis)</summary>
        public TimeSpan VisitTo
        {
           get { return this.GetTime(PersonFieldIds.VisitTo); }
           set { this.Set(PersonFieldIds.VisitTo, value); }
        }

        /// <summary>Get or set the value of field TelFrq(Wert für Anrufsfrequenz)</summary>
        public Int16 TelFrq
        {
           get { return this.GetInt16(PersonFieldIds.TelFrq); }
           set { this.Set(PersonFieldIds.TelFrq, value); }
        }

        /// <summary>Get or set the value of field TelUnit(Zeiteinheit für Anrufsfrequenz)</summary>
        public String TelUnit
        {
           get { return Get(PersonFieldIds.TelUnit); }
           set { Set(PersonFieldIds.TelUnit, value); }
        }

        /// <summary>Get or set the value of field TelDay(Anrufstag(e))</summary>
        public String TelDay
        {
           get { return Get(PersonFieldIds.TelDay); }
           set { Set(PersonFieldIds.TelDay, value); }
        }

        /// <summary>Get or set the value of field TelFrom(Anrufszeit von)</summary>
        public TimeSpan TelFrom
        {
           get { return this.GetTime(PersonFieldIds.TelFrom); }
           set { this.Set(PersonFieldIds.TelFrom, value); }
        }

        /// <summary>Get or set the value of field TelTo(Anrufszeit bis)</summary>
        public TimeSpan TelTo
        {
           get { return this.GetTime(PersonFieldIds.TelTo); }
           set { this.Set(PersonFieldIds.TelTo, value); }
        }

        /// <summary>Get or set the value of field CoGrp(Firmendateigruppe)</summary>
        public Int16 CoGrp
        {
           get { return this.GetInt16(PersonFieldIds.CoGrp); }
           set { this.Set(PersonFieldIds.CoGrp, value); }
        }

        /// <summary>Get or set the value of field CoNo(Firma Nr)</summary>
        public Int32 CoNo
        {
           get { return this.GetInt32(PersonFieldIds.CoNo); }
           set { this.Set(PersonFieldIds.CoNo, value); }
        }

        /// <summary>Get or set the value of field PeGrp(Personendateigruppe)</summary>
        public Int16 PeGrp
        {
           get { return this.GetInt16(PersonFieldIds.PeGrp); }
           set { this.Set(PersonFieldIds.PeGrp, value); }
        }

        /// <summary>Get or set the value of field PeNo(Personen Nr)</summary>
        public Int32 PeNo
        {
           get { return this.GetInt32(PersonFieldIds.PeNo); }
           set { this.Set(PersonFieldIds.PeNo, value); }
        }

        /// <summary>Get or set the value of field Postcode(Postfach)</summary>
        public Int16 Postcode
        {
           get { return this.GetInt16(PersonFieldIds.Postcode); }
           set { this.Set(PersonFieldIds.Postcode, value); }
        }

        /// <summary>Get or set the value of field EPeGrp(EP-Personendateigruppe)</summary>
        public String EPeGrp
        {
           get { return Get(PersonFieldIds.EPeGrp); }
           set { Set(PersonFieldIds.EPeGrp, value); }
        }

        /// <summary>Get or set the value of field EPeNo(EP-Personen Nr)</summary>
        public Int16 EPeNo
        {
           get { return this.GetInt16(PersonFieldIds.EPeNo); }
           set { this.Set(PersonFieldIds.EPeNo, value); }
        }

        /// <summary>Get or set the value of field Title(Geschäftl. Titel (Dr. / Professor)</summary>
        public String Title
        {
           get { return Get(PersonFieldIds.Title); }
           set { Set(PersonFieldIds.Title, value); }
        }

        /// <summary>Get or set the value of field TelMobile(Mobiltelefon (geschäftlich))</summary>
        public String TelMobile
        {
           get { return Get(PersonFieldIds.TelMobile); }
           set { Set(PersonFieldIds.TelMobile, value); }
        }

        /// <summary>Get or set the value of field Internet(persönliche Internetadresse)</summary>
        public String Internet
        {
           get { return Get(PersonFieldIds.Internet); }
           set { Set(PersonFieldIds.Internet, value); }
        }

        /// <summary>Get or set the value of field Ranking(Ranking für Einflusspotentialklasse A/B/C/D</summary>
        public Int32 Ranking
        {
           get { return this.GetInt32(PersonFieldIds.Ranking); }
           set { this.Set(PersonFieldIds.Ranking, value); }
        }

        /// <summary>Get or set the value of field Text(Bemerkung)</summary>
        public String Text
        {
           get { return Get(PersonFieldIds.Text); }
           set { Set(PersonFieldIds.Text, value); }
        }

        /// <summary>Get or set the value of field FreeK1(frei verwendbarer Schlüssel1)</summary>
        public String FreeK1
        {
           get { return Get(PersonFieldIds.FreeK1); }
           set { Set(PersonFieldIds.FreeK1, value); }
        }

        /// <summary>Get or set the value of field FreeK2(frei verwendbarer Schlüssel2)</summary>
        public String FreeK2
        {
           get { return Get(PersonFieldIds.FreeK2); }
           set { Set(PersonFieldIds.FreeK2, value); }
        }

        /// <summary>Get or set the value of field FreeK3(frei verwendbarer Schlüssel3)</summary>
        public String FreeK3
        {
           get { return Get(PersonFieldIds.FreeK3); }
           set { Set(PersonFieldIds.FreeK3, value); }
        }

        /// <summary>Get or set the value of field FreeC1(frei verwendbare Zeichenkettem1)</summary>
        public String FreeC1
        {
           get { return Get(PersonFieldIds.FreeC1); }
           set { Set(PersonFieldIds.FreeC1, value); }
        }

        /// <summary>Get or set the value of field FreeC2(frei verwendbare Zeichenkettem2)</summary>
        public String FreeC2
        {
           get { return Get(PersonFieldIds.FreeC2); }
           set { Set(PersonFieldIds.FreeC2, value); }
        }

        /// <summary>Get or set the value of field FreeC3(frei verwendbare Zeichenkettem3)</summary>
        public String FreeC3
        {
           get { return Get(PersonFieldIds.FreeC3); }
           set { Set(PersonFieldIds.FreeC3, value); }
        }

        /// <summary>Get or set the value of field FreeN1(frei verwendbarer Zahlenfeld1)</summary>
        public Int32 FreeN1
        {
           get { return this.GetInt32(PersonFieldIds.FreeN1); }
           set { this.Set(PersonFieldIds.FreeN1, value); }
        }

        /// <summary>Get or set the value of field FreeN2(frei verwendbarer Zahlenfeld2)</summary>
        public Int32 FreeN2
        {
           get { return this.GetInt32(PersonFieldIds.FreeN2); }
           set { this.Set(PersonFieldIds.FreeN2, value); }
        }

        /// <summary>Get or set the value of field FreeN3(frei verwendbarer Zahlenfeld3)</summary>
        public Int32 FreeN3
        {
           get { return this.GetInt32(PersonFieldIds.FreeN3); }
           set { this.Set(PersonFieldIds.FreeN3, value); }
        }

        /// <summary>Get or set the value of field ExclActivity(von Aktivitten ausschlieen)</summary>
        public Boolean ExclActivity
        {
           get { return this.GetBoolean(PersonFieldIds.ExclActivity); }
           set { this.Set(PersonFieldIds.ExclActivity, value); }
        }

        /// <summary>Get or set the value of field ExclSelection(aus Selektion ausschlieen)</summary>
        public Boolean ExclSelection
        {
           get { return this.GetBoolean(PersonFieldIds.ExclSelection); }
           set { this.Set(PersonFieldIds.ExclSelection, value); }
        }

        /// <summary>Get or set the value of field ExtSystem(Schnittstelle: ext. System)</summary>
        public String ExtSystem
        {
           get { return Get(PersonFieldIds.ExtSystem); }
           set { Set(PersonFieldIds.ExtSystem, value); }
        }

        /// <summary>Get or set the value of field ExtKey(Schnittstelle: ext. Schlüssel)</summary>
        public String ExtKey
        {
           get { return Get(PersonFieldIds.ExtKey); }
           set { Set(PersonFieldIds.ExtKey, value); }
        }

        /// <summary>Get or set the value of field New(angelegt am)</summary>
        public DateTime New
        {
           get { return this.GetDate(4010); }
           set { this.Set(4010, value); }
        }

        /// <summary>Get or set the value of field Upd(gändert am)</summary>
        public DateTime Upd
        {
           get { return this.GetDate(4011); }
           set { this.Set(4011, value); }
        }

        /// <summary>Get or set the value of field DelCd(zum Löschen vorgemerkt)</summary>
        public Boolean DelCd
        {
           get { return this.GetBoolean(4013); }
           set { this.Set(4013, value); }
        }

        /// <summary>Get or set the value of field Astnr(Schlüssel für Arbeitsschritt)</summary>
        public Int16 Astnr
        {
           get { return this.GetInt16(4012); }
           set { this.Set(4012, value); }
        }

        /// <summary>Get or set the value of field CmCd(Activitäten sind vorhanden)</summary>
        public Boolean CmCd
        {
           get { return this.GetBoolean(4014); }
           set { this.Set(4014, value); }
        }

        /// <summary>Get or set the value of field FreeD1(frei verwendbarer Datumsfeld 1)</summary>
        public DateTime FreeD1
        {
           get { return this.GetDate(PersonFieldIds.FreeD1); }
           set { this.Set(PersonFieldIds.FreeD1, value); }
        }

        /// <summary>Get or set the value of field FreeD2(frei verwendbarer Datumsfeld 2)</summary>
        public DateTime FreeD2
        {
           get { return this.GetDate(PersonFieldIds.FreeD2); }
           set { this.Set(PersonFieldIds.FreeD2, value); }
        }

        /// <summary>Get or set the value of field FreeD3(frei verwendbarer Datumsfeld 3)</summary>
        public DateTime FreeD3
        {
           get { return this.GetDate(PersonFieldIds.FreeD3); }
           set { this.Set(PersonFieldIds.FreeD3, value); }
        }

        /// <summary>Get or set the value of field FreeDec1(frei verwendbarer Dezimalzahlenfeld 1)</summary>
        public Double FreeDec1
        {
           get { return this.GetDouble(PersonFieldIds.FreeDec1); }
           set { this.Set(PersonFieldIds.FreeDec1, value); }
        }

        /// <summary>Get or set the value of field FreeDec2(frei verwendbarer Dezimalzahlenfeld 2)</summary>
        public Double FreeDec2
        {
           get { return this.GetDouble(PersonFieldIds.FreeDec2); }
           set { this.Set(PersonFieldIds.FreeDec2, value); }
        }

        /// <summary>Get or set the value of field FreeDec3(frei verwendbarer Dezimalzahlenfeld 3)</summary>
        public Double FreeDec3
        {
           get { return this.GetDouble(PersonFieldIds.FreeDec3); }
           set { this.Set(PersonFieldIds.FreeDec3, value); }
        }

        public Boolean FreeL1
        {
           get { return this.GetBoolean(PersonFieldIds.FreeL1); }
           set { this.Set(PersonFieldIds.FreeL1, value); }
        }

        public Boolean FreeL2
        {
           get { return this.GetBoolean(PersonFieldIds.FreeL2); }
           set { this.Set(PersonFieldIds.FreeL2, value); }
        }

        public Boolean FreeL3
        {
           get { return this.GetBoolean(PersonFieldIds.FreeL3); }
           set { this.Set(PersonFieldIds.FreeL3, value); }
        }

        /// <summary>Get or set the value of field TenantNo(Mandant)</summary>
        public Int32 TenantNo
        {
           get { return this.GetInt32(4003); }
           set { this.Set(4003, value); }
        }

        /// <summary>Get or set the value of field RepGrpID(Berater Gruppe)</summary>
        public Int32 RepGrpID
        {
           get { return this.GetInt32(PersonFieldIds.RepGrpID); }
           set { this.Set(PersonFieldIds.RepGrpID, value); }
        }

        /// <summary>Get or set the value of field Rep2GrpID(zweite Berater Gruppe)</summary>
        public Int32 Rep2GrpID
        {
           get { return this.GetInt32(PersonFieldIds.Rep2GrpID); }
           set { this.Set(PersonFieldIds.Rep2GrpID, value); }
        }

        /// <summary>Get or set the value of field Rep(Berater)</summary>
        public String Rep
        {
           get { return Get(PersonFieldIds.Rep); }
           set { Set(PersonFieldIds.Rep, value); }
        }

        /// <summary>Get or set the value of field Rep2(zweiter Berater)</summary>
        public String Rep2
        {
           get { return Get(PersonFieldIds.Rep2); }
           set { Set(PersonFieldIds.Rep2, value); }
        }

        /// <summary>Get or set the value of field RepGrp(Berater Gruppe)</summary>
        public String RepGrp
        {
           get { return Get(PersonFieldIds.RepGrp); }
           set { Set(PersonFieldIds.RepGrp, value); }
        }

        /// <summary>Get or set the value of field Rep2Grp(zweite Berater Gruppe)</summary>
        public String Rep2Grp
        {
           get { return Get(PersonFieldIds.Rep2Grp); }
           set { Set(PersonFieldIds.Rep2Grp, value); }
        }

        /// <summary>Get or set the value of field PreferredChannel(Bevorzugter Kommunikationskanal)(Valuemap CommPrefProperty)</summary>
        public String PreferredChannel
        {
           get { return Get(PersonFieldIds.PreferredChannel); }
           set { Set(PersonFieldIds.PreferredChannel, value); }
        }

        /// <summary>Get or set the value of field MainPersonSystem(Hauptkontakt System)(Valuemap SysKey)</summary>
        public String MainPersonSystem
        {
           get { return Get(PersonFieldIds.MainPersonSystem); }
           set { Set(PersonFieldIds.MainPersonSystem, value); }
        }

        /// <summary>Get or set the value of field MainPersonKey(Hauptkontakt Schlüssel)</summary>
        public String MainPersonKey
        {
           get { return Get(PersonFieldIds.MainPersonKey); }
           set { Set(PersonFieldIds.MainPersonKey, value); }
        }

        /// <summary>Get or set the value of field PeType(Kontakttyp 1)(Valuemap Kittyp)</summary>
        public String PeType
        {
           get { return Get(PersonFieldIds.PeType); }
           set { Set(PersonFieldIds.PeType, value); }
        }

        /// <summary>Get or set the value of field PeType2(Kontakttyp 2)(Valuemap Kittyp)</summary>
        public String PeType2
        {
           get { return Get(PersonFieldIds.PeType2); }
           set { Set(PersonFieldIds.PeType2, value); }
        }

        /// <summary>Get or set the value of field PeType3(Kontakttyp 3)(Valuemap Kittyp)</summary>
        public String PeType3
        {
           get { return Get(PersonFieldIds.PeType3); }
           set { Set(PersonFieldIds.PeType3, value); }
        }

        /// <summary>Get or set the value of field PeType4(Kontakttyp 4)(Valuemap Kittyp)</summary>
        public String PeType4
        {
           get { return Get(PersonFieldIds.PeType4); }
           set { Set(PersonFieldIds.PeType4, value); }
        }

        /// <summary>Get or set the value of field PeType5(Kontakttyp 5)(Valuemap Kittyp)</summary>
        public String PeType5
        {
           get { return Get(PersonFieldIds.PeType5); }
           set { Set(PersonFieldIds.PeType5, value); }
        }

        /// <summary>Get or set the value of field Currency(Currency)(Valuemap Currency)</summary>
        public String Currency
        {
           get { return Get(4005); }
           set { Set(4005, value); }
        }

        /// <summary>Get or set the value of field Fees(Vortragshonorar)</summary>
        public Double Fees
        {
           get { return this.GetDouble(PersonFieldIds.Fees); }
           set { this.Set(PersonFieldIds.Fees, value); }
        }

        /// <summary>Get or set the value of field DisturbanceAllowance(Ausfallhonorar)</summary>
        public Double DisturbanceAllowance
        {
           get { return this.GetDouble(PersonFieldIds.DisturbanceAllowance); }
           set { this.Set(PersonFieldIds.DisturbanceAllowance, value); }
        }

        /// <summary>Get or set the value of field SpeechRating(Redneralter?)</summary>
        public Double SpeechRating
        {
           get { return this.GetDouble(PersonFieldIds.SpeechRating); }
           set { this.Set(PersonFieldIds.SpeechRating, value); }
        }

        /// <summary>Get or set the value of field Fees2C(Vortragshonorar (Währung))(Valuemap Currency)</summary>
        public String Fees2C
        {
           get { return Get(PersonFieldIds.Fees2C); }
           set { Set(PersonFieldIds.Fees2C, value); }
        }

        /// <summary>Get or set the value of field DisturbanceAllowance2C(Ausfallhonorar (Währung))(Valuemap Currency)</summary>
        public String DisturbanceAllowance2C
        {
           get { return Get(PersonFieldIds.DisturbanceAllowance2C); }
           set { Set(PersonFieldIds.DisturbanceAllowance2C, value); }
        }

        /// <summary>Get or set the value of field KpGrp(Contact Person Gruppe)</summary>
        public Int16 KpGrp
        {
           get { return this.GetInt16(PersonFieldIds.KpGrp); }
           set { this.Set(PersonFieldIds.KpGrp, value); }
        }

        /// <summary>Get or set the value of field KpNo(Contact Person Nummer)</summary>
        public Int32 KpNo
        {
           get { return this.GetInt32(PersonFieldIds.KpNo); }
           set { this.Set(PersonFieldIds.KpNo, value); }
        }

        /// <summary>Get or set the value of field LinkedInURL(URL - LinkedIn)</summary>
        public String LinkedInURL
        {
           get { return Get(PersonFieldIds.LinkedInURL); }
           set { Set(PersonFieldIds.LinkedInURL, value); }
        }

        /// <summary>Get or set the value of field XingURL(URL - Xing)</summary>
        public String XingURL
        {
           get { return Get(PersonFieldIds.XingURL); }
           set { Set(PersonFieldIds.XingURL, value); }
        }

        /// <summary>Get or set the value of field TwitterURL(URL - Twitter)</summary>
        public String TwitterURL
        {
           get { return Get(PersonFieldIds.TwitterURL); }
           set { Set(PersonFieldIds.TwitterURL, value); }
        }

        /// <summary>Get or set the value of field GooglePlusURL(URL - Google+)</summary>
        public String GooglePlusURL
        {
           get { return Get(PersonFieldIds.GooglePlusURL); }
           set { Set(PersonFieldIds.GooglePlusURL, value); }
        }

        /// <summary>Get or set the value of field FacebookURL(URL - Facebook)</summary>
        public String FacebookURL
        {
           get { return Get(PersonFieldIds.FacebookURL); }
           set { Set(PersonFieldIds.FacebookURL, value); }
        }

        /// <summary>Get or set the value of field Latitude(Breitengrad)</summary>
        public Double Latitude
        {
           get { return this.GetDouble(PersonFieldIds.Latitude); }
           set { this.Set(PersonFieldIds.Latitude, value); }
        }

        /// <summary>Get or set the value of field Longitude(Laengengrad)</summary>
        public Double Longitude
        {
           get { return this.GetDouble(PersonFieldIds.Longitude); }
           set { this.Set(PersonFieldIds.Longitude, value); }
        }

        /// <summary>Get or set the value of field GeoCoordPrecision(Genauigkeit der Geokoordinaten)</summary>
        public String GeoCoordPrecision
        {
           get { return Get(PersonFieldIds.GeoCoordPrecision); }
           set { Set(PersonFieldIds.GeoCoordPrecision, value); }
        }

        /// <summary>Get or set the value of field GeoCoordLastUpdated(Geokoordinaten zuletzt aktualisiert (in Sekunden seit 1.1.1970 UTC))</summary>
        public Int64 GeoCoordLastUpdated
        {
           get { return this.GetInt32(PersonFieldIds.GeoCoordLastUpdated); }
           set { this.Set(PersonFieldIds.GeoCoordLastUpdated, value); }
        }        

        /// <summary>Get or set the value of field Image(Bild)</summary>
        public String Image
        {
           get { return Get(PersonFieldIds.Image); }
           set { Set(PersonFieldIds.Image, value); }
        }

        public Boolean PrivateCustomer
        {
           get { return this.GetBoolean(PersonFieldIds.PrivateCustomer); }
           set { this.Set(PersonFieldIds.PrivateCustomer, value); }
        }

        public String PrivateMobileTel
        {
           get { return Get(PersonFieldIds.PrivateMobileTel); }
           set { Set(PersonFieldIds.PrivateMobileTel, value); }
        }

        /// <summary>Get or set the value of field ABC(ABC-Analyse)</summary>
        public String ABC
        {
           get { return Get(PersonFieldIds.ABC); }
           set { Set(PersonFieldIds.ABC, value); }
        }

        /// <summary>Get or set the value of field Nationality(Nationalität)(Valuemap Staat)</summary>
        public String Nationality
        {
           get { return Get(PersonFieldIds.Nationality); }
           set { Set(PersonFieldIds.Nationality, value); }
        }

        public Boolean Inactive
        {
           get { return this.GetBoolean(PersonFieldIds.Inactive); }
           set { this.Set(PersonFieldIds.Inactive, value); }
        }

        public String ReasonForExclusion
        {
           get { return Get(PersonFieldIds.ReasonForExclusion); }
           set { Set(PersonFieldIds.ReasonForExclusion, value); }
        }

        /// <summary>Get or set the value of field ActiveSince(Aktiv seit)</summary>
        public DateTime ActiveSince
        {
           get { return this.GetDate(PersonFieldIds.ActiveSince); }
           set { this.Set(PersonFieldIds.ActiveSince, value); }
        }

        /// <summary>Get or set the value of field InactiveSince(Nicht aktiv seit)</summary>
        public DateTime InactiveSince
        {
           get { return this.GetDate(PersonFieldIds.InactiveSince); }
           set { this.Set(PersonFieldIds.InactiveSince, value); }
        }

        public Int32 DeactivatedByRepID
        {
           get { return this.GetInt32(PersonFieldIds.DeactivatedByRepID); }
           set { this.Set(PersonFieldIds.DeactivatedByRepID, value); }
        }

        public String DeactivatedByRep
        {
           get { return Get(PersonFieldIds.DeactivatedByRep); }
           set { Set(PersonFieldIds.DeactivatedByRep, value); }
        }

        /// <summary>Get or set the value of field ReasonForExclusionPE(Ausschlussgrund Person-Firmen-Zuordnung)</summary>
        public String ReasonForExclusionPE
        {
           get { return Get(PersonFieldIds.ReasonForExclusionPE); }
           set { Set(PersonFieldIds.ReasonForExclusionPE, value); }
        }

        /// <summary>Get or set the value of field InactivePE(Person-Firmen-Zuordnung nicht mehr aktiv)</summary>
        public Boolean InactivePE
        {
           get { return this.GetBoolean(PersonFieldIds.InactivePE); }
           set { this.Set(PersonFieldIds.InactivePE, value); }
        }

        /// <summary>Get or set the value of field ActiveSincePE(Person-Firmen-Zuordnung aktiv seit)</summary>
        public DateTime ActiveSincePE
        {
           get { return this.GetDate(PersonFieldIds.ActiveSincePE); }
           set { this.Set(PersonFieldIds.ActiveSincePE, value); }
        }

        /// <summary>Get or set the value of field InactiveSincePE(Person-Firmen-Zuordnung nicht aktiv seit)</summary>
        public DateTime InactiveSincePE
        {
           get { return this.GetDate(PersonFieldIds.InactiveSincePE); }
           set { this.Set(PersonFieldIds.InactiveSincePE, value); }
        }

        /// <summary>Get or set the value of field DeactivatedPE_ByRepID(Person-Firmen-Zuordnung nicht aktiv von BerKey)</summary>
        public Int32 DeactivatedPE_ByRepID
        {
           get { return this.GetInt32(PersonFieldIds.DeactivatedPE_ByRepID); }
           set { this.Set(PersonFieldIds.DeactivatedPE_ByRepID, value); }
        }

        /// <summary>Get or set the value of field DeactivatedPE_ByRep(Person-Firmen-Zuordnung nicht aktiv von BerKey)</summary>
        public String DeactivatedPE_ByRep
        {
           get { return Get(PersonFieldIds.DeactivatedPE_ByRep); }
           set { Set(PersonFieldIds.DeactivatedPE_ByRep, value); }
        }

        /// <summary>Get or set the value of field SkypeForBusinessID1(Skype for Business ID 1)</summary>
        public String SkypeForBusinessID1
        {
           get { return Get(PersonFieldIds.SkypeForBusinessID1); }
           set { Set(PersonFieldIds.SkypeForBusinessID1, value); }
        }

        /// <summary>Get or set the value of field SkypeForBusinessID2(Skype for Business ID 2)</summary>
        public String SkypeForBusinessID2
        {
           get { return Get(PersonFieldIds.SkypeForBusinessID2); }
           set { Set(PersonFieldIds.SkypeForBusinessID2, value); }
        }

        /// <summary>Get or set the value of field NewTime(angelegt am (Zeit))</summary>
        public TimeSpan NewTime
        {
           get { return this.GetTime(4015); }
           set { this.Set(4015, value); }
        }

        /// <summary>Get or set the value of field UpdTime(Änderung am (Zeit))</summary>
        public TimeSpan UpdTime
        {
           get { return this.GetTime(4016); }
           set { this.Set(4016, value); }
        }
    }
}
