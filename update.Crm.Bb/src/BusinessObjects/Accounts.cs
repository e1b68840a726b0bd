#pragma warning disable 420
using System;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;

namespace update.Crm.Bb.BusinessObjects
{   
    [update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("BK", Vertical = update.Lib.Contracts.VerticalType.Bb)]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    public class Accounts: BusinessObjectBase
    {
        #region Constructors

        public Accounts() : base(BusinessObjectTools.GetInfoAreaService("BK"))
        {
        }
		
        public Accounts(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "BK"), null)
        {
        }
		
        public Accounts(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "BK"), recordId)
        {
        }
		
        public Accounts(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public Accounts(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        public Accounts(IBusinessObject bo)
            : base(bo)
        {
        }

        public override IBusinessObject CreateInstance()
        {
            return new Accounts(InfoArea);
        }

        #endregion
        
        #region Properties

        public short CoGrp
        {
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        }
        public int CoNo
        {
            get { return this.GetInt32(1, 0); }
            set { this.Set(1, value); }
        }
        public short PeGrp
        {
            get { return this.GetInt16(2); }
            set { this.Set(2, value); }
        }
        public int PeNo
        {
            get { return this.GetInt32(3, 0); }
            set { this.Set(3, value); }
        }
        [BusinessObjectField("Accounts")]
        public string Accounts_
        {
            get { return base.Get(4); }
            set { base.Set(4, value); }
        }

        public short StatNo
        {
            get { return this.GetInt16(5); }
            set { this.Set(5, value); }
        }
        public int SeqNo
        {
            get { return this.GetInt32(6, 0); }
            set { this.Set(6, value); }
        }
        public string ReminderStatus
        {
            get { return base.Get(7); }
            set { base.Set(7, value); }
        }
        public string ReminderLock
        {
            get { return base.Get(8); }
            set { base.Set(8, value); }
        }
        public System.DateTime LastReminder
        {
            get { return this.GetDate(9); }
            set { this.Set(9, value); }
        }
        public string ReminderRecipient
        {
            get { return base.Get(10); }
            set { base.Set(10, value); }
        }
        public string ReminderNote
        {
            get { return base.Get(11); }
            set { base.Set(11, value); }
        }
        public string Document1
        {
            get { return base.Get(12); }
            set { base.Set(12, value); }
        }
        public string Document2
        {
            get { return base.Get(13); }
            set { base.Set(13, value); }
        }
        public string MatchupStatus
        {
            get { return base.Get(14); }
            set { base.Set(14, value); }
        }
        public System.DateTime MatchupDate
        {
            get { return this.GetDate(15); }
            set { this.Set(15, value); }
        }
        public System.TimeSpan MatchupTime
        {
            get { return this.GetTime(16); }
            set { this.Set(16, value); }
        }
        public string MatchupMode
        {
            get { return base.Get(17); }
            set { base.Set(17, value); }
        }
        public string FreeK1
        {
            get { return base.Get(18); }
            set { base.Set(18, value); }
        }
        public string FreeK2
        {
            get { return base.Get(19); }
            set { base.Set(19, value); }
        }
        public string FreeK3
        {
            get { return base.Get(20); }
            set { base.Set(20, value); }
        }
        public string FreeK4
        {
            get { return base.Get(21); }
            set { base.Set(21, value); }
        }
        public string FreeK5
        {
            get { return base.Get(22); }
            set { base.Set(22, value); }
        }
        public string FreeK6
        {
            get { return base.Get(23); }
            set { base.Set(23, value); }
        }
        public string FreeK7
        {
            get { return base.Get(24); }
            set { base.Set(24, value); }
        }
        public string FreeK8
        {
            get { return base.Get(25); }
            set { base.Set(25, value); }
        }
        public string FreeK9
        {
            get { return base.Get(26); }
            set { base.Set(26, value); }
        }
        public string FreeK10
        {
            get { return base.Get(27); }
            set { base.Set(27, value); }
        }
        public string FreeC1
        {
            get { return base.Get(28); }
            set { base.Set(28, value); }
        }
        public string FreeC2
        {
            get { return base.Get(29); }
            set { base.Set(29, value); }
        }
        public string FreeC3
        {
            get { return base.Get(30); }
            set { base.Set(30, value); }
        }
        public string FreeC4
        {
            get { return base.Get(31); }
            set { base.Set(31, value); }
        }
        public string FreeC5
        {
            get { return base.Get(32); }
            set { base.Set(32, value); }
        }
        public string FreeC6
        {
            get { return base.Get(33); }
            set { base.Set(33, value); }
        }
        public string FreeC7
        {
            get { return base.Get(34); }
            set { base.Set(34, value); }
        }
        public string FreeC8
        {
            get { return base.Get(35); }
            set { base.Set(35, value); }
        }
        public string FreeC9
        {
            get { return base.Get(36); }
            set { base.Set(36, value); }
        }
        public string FreeC10
        {
            get { return base.Get(37); }
            set { base.Set(37, value); }
        }
        public int FreeN1
        {
            get { return this.GetInt32(38, 0); }
            set { this.Set(38, value); }
        }
        public int FreeN2
        {
            get { return this.GetInt32(39, 0); }
            set { this.Set(39, value); }
        }
        public int FreeN3
        {
            get { return this.GetInt32(40, 0); }
            set { this.Set(40, value); }
        }
        public int FreeN4
        {
            get { return this.GetInt32(41, 0); }
            set { this.Set(41, value); }
        }
        public int FreeN5
        {
            get { return this.GetInt32(42, 0); }
            set { this.Set(42, value); }
        }
        public int FreeN6
        {
            get { return this.GetInt32(43, 0); }
            set { this.Set(43, value); }
        }
        public int FreeN7
        {
            get { return this.GetInt32(44, 0); }
            set { this.Set(44, value); }
        }
        public int FreeN8
        {
            get { return this.GetInt32(45, 0); }
            set { this.Set(45, value); }
        }
        public int FreeN9
        {
            get { return this.GetInt32(46, 0); }
            set { this.Set(46, value); }
        }
        public int FreeN10
        {
            get { return this.GetInt32(47, 0); }
            set { this.Set(47, value); }
        }
        public System.DateTime FreeD1
        {
            get { return this.GetDate(48); }
            set { this.Set(48, value); }
        }
        public System.DateTime FreeD2
        {
            get { return this.GetDate(49); }
            set { this.Set(49, value); }
        }
        public System.DateTime FreeD3
        {
            get { return this.GetDate(50); }
            set { this.Set(50, value); }
        }
        public System.DateTime FreeD4
        {
            get { return this.GetDate(51); }
            set { this.Set(51, value); }
        }
        public System.DateTime FreeD5
        {
            get { return this.GetDate(52); }
            set { this.Set(52, value); }
        }
        public System.DateTime FreeD6
        {
            get { return this.GetDate(53); }
            set { this.Set(53, value); }
        }
        public System.DateTime FreeD7
        {
            get { return this.GetDate(54); }
            set { this.Set(54, value); }
        }
        public System.DateTime FreeD8
        {
            get { return this.GetDate(55); }
            set { this.Set(55, value); }
        }
        public System.DateTime FreeD9
        {
            get { return this.GetDate(56); }
            set { this.Set(56, value); }
        }
        public System.DateTime FreeD10
        {
            get { return this.GetDate(57); }
            set { this.Set(57, value); }
        }
        public bool FreeL1
        {
            get { return this.GetBoolean(58); }
            set { this.Set(58, value); }
        }
        public bool FreeL2
        {
            get { return this.GetBoolean(59); }
            set { this.Set(59, value); }
        }
        public bool FreeL3
        {
            get { return this.GetBoolean(60); }
            set { this.Set(60, value); }
        }
        public bool FreeL4
        {
            get { return this.GetBoolean(61); }
            set { this.Set(61, value); }
        }
        public bool FreeL5
        {
            get { return this.GetBoolean(62); }
            set { this.Set(62, value); }
        }
        public bool FreeL6
        {
            get { return this.GetBoolean(63); }
            set { this.Set(63, value); }
        }
        public bool FreeL7
        {
            get { return this.GetBoolean(64); }
            set { this.Set(64, value); }
        }
        public bool FreeL8
        {
            get { return this.GetBoolean(65); }
            set { this.Set(65, value); }
        }
        public bool FreeL9
        {
            get { return this.GetBoolean(66); }
            set { this.Set(66, value); }
        }
        public bool FreeL10
        {
            get { return this.GetBoolean(67); }
            set { this.Set(67, value); }
        }
        public double FreeDec1
        {
            get { return this.GetDouble(68); }
            set { this.Set(68, value); }
        }
        public double FreeDec2
        {
            get { return this.GetDouble(69); }
            set { this.Set(69, value); }
        }
        public double FreeDec3
        {
            get { return this.GetDouble(70); }
            set { this.Set(70, value); }
        }
        public double FreeDec4
        {
            get { return this.GetDouble(71); }
            set { this.Set(71, value); }
        }
        public double FreeDec5
        {
            get { return this.GetDouble(72); }
            set { this.Set(72, value); }
        }
        public double FreeDec6
        {
            get { return this.GetDouble(73); }
            set { this.Set(73, value); }
        }
        public double FreeDec7
        {
            get { return this.GetDouble(74); }
            set { this.Set(74, value); }
        }
        public double FreeDec8
        {
            get { return this.GetDouble(75); }
            set { this.Set(75, value); }
        }
        public double FreeDec9
        {
            get { return this.GetDouble(76); }
            set { this.Set(76, value); }
        }
        public double FreeDec10
        {
            get { return this.GetDouble(77); }
            set { this.Set(77, value); }
        }
        public DateTime New
        {
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }
        public DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }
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
        public bool CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }
        public TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }
        public TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }
        #endregion
        
    }
}
