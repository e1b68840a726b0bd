namespace update.Crm.BusinessObjects
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using update.Lib;
    using update.Lib.Contracts.Services;
    using update.Crm.Contracts;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Extensions;
    using update.Crm.Schema;

	/// <summary>
	/// Kontaktperson
	/// </summary>
	[ExcludeFromCodeCoverage]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [BusinessObject("CP")]
	public class ContactPerson: BusinessObjectBase
    {
        public ContactPerson() : base(BusinessObjectTools.GetInfoAreaService("CP"))
        {
        }
        
        public ContactPerson(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "CP"), (string)null)
        {
        }
        
        public ContactPerson(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "CP"), recordId)
        {
        }

        public ContactPerson(IInfoAreaService infoArea, string defaultsName=null) : base(infoArea, defaultsName)
        {
        }
        
        public ContactPerson(IInfoAreaService infoArea, RecordId recordId): base(infoArea, recordId)
        {
        }
        
        public ContactPerson(IBusinessObject bo) : base(bo)
        {
        }

        public override IBusinessObject CreateInstance()
        {
            return new ContactPerson(InfoArea, (string)null);
        }
        
        /// <summary>
		/// Gruppe
		/// </summary>
		/// <remarks>
		/// Bezeichnung des Feldes <em>Gruppe</em> im Feldkatalog: <em>CoGrp</em>
		/// </remarks>
		public short CoGrp
		{
			get { return this.GetInt16(0); }
			set { this.Set(0, value); }
		}

		/// <summary>
		/// Firma
		/// </summary>
		/// <remarks>
		/// Bezeichnung des Feldes <em>Firma</em> im Feldkatalog: <em>CoNo</em>
		/// </remarks>
		public int CoNo
		{
			get { return this.GetInt32(1); }
			set { this.Set(1, value); }
		}

		/// <summary>
		/// Peron-Gruppe
		/// </summary>
		public short PeGrp
		{
			get { return this.GetInt16(2); }
			set { this.Set(2, value); }
		}

		/// <summary>
		/// Person
		/// </summary>
		public int PeNo
		{
			get { return this.GetInt32(3); }
			set { this.Set(3, value); }
		}

		/// <summary>
		/// Kontaktstatus
		/// </summary>
		/// <remarks>
		/// Bezeichnung des Feldes <em>Kontaktstatus</em> im Feldkatalog: <em>StatNo</em>
		/// </remarks>
		public short StatNo
		{
			get { return this.GetInt16(4); }
			set { this.Set(4, value); }
		}

		/// <summary>
		/// Laufendes Nummernfeld zwischen Firma und Person
		/// </summary>
		public int SeqNo
		{
			get { return this.GetInt32(5); }
			set { this.Set(5, value); }
		}

		/// <summary>
		/// Intern
		/// </summary>
		public string IntAddr
		{
			get { return this.Get(6); }
			set { this.Set(6, value); }
		}

		/// <summary>
		/// Funktion
		/// </summary>
		/// <remarks>
		/// Bezeichnung des Feldes <em>Funktion</em> im Feldkatalog: <em>JobTitle</em>
		/// </remarks>
		public string JobTitle
		{
			get { return this.Get(7); }
			set { this.Set(7, value); }
		}

		/// <summary>
		/// Telefon 1
		/// </summary>
		/// <remarks>
		/// Bezeichnung des Feldes <em>Telefon 1</em> im Feldkatalog: <em>Tel1</em>
		/// </remarks>
		public string Tel1
		{
			get { return this.Get(8); }
			set { this.Set(8, value); }
		}

		/// <summary>
		/// Telefon 2
		/// </summary>
		/// <remarks>
		/// Bezeichnung des Feldes <em>Telefon 2</em> im Feldkatalog: <em>Tel2</em>
		/// </remarks>
		public string Tel2
		{
			get { return this.Get(9); }
			set { this.Set(9, value); }
		}

		/// <summary>
		/// Fax
		/// </summary>
		public string Fax
		{
			get { return this.Get(10); }
			set { this.Set(10, value); }
		}

		/// <summary>
		/// Tel. Mobil
		/// </summary>
		/// <remarks>
		/// Bezeichnung des Feldes <em>Tel. Mobil</em> im Feldkatalog: <em>TelMobile</em>
		/// </remarks>
		public string TelMobile
		{
			get { return this.Get(11); }
			set { this.Set(11, value); }
		}

		/// <summary>
		/// E-Mail
		/// </summary>
		[BusinessObjectField("E-mail")]
		public string Email
		{
			get { return this.Get(12); }
			set { this.Set(12, value); }
		}

		/// <summary>
		/// Priorität
		/// </summary>
		public short Priority
		{
			get { return this.GetInt16(13); }
			set { this.Set(13, value); }
		}

		/// <summary>
		/// BHA
		/// </summary>
		/// <remarks>
		/// Bezeichnung des Feldes <em>BHA</em> im Feldkatalog: <em>LeadStatus</em>
		/// </remarks>
		public string LeadStatus
		{
			get { return this.Get(14); }
			set { this.Set(14, value); }
		}

		/// <summary>
		/// Einfluss
		/// </summary>
		/// <remarks>
		/// Bezeichnung des Feldes <em>Einfluss</em> im Feldkatalog: <em>Influence</em>
		/// </remarks>
		public string Influence
		{
			get { return this.Get(15); }
			set { this.Set(15, value); }
		}

		/// <summary>
		/// Abteilung
		/// </summary>
		/// <remarks>
		/// Bezeichnung des Feldes <em>Abteilung</em> im Feldkatalog: <em>Division</em>
		/// </remarks>
		public string Division
		{
			get { return this.Get(16); }
			set { this.Set(16, value); }
		}

		/// <summary>
		/// Verantwortung
		/// </summary>
		/// <remarks>
		/// Bezeichnung des Feldes <em>Verantwortung</em> im Feldkatalog: <em>Position</em>
		/// </remarks>
		public string Position
		{
			get { return this.Get(17); }
			set { this.Set(17, value); }
		}

		/// <summary>
		/// Verkäufer
		/// </summary>
		/// <remarks>
		/// Bezeichnung des Feldes <em>Verkäufer</em> im Feldkatalog: <em>RepID</em>
		/// </remarks>
		public int RepID
		{
			get { return this.GetInt32(18); }
			set { this.Set(18, value); }
		}

		/// <summary>
		/// Verkäufer-Gruppe
		/// </summary>
		/// <remarks>
		/// Bezeichnung des Feldes <em>Verkäufer-Gruppe</em> im Feldkatalog: <em>RepGrpID</em>
		/// </remarks>
		public int RepGrpID
		{
			get { return this.GetInt32(19); }
			set { this.Set(19, value); }
		}

		/// <summary>
		/// Verkäufer Stellvertreter
		/// </summary>
		/// <remarks>
		/// Bezeichnung des Feldes <em>Verkäufer Stellvertreter</em> im Feldkatalog: <em>Rep2ID</em>
		/// </remarks>
		public int Rep2ID
		{
			get { return this.GetInt32(20); }
			set { this.Set(20, value); }
		}

		/// <summary>
		/// Verkäufer Stellvertreter - GRP
		/// </summary>
		/// <remarks>
		/// Bezeichnung des Feldes <em>Verkäufer Stellvertreter - GRP</em> im Feldkatalog: <em>Rep2GrpID</em>
		/// </remarks>
		public int Rep2GrpID
		{
			get { return this.GetInt32(21); }
			set { this.Set(21, value); }
		}

		/// <summary>
		/// Anrede
		/// </summary>
		public string Label
		{
			get { return this.Get(22); }
			set { this.Set(22, value); }
		}

		/// <summary>
		/// Briefanrede
		/// </summary>
		/// <remarks>
		/// Bezeichnung des Feldes <em>Briefanrede</em> im Feldkatalog: <em>Salutation</em>
		/// </remarks>
		public string Salutation
		{
			get { return this.Get(23); }
			set { this.Set(23, value); }
		}

		public string Gift
		{
			get { return this.Get(24); }
			set { this.Set(24, value); }
		}

		public int Ranking
		{
			get { return this.GetInt32(25); }
			set { this.Set(25, value); }
		}

		public short VisitFrq
		{
			get { return this.GetInt16(26); }
			set { this.Set(26, value); }
		}

		public string VisitUnit
		{
			get { return this.Get(27); }
			set { this.Set(27, value); }
		}

		/// <summary>
		/// Tag
		/// </summary>
		public string VisitDay
		{
			get { return this.Get(28); }
			set { this.Set(28, value); }
		}

		/// <summary>
		/// von
		/// </summary>
		public System.TimeSpan VisitFrom
		{
			get { return this.GetTime(29); }
			set { this.Set(29, value); }
		}

		/// <summary>
		/// bis
		/// </summary>
		public System.TimeSpan VisitTo
		{
			get { return this.GetTime(30); }
			set { this.Set(30, value); }
		}

		public short TelFrq
		{
			get { return this.GetInt16(31); }
			set { this.Set(31, value); }
		}

		public string TelUnit
		{
			get { return this.Get(32); }
			set { this.Set(32, value); }
		}

		/// <summary>
		/// Tag
		/// </summary>
		public string TelDay
		{
			get { return this.Get(33); }
			set { this.Set(33, value); }
		}

		/// <summary>
		/// von
		/// </summary>
		public System.TimeSpan TelFrom
		{
			get { return this.GetTime(34); }
			set { this.Set(34, value); }
		}

		/// <summary>
		/// bis
		/// </summary>
		public System.TimeSpan TelTo
		{
			get { return this.GetTime(35); }
			set { this.Set(35, value); }
		}

		/// <summary>
		/// Datum von
		/// </summary>
		public System.DateTime LvDatefr
		{
			get { return this.GetDate(36); }
			set { this.Set(36, value); }
		}

		/// <summary>
		/// Datum bis
		/// </summary>
		public System.DateTime LvDateto
		{
			get { return this.GetDate(37); }
			set { this.Set(37, value); }
		}

		/// <summary>
		/// Datum von
		/// </summary>
		public System.DateTime LtDatefr
		{
			get { return this.GetDate(38); }
			set { this.Set(38, value); }
		}

		/// <summary>
		/// Datum bis
		/// </summary>
		public System.DateTime LtDateto
		{
			get { return this.GetDate(39); }
			set { this.Set(39, value); }
		}

		/// <summary>
		/// Aktivitäten verhindern
		/// </summary>
		public bool ExclActivity
		{
			get { return this.GetBoolean(40); }
			set { this.Set(40, value); }
		}

		/// <summary>
		/// Selektion verhindern
		/// </summary>
		public bool ExclSelection
		{
			get { return this.GetBoolean(41); }
			set { this.Set(41, value); }
		}

		public System.DateTime LastContact
		{
			get { return this.GetDate(42); }
			set { this.Set(42, value); }
		}

		/// <summary>
		/// Zufriedenheit
		/// </summary>
		/// <remarks>
		/// Bezeichnung des Feldes <em>Zufriedenheit</em> im Feldkatalog: <em>SatisfLevel</em>
		/// </remarks>
		public string SatisfLevel
		{
			get { return this.Get(43); }
			set { this.Set(43, value); }
		}

		public short MergeCoGr
		{
			get { return this.GetInt16(44); }
			set { this.Set(44, value); }
		}

		public int MergeCoNo
		{
			get { return this.GetInt32(45); }
			set { this.Set(45, value); }
		}

		public short MergePeGr
		{
			get { return this.GetInt16(46); }
			set { this.Set(46, value); }
		}

		public int MergePeNo
		{
			get { return this.GetInt32(47); }
			set { this.Set(47, value); }
		}

		public int TenantNo
		{
			get { return this.GetInt32(4003); }
			set { this.Set(4003, value); }
		}

		/// <summary>
		/// Präferierter Kommunikationskanal
		/// </summary>
		/// <remarks>
		/// Bezeichnung des Feldes <em>Präferierter Kommunikationskanal</em> im Feldkatalog: <em>PreferredChannel</em>
		/// </remarks>
		public string PreferredChannel
		{
			get { return this.Get(49); }
			set { this.Set(49, value); }
		}

		/// <summary>
		/// Verantwortlicher
		/// </summary>
		public string Rep
		{
			get { return this.Get(50); }
			set { this.Set(50, value); }
		}

		/// <summary>
		/// Gruppe
		/// </summary>
		public string RepGrp
		{
			get { return this.Get(51); }
			set { this.Set(51, value); }
		}

		/// <summary>
		/// Stellvertreter
		/// </summary>
		public string Rep2
		{
			get { return this.Get(52); }
			set { this.Set(52, value); }
		}

		/// <summary>
		/// Gruppe
		/// </summary>
		public string Rep2Grp
		{
			get { return this.Get(53); }
			set { this.Set(53, value); }
		}

		/// <summary>
		/// Firma
		/// </summary>
		public string Company
		{
			get { return this.Get(54); }
			set { this.Set(54, value); }
		}

		/// <summary>
		/// Person
		/// </summary>
		public string Person
		{
			get { return this.Get(55); }
			set { this.Set(55, value); }
		}

		/// <summary>
		/// Freies Feld
		/// </summary>
		public string FreeK1
		{
			get { return this.Get(ContactPersonFieldIds.FreeK1); }
			set { this.Set(ContactPersonFieldIds.FreeK1, value); }
		}

		/// <summary>
		/// Freies Feld
		/// </summary>
		public string FreeK2
		{
			get { return this.Get(ContactPersonFieldIds.FreeK2); }
			set { this.Set(ContactPersonFieldIds.FreeK2, value); }
		}

		/// <summary>
		/// Freies Feld
		/// </summary>
		public string FreeK3
		{
			get { return this.Get(ContactPersonFieldIds.FreeK3); }
			set { this.Set(ContactPersonFieldIds.FreeK3, value); }
		}

		/// <summary>
		/// Freies Feld
		/// </summary>
		public string FreeC1
		{
			get { return this.Get(ContactPersonFieldIds.FreeC1); }
			set { this.Set(ContactPersonFieldIds.FreeC1, value); }
		}

		/// <summary>
		/// freies Feld
		/// </summary>
		public string FreeC2
		{
			get { return this.Get(ContactPersonFieldIds.FreeC2); }
			set { this.Set(ContactPersonFieldIds.FreeC2, value); }
		}

		/// <summary>
		/// freies Feld
		/// </summary>
		public string FreeC3
		{
			get { return this.Get(ContactPersonFieldIds.FreeC3); }
			set { this.Set(ContactPersonFieldIds.FreeC3, value); }
		}

		/// <summary>
		/// Freies Feld
		/// </summary>
		public int FreeN1
		{
			get { return this.GetInt32(ContactPersonFieldIds.FreeN1); }
			set { this.Set(ContactPersonFieldIds.FreeN1, value); }
		}

		/// <summary>
		/// Freies Feld
		/// </summary>
		public int FreeN2
		{
			get { return this.GetInt32(ContactPersonFieldIds.FreeN2); }
			set { this.Set(ContactPersonFieldIds.FreeN2, value); }
		}

		/// <summary>
		/// Freies Feld
		/// </summary>
		public int FreeN3
		{
			get { return this.GetInt32(ContactPersonFieldIds.FreeN3); }
			set { this.Set(ContactPersonFieldIds.FreeN3, value); }
		}

		/// <summary>
		/// Freies Feld
		/// </summary>
		public System.DateTime FreeD1
		{
			get { return this.GetDate(ContactPersonFieldIds.FreeD1); }
			set { this.Set(ContactPersonFieldIds.FreeD1, value); }
		}

		/// <summary>
		/// Freies Feld
		/// </summary>
		public System.DateTime FreeD2
		{
			get { return this.GetDate(ContactPersonFieldIds.FreeD2); }
			set { this.Set(ContactPersonFieldIds.FreeD2, value); }
		}

		/// <summary>
		/// Freies Feld
		/// </summary>
		public System.DateTime FreeD3
		{
			get { return this.GetDate(ContactPersonFieldIds.FreeD3); }
			set { this.Set(ContactPersonFieldIds.FreeD3, value); }
		}

		/// <summary>
		/// Freies Feld
		/// </summary>
		public double FreeDec1
		{
			get { return this.GetDouble(ContactPersonFieldIds.FreeDec1); }
			set { this.Set(ContactPersonFieldIds.FreeDec1, value); }
		}

		/// <summary>
		/// Freies Feld
		/// </summary>
		public double FreeDec2
		{
			get { return this.GetDouble(ContactPersonFieldIds.FreeDec2); }
			set { this.Set(ContactPersonFieldIds.FreeDec2, value); }
		}

		/// <summary>
		/// Freies Feld
		/// </summary>
		public double FreeDec3
		{
			get { return this.GetDouble(ContactPersonFieldIds.FreeDec3); }
			set { this.Set(ContactPersonFieldIds.FreeDec3, value); }
		}

		/// <summary>
		/// Freies Feld
		/// </summary>
		public bool FreeL1
		{
			get { return this.GetBoolean(ContactPersonFieldIds.FreeL1); }
			set { this.Set(ContactPersonFieldIds.FreeL1, value); }
		}

		/// <summary>
		/// Freies Feld
		/// </summary>
		public bool FreeL2
		{
			get { return this.GetBoolean(ContactPersonFieldIds.FreeL2); }
			set { this.Set(ContactPersonFieldIds.FreeL2, value); }
		}

		/// <summary>
		/// Freies Feld
		/// </summary>
		public bool FreeL3
		{
			get { return this.GetBoolean(ContactPersonFieldIds.FreeL3); }
			set { this.Set(ContactPersonFieldIds.FreeL3, value); }
		}

		/// <summary>
		/// Neu-Stempel
		/// </summary>
		public System.DateTime New
		{
			get { return this.GetDate(4010); }
			set { this.Set(4010, value); }
		}

		public System.DateTime Upd
		{
			get { return this.GetDate(4011); }
			set { this.Set(4011, value); }
		}

		/// <summary>
		/// Löschkennzeichen
		/// </summary>
		public bool DelCd
		{
			get { return this.GetBoolean(4013); }
			set { this.Set(4013, value); }
		}

		public short Astnr
		{
			get { return this.GetInt16(4012); }
			set { this.Set(4012, value); }
		}

		/// <summary>
		/// Änderungskennzeichen
		/// </summary>
		public bool CmCd
		{
			get { return this.GetBoolean(4014); }
			set { this.Set(4014, value); }
		}

		/// <summary>
		/// LinkedIn-Profil
		/// </summary>
		public string LinkedInURL
		{
			get { return this.Get(ContactPersonFieldIds.LinkedInURL); }
			set { this.Set(ContactPersonFieldIds.LinkedInURL, value); }
		}

		/// <summary>
		/// XING-Profil
		/// </summary>
		public string XingURL
		{
			get { return this.Get(ContactPersonFieldIds.XingURL); }
			set { this.Set(ContactPersonFieldIds.XingURL, value); }
		}

		/// <summary>
		/// Twitter-Profil
		/// </summary>
		public string TwitterURL
		{
			get { return this.Get(ContactPersonFieldIds.TwitterURL); }
			set { this.Set(ContactPersonFieldIds.TwitterURL, value); }
		}

		/// <summary>
		/// Google+ Profil
		/// </summary>
		public string GooglePlusURL
		{
			get { return this.Get(ContactPersonFieldIds.GooglePlusURL); }
			set { this.Set(ContactPersonFieldIds.GooglePlusURL, value); }
		}

		/// <summary>
		/// Facebook-Profil
		/// </summary>
		public string FacebookURL
		{
			get { return this.Get(ContactPersonFieldIds.FacebookURL); }
			set { this.Set(ContactPersonFieldIds.FacebookURL, value); }
		}

		public bool Inactive
		{
			get { return this.GetBoolean(ContactPersonFieldIds.Inactive); }
			set { this.Set(ContactPersonFieldIds.Inactive, value); }
		}

		/// <summary>
		/// Ausscheidungsgrund
		/// </summary>
		public string ReasonForExclusion
		{
			get { return this.Get(ContactPersonFieldIds.ReasonForExclusion); }
			set { this.Set(ContactPersonFieldIds.ReasonForExclusion, value); }
		}

		public System.DateTime ActiveSince
		{
			get { return this.GetDate(ContactPersonFieldIds.ActiveSince); }
			set { this.Set(ContactPersonFieldIds.ActiveSince, value); }
		}

		public System.DateTime InactiveSince
		{
			get { return this.GetDate(ContactPersonFieldIds.InactiveSince); }
			set { this.Set(ContactPersonFieldIds.InactiveSince, value); }
		}

		public int DeactivatedByRepID
		{
			get { return this.GetInt32(ContactPersonFieldIds.DeactivatedByRepID); }
			set { this.Set(ContactPersonFieldIds.DeactivatedByRepID, value); }
		}

		public string DeactivatedByRep
		{
			get { return this.Get(ContactPersonFieldIds.DeactivatedByRep); }
			set { this.Set(ContactPersonFieldIds.DeactivatedByRep, value); }
		}

		/// <summary>
		/// Ausscheidungsgrund FI
		/// </summary>
		public string ReasonForExclusionFI
		{
			get { return this.Get(ContactPersonFieldIds.ReasonForExclusionFI); }
			set { this.Set(ContactPersonFieldIds.ReasonForExclusionFI, value); }
		}

		/// <summary>
		/// Ausscheidungsgrund PE
		/// </summary>
		public string ReasonForExclusionPE
		{
			get { return this.Get(ContactPersonFieldIds.ReasonForExclusionPE); }
			set { this.Set(ContactPersonFieldIds.ReasonForExclusionPE, value); }
		}

		/// <summary>
		/// Skype for Business-ID
		/// </summary>
		public string SkypeForBusinessID
		{
			get { return this.Get(ContactPersonFieldIds.SkypeForBusinessID); }
			set { this.Set(ContactPersonFieldIds.SkypeForBusinessID, value); }
		}

		/// <summary>
		/// Neu-Zeit
		/// </summary>
		public System.TimeSpan NewTime
		{
			get { return this.GetTime(4015); }
			set { this.Set(4015, value); }
		}

		public System.TimeSpan UpdTime
		{
			get { return this.GetTime(4016); }
			set { this.Set(4016, value); }
		}
    }
}
