namespace update.Crm.BusinessObjects
{
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.InfoAreaServices;
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using update.Crm.Contracts;
    using update.Lib.Contracts.Services;
    using update.Crm.Extensions;
    using update.Crm.BusinessObjects;
    
    
    /// <summary>
    /// Diese Klasse enthält Informationen zur Schnittstelle "V1" der 
    /// "EventParticipant".
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage()]
    [BusinessObject("V1")]
    public class EventParticipant : BusinessObjectBase
    {
        /// <summary>
        /// This default constructor makes use of the <see cref="BusinessObjectTools.GetInfoAreaService(string)" /> methods to initialize
        /// the object.
        /// </summary>
        public EventParticipant() : 
                base(BusinessObjectTools.GetInfoAreaService("V1"))
        {
        }

        /// <summary>
        /// This constructor makes use of the <see cref="BusinessObjectTools.GetInfoAreaService(IServiceLocator, string)" /> method
        /// to initialize this object.
        /// </summary>
        /// <param name="services">The service locator from there to retrieve an instance that implements the 
        /// <see cref="T:update.Crm.Contracts.InfoAreaServices.IInfoAreaService" /> service. </param>
        public EventParticipant(IServiceLocator services) : 
                this(BusinessObjectTools.GetInfoAreaService(services, "V1"), (string)null)
        {
        }

        /// <summary>
        /// This constructor makes use of the <see cref="BusinessObjectTools.GetInfoAreaService(IServiceLocator, string)" /> method
        /// to initialize this object.
        /// </summary>
        /// <param name="services">The service locator from there to retrieve an instance that implements the 
        /// <see cref="T:update.Crm.Contracts.InfoAreaServices.IInfoAreaService" /> service. </param>
        /// <param name="recordId">The <see cref="T:update.Crm.Contracts.RecordId" /> type instance that specifies the
        /// target business object.</param>
        public EventParticipant(IServiceLocator services, RecordId recordId) : 
                this(BusinessObjectTools.GetInfoAreaService(services, "V1"), recordId)
        {
        }

        /// <summary>
        /// This constructor just calls its equivalent from its base type. Please visit
        /// <see cref="T:update.Crm.BusinessObjects.BusinessObjectBase.#ctor(Contracts.InfoAreaServices.IInfoAreaService, string)" />
        /// for more information.
        /// </summary>
        /// <param name="infoArea">This parameter should hold a <see cref="T:update.Crm.Contracts.InfoAreaServices.IInfoAreaService" />.</param>
        /// <param name="defaultsName">Name of the defaults.</param>
        public EventParticipant(IInfoAreaService infoArea, string defaultsName = null) : 
                base(infoArea, defaultsName)
        {
        }

        /// <summary>
        /// This constructor just calls its equivalent from its base type. Please visit
        /// <see cref="T:update.Crm.BusinessObjects.BusinessObjectBase.#ctor(Contracts.InfoAreaServices.IInfoAreaService, RecordId)" />
        /// for more information.
        /// </summary>
        /// <param name="infoArea">This parameter should hold a <see cref="T:update.Crm.Contracts.InfoAreaServices.IInfoAreaService" />.</param>
        /// <param name="recordId">The <see cref="T:update.Crm.Contracts.RecordId" /> type instance that specifies the
        /// target business object.</param>
        public EventParticipant(IInfoAreaService infoArea, RecordId recordId) : 
                base(infoArea, recordId)
        {
        }

        /// <summary>
        /// This constructor just calls its equivalent from its base type. Please visit
        /// <see cref="T:update.Crm.BusinessObjects.BusinessObjectBase.#ctor(BusinessObjectBase)" />
        /// for more information.
        /// </summary>
        /// <param name="bo">The <see cref="T:update.Crm.Contracts.BusinessObjects.IBusinessObject" /> to copy from.
        /// </param>
        public EventParticipant(IBusinessObject bo) : 
                base(bo)
        {
        }

        /// <summary>
        /// Factory method for creating <see cref="T:update.Crm.Contracts.BusinessObjects.IBusinessObject"/>.
        /// </summary>
        /// <returns>The <see cref="T:update.Crm.Contracts.BusinessObjects.IBusinessObject" />
        /// that was instantiated by this method.</returns>
        public override IBusinessObject CreateInstance()
        {
            return new EventParticipant(this.InfoArea, (string)null);
        }
        
        public short CompanyStatNo
        {
            get
            {
                return this.GetInt16(0);
            }
            set
            {
                ((IBusinessObject)this).Set(0, value);
            }
        }
        
        public int CompanySeqNo
        {
            get
            {
                return this.GetInt32(1, 0);
            }
            set
            {
                ((IBusinessObject)this).Set(1, value);
            }
        }
        
        public short PersonStatNo
        {
            get
            {
                return this.GetInt16(2);
            }
            set
            {
                ((IBusinessObject)this).Set(2, value);
            }
        }
        
        public int PersonSeqNo
        {
            get
            {
                return this.GetInt32(3, 0);
            }
            set
            {
                ((IBusinessObject)this).Set(3, value);
            }
        }
        
        public short StatNo
        {
            get
            {
                return this.GetInt16(4);
            }
            set
            {
                ((IBusinessObject)this).Set(4, value);
            }
        }
        
        public int SeqNo
        {
            get
            {
                return this.GetInt32(5, 0);
            }
            set
            {
                ((IBusinessObject)this).Set(5, value);
            }
        }
        
        public short CampaignStatNo
        {
            get
            {
                return this.GetInt16(6);
            }
            set
            {
                ((IBusinessObject)this).Set(6, value);
            }
        }
        
        public int CampaignSeqNo
        {
            get
            {
                return this.GetInt32(7, 0);
            }
            set
            {
                ((IBusinessObject)this).Set(7, value);
            }
        }
        
        public short ActivityStatNo
        {
            get
            {
                return this.GetInt16(8);
            }
            set
            {
                ((IBusinessObject)this).Set(8, value);
            }
        }
        
        public int ActivitySeqNo
        {
            get
            {
                return this.GetInt32(9, 0);
            }
            set
            {
                ((IBusinessObject)this).Set(9, value);
            }
        }
        
        [BusinessObjectField("Type")]
        public string Type_
        {
            get
            {
                return this.Get(10);
            }
            set
            {
                this.Set(10, value);
            }
        }
        
        public string RegistrationType
        {
            get
            {
                return this.Get(11);
            }
            set
            {
                this.Set(11, value);
            }
        }
        
        public int RepID
        {
            get
            {
                return this.GetInt32(12, 0);
            }
            set
            {
                ((IBusinessObject)this).Set(12, value);
            }
        }
        
        public int RepGrpID
        {
            get
            {
                return this.GetInt32(13, 0);
            }
            set
            {
                ((IBusinessObject)this).Set(13, value);
            }
        }
        
        public DateTime InvitationDate
        {
            get
            {
                return this.GetDate(14);
            }
            set
            {
                ((IBusinessObject)this).Set(14, value);
            }
        }
        
        public DateTime RegistrationDate
        {
            get
            {
                return this.GetDate(15);
            }
            set
            {
                ((IBusinessObject)this).Set(15, value);
            }
        }
        
        public DateTime ConfirmationDate
        {
            get
            {
                return this.GetDate(16);
            }
            set
            {
                ((IBusinessObject)this).Set(16, value);
            }
        }
        
        public DateTime CancellationDate
        {
            get
            {
                return this.GetDate(17);
            }
            set
            {
                ((IBusinessObject)this).Set(17, value);
            }
        }
        
        public string Status
        {
            get
            {
                return this.Get(18);
            }
            set
            {
                this.Set(18, value);
            }
        }
        
        public short AccomodationCompanyStatNo
        {
            get
            {
                return this.GetInt16(19);
            }
            set
            {
                ((IBusinessObject)this).Set(19, value);
            }
        }
        
        public int AccomodationCompanySeqNo
        {
            get
            {
                return this.GetInt32(20, 0);
            }
            set
            {
                ((IBusinessObject)this).Set(20, value);
            }
        }
        
        public string RoomType
        {
            get
            {
                return this.Get(21);
            }
            set
            {
                this.Set(21, value);
            }
        }
        
        public DateTime RoomConfirmationDate
        {
            get
            {
                return this.GetDate(22);
            }
            set
            {
                ((IBusinessObject)this).Set(22, value);
            }
        }
        
        public int Companions
        {
            get
            {
                return this.GetInt32(23, 0);
            }
            set
            {
                ((IBusinessObject)this).Set(23, value);
            }
        }
        
        public DateTime JourneyDate
        {
            get
            {
                return this.GetDate(24);
            }
            set
            {
                ((IBusinessObject)this).Set(24, value);
            }
        }
        
        public string JourneyTransportation
        {
            get
            {
                return this.Get(25);
            }
            set
            {
                this.Set(25, value);
            }
        }
        
        public string JourneyBookingNumber
        {
            get
            {
                return this.Get(26);
            }
            set
            {
                this.Set(26, value);
            }
        }
        
        public string Journey
        {
            get
            {
                return this.Get(27);
            }
            set
            {
                this.Set(27, value);
            }
        }
        
        public string Arrival
        {
            get
            {
                return this.Get(28);
            }
            set
            {
                this.Set(28, value);
            }
        }
        
        public bool JourneyTransfer
        {
            get
            {
                return this.GetBoolean(29);
            }
            set
            {
                ((IBusinessObject)this).Set(29, value);
            }
        }
        
        public DateTime ArrivalDate
        {
            get
            {
                return this.GetDate(30);
            }
            set
            {
                ((IBusinessObject)this).Set(30, value);
            }
        }
        
        public TimeSpan ArrivalTime
        {
            get
            {
                return this.GetTime(31);
            }
            set
            {
                ((IBusinessObject)this).Set(31, value);
            }
        }
        
        public string DepartureTransportation
        {
            get
            {
                return this.Get(32);
            }
            set
            {
                this.Set(32, value);
            }
        }
        
        public string DepartureBookingNumber
        {
            get
            {
                return this.Get(33);
            }
            set
            {
                this.Set(33, value);
            }
        }
        
        public string Departure
        {
            get
            {
                return this.Get(34);
            }
            set
            {
                this.Set(34, value);
            }
        }
        
        public DateTime DepartureDate
        {
            get
            {
                return this.GetDate(35);
            }
            set
            {
                ((IBusinessObject)this).Set(35, value);
            }
        }
        
        public TimeSpan DepartureTime
        {
            get
            {
                return this.GetTime(36);
            }
            set
            {
                ((IBusinessObject)this).Set(36, value);
            }
        }
        
        public bool DepartureTransfer
        {
            get
            {
                return this.GetBoolean(37);
            }
            set
            {
                ((IBusinessObject)this).Set(37, value);
            }
        }
        
        public bool Waitlist
        {
            get
            {
                return this.GetBoolean(38);
            }
            set
            {
                ((IBusinessObject)this).Set(38, value);
            }
        }
        
        public int WaitlistNumber
        {
            get
            {
                return this.GetInt32(39, 0);
            }
            set
            {
                ((IBusinessObject)this).Set(39, value);
            }
        }
        
        public double AccomodationRating
        {
            get
            {
                return ((IBusinessObject)this).GetDouble(40);
            }
            set
            {
                ((IBusinessObject)this).Set(40, value);
            }
        }
        
        public double EventLocationRating
        {
            get
            {
                return ((IBusinessObject)this).GetDouble(41);
            }
            set
            {
                ((IBusinessObject)this).Set(41, value);
            }
        }
        
        public string Currency
        {
            get
            {
                return this.Get(4005);
            }
            set
            {
                this.Set(4005, value);
            }
        }
        
        public double CostsForParticipation
        {
            get
            {
                return ((IBusinessObject)this).GetDouble(43);
            }
            set
            {
                ((IBusinessObject)this).Set(43, value);
            }
        }
        
        public double CostsForAccomodation
        {
            get
            {
                return ((IBusinessObject)this).GetDouble(44);
            }
            set
            {
                ((IBusinessObject)this).Set(44, value);
            }
        }
        
        public double CostsForTransportation
        {
            get
            {
                return ((IBusinessObject)this).GetDouble(45);
            }
            set
            {
                ((IBusinessObject)this).Set(45, value);
            }
        }
        
        public double CostsInternal
        {
            get
            {
                return ((IBusinessObject)this).GetDouble(46);
            }
            set
            {
                ((IBusinessObject)this).Set(46, value);
            }
        }
        
        public int TenantNo
        {
            get
            {
                return this.GetInt32(4003, 0);
            }
            set
            {
                ((IBusinessObject)this).Set(4003, value);
            }
        }
        
        public string Rep
        {
            get
            {
                return this.Get(48);
            }
            set
            {
                this.Set(48, value);
            }
        }
        
        public string RepGrp
        {
            get
            {
                return this.Get(49);
            }
            set
            {
                this.Set(49, value);
            }
        }
        
        public string Company
        {
            get
            {
                return this.Get(50);
            }
            set
            {
                this.Set(50, value);
            }
        }
        
        public string Person
        {
            get
            {
                return this.Get(51);
            }
            set
            {
                this.Set(51, value);
            }
        }
        
        public string Campaign
        {
            get
            {
                return this.Get(52);
            }
            set
            {
                this.Set(52, value);
            }
        }
        
        public string Activity
        {
            get
            {
                return this.Get(53);
            }
            set
            {
                this.Set(53, value);
            }
        }
        
        public string AccomodationCompany
        {
            get
            {
                return this.Get(54);
            }
            set
            {
                this.Set(54, value);
            }
        }
        
        public string AccomodationCompanyCountry
        {
            get
            {
                return this.Get(55);
            }
            set
            {
                this.Set(55, value);
            }
        }
        
        public string AccomodationCompanyZipCode
        {
            get
            {
                return this.Get(56);
            }
            set
            {
                this.Set(56, value);
            }
        }
        
        public string AccomodationCompanyCity
        {
            get
            {
                return this.Get(57);
            }
            set
            {
                this.Set(57, value);
            }
        }
        
        public string AccomodationCompanyStreet
        {
            get
            {
                return this.Get(58);
            }
            set
            {
                this.Set(58, value);
            }
        }
        
        public string CostsForParticipation2C
        {
            get
            {
                return this.Get(59);
            }
            set
            {
                this.Set(59, value);
            }
        }
        
        public string CostsForAccomodation2C
        {
            get
            {
                return this.Get(60);
            }
            set
            {
                this.Set(60, value);
            }
        }
        
        public string CostsForTransportation2C
        {
            get
            {
                return this.Get(61);
            }
            set
            {
                this.Set(61, value);
            }
        }
        
        public string CostsInternal2C
        {
            get
            {
                return this.Get(62);
            }
            set
            {
                this.Set(62, value);
            }
        }
        
        public DateTime New
        {
            get
            {
                return this.GetDate(4010);
            }
            set
            {
                ((IBusinessObject)this).Set(4010, value);
            }
        }
        
        public DateTime Upd
        {
            get
            {
                return this.GetDate(4011);
            }
            set
            {
                ((IBusinessObject)this).Set(4011, value);
            }
        }
        
        public bool DelCd
        {
            get
            {
                return this.GetBoolean(4013);
            }
            set
            {
                ((IBusinessObject)this).Set(4013, value);
            }
        }
        
        public short Astnr
        {
            get
            {
                return this.GetInt16(4012);
            }
            set
            {
                ((IBusinessObject)this).Set(4012, value);
            }
        }
        
        public bool CmCd
        {
            get
            {
                return this.GetBoolean(4014);
            }
            set
            {
                ((IBusinessObject)this).Set(4014, value);
            }
        }
        
        public double CostsForAttendance
        {
            get
            {
                return ((IBusinessObject)this).GetDouble(68);
            }
            set
            {
                ((IBusinessObject)this).Set(68, value);
            }
        }
        
        public double CostsForHospitality
        {
            get
            {
                return ((IBusinessObject)this).GetDouble(69);
            }
            set
            {
                ((IBusinessObject)this).Set(69, value);
            }
        }
        
        public double CostsDonations
        {
            get
            {
                return ((IBusinessObject)this).GetDouble(70);
            }
            set
            {
                ((IBusinessObject)this).Set(70, value);
            }
        }
        
        public double CostsForRoom
        {
            get
            {
                return ((IBusinessObject)this).GetDouble(71);
            }
            set
            {
                ((IBusinessObject)this).Set(71, value);
            }
        }
        
        public double CostsOther
        {
            get
            {
                return ((IBusinessObject)this).GetDouble(72);
            }
            set
            {
                ((IBusinessObject)this).Set(72, value);
            }
        }
        
        public double Costs1
        {
            get
            {
                return ((IBusinessObject)this).GetDouble(73);
            }
            set
            {
                ((IBusinessObject)this).Set(73, value);
            }
        }
        
        public double Costs2
        {
            get
            {
                return ((IBusinessObject)this).GetDouble(74);
            }
            set
            {
                ((IBusinessObject)this).Set(74, value);
            }
        }
        
        public string CostsForAttendance2C
        {
            get
            {
                return this.Get(75);
            }
            set
            {
                this.Set(75, value);
            }
        }
        
        public string CostsForHospitality2C
        {
            get
            {
                return this.Get(76);
            }
            set
            {
                this.Set(76, value);
            }
        }
        
        public string CostsDonations2C
        {
            get
            {
                return this.Get(77);
            }
            set
            {
                this.Set(77, value);
            }
        }
        
        public string CostsForRoom2C
        {
            get
            {
                return this.Get(78);
            }
            set
            {
                this.Set(78, value);
            }
        }
        
        public string CostsOther2C
        {
            get
            {
                return this.Get(79);
            }
            set
            {
                this.Set(79, value);
            }
        }
        
        public string Costs1_2C
        {
            get
            {
                return this.Get(80);
            }
            set
            {
                this.Set(80, value);
            }
        }
        
        public string Costs2_2C
        {
            get
            {
                return this.Get(81);
            }
            set
            {
                this.Set(81, value);
            }
        }
        
        public TimeSpan NewTime
        {
            get
            {
                return this.GetTime(4015);
            }
            set
            {
                ((IBusinessObject)this).Set(4015, value);
            }
        }
        
        public TimeSpan UpdTime
        {
            get
            {
                return this.GetTime(4016);
            }
            set
            {
                ((IBusinessObject)this).Set(4016, value);
            }
        }
    }
}
