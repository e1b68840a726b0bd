#pragma warning disable 0618, 1591
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Lib.Contracts;

namespace update.Crm.Bb.BusinessObjects
{
	
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
    [BusinessObject("KK", Vertical = VerticalType.CrmWeb)]
	public class CreditControl : BusinessObjectBase
	{	
        #region ------------------- Constructors -------------------

        // 1. Standard constructor
        public CreditControl()
            : base(BusinessObjectTools.GetInfoAreaService("KK"))
		{ }
		
	    // 2. Constructor with service locator
	    public CreditControl(update.Lib.Contracts.Services.IServiceLocator services)
	        : this(BusinessObjectTools.GetInfoAreaService(services, "KK"))
		{ }

	    // 3. Constructor with service locator and record ID
	    public CreditControl(update.Lib.Contracts.Services.IServiceLocator services, RecordId recordId)
	        : this(BusinessObjectTools.GetInfoAreaService(services, "KK"), recordId) 
		{ }
		
	    // 4. Constructor with service object and optional name of defaults record
	    public CreditControl(IInfoAreaService infoArea, string defaultsName = null)
			: base(infoArea, defaultsName) 
		{ }

		// 5. Constructor with service object and record ID
	    public CreditControl(IInfoAreaService infoArea, RecordId recordId)
			: base(infoArea, recordId)
		{ }		

	    // 6. Constructor with a BusinessObject
	    public CreditControl(IBusinessObject bo)
			: base(bo)
		{ }	

		// 99. Create a new business object for the same info area.
		public override IBusinessObject CreateInstance()
		{
			return new CreditControl(InfoArea);
		}


        #endregion


        #region ------------- Business Object properties -------------

		public Int16 CoGrp
		{
			get { return this.GetInt16(0); }
			set { this.Set(0, value);}
		}	
	
		public Int32 CoNo
		{
			get { return this.GetInt32(1); }
			set { this.Set(1, value);}
		}	
	
		public Int16 PeGrp
		{
			get { return this.GetInt16(2); }
			set { this.Set(2, value);}
		}	
	
		public Int32 PeNo
		{
			get { return this.GetInt32(3); }
			set { this.Set(3, value);}
		}	
	
		public string CreditContArea
		{
			get { return this.Get(4); }
			set { this.Set(4, value);}
		}	
	
		public Int16 StatNo
		{
			get { return this.GetInt16(5); }
			set { this.Set(5, value);}
		}	
	
		public Int32 SeqNo
		{
			get { return this.GetInt32(6); }
			set { this.Set(6, value);}
		}	
	
		public string Solvency
		{
			get { return this.Get(7); }
			set { this.Set(7, value);}
		}	
	
		public double OutstandingAmount
		{
			get { return this.GetDouble(8); }
			set { this.Set(8, value);}
		}	
	
		public double SumDeliveryValue
		{
			get { return this.GetDouble(9); }
			set { this.Set(9, value);}
		}	
	
		public double SumSpecialOblig
		{
			get { return this.GetDouble(10); }
			set { this.Set(10, value);}
		}	
	
		public double CreditLimit
		{
			get { return this.GetDouble(11); }
			set { this.Set(11, value);}
		}	
	
		public DateTime LastInfo
		{
			get { return this.GetDate(12); }
			set { this.Set(12, value);}
		}	
	
		public DateTime ExceedLimit
		{
			get { return this.GetDate(13); }
			set { this.Set(13, value);}
		}	
	
		public DateTime LastPayment
		{
			get { return this.GetDate(14); }
			set { this.Set(14, value);}
		}	
	
		public double AmountLastPayment
		{
			get { return this.GetDouble(15); }
			set { this.Set(15, value);}
		}	
	
		public string Currency
		{
			get { return this.Get(4005); }
			set { this.Set(4005, value);}
		}	
	
		public string Rating
		{
			get { return this.Get(17); }
			set { this.Set(17, value);}
		}	
	
		public string Document1
		{
			get { return this.Get(18); }
			set { this.Set(18, value);}
		}	
	
		public string Document2
		{
			get { return this.Get(19); }
			set { this.Set(19, value);}
		}	
	
		public string MatchupStatus
		{
			get { return this.Get(20); }
			set { this.Set(20, value);}
		}	
	
		public DateTime MatchupDate
		{
			get { return this.GetDate(21); }
			set { this.Set(21, value);}
		}	
	
		public TimeSpan MatchupTime
		{
			get { return this.GetTime(22); }
			set { this.Set(22, value);}
		}	
	
		public string MatchupMode
		{
			get { return this.Get(23); }
			set { this.Set(23, value);}
		}	
	
		public string FreeK1
		{
			get { return this.Get(24); }
			set { this.Set(24, value);}
		}	
	
		public string FreeK2
		{
			get { return this.Get(25); }
			set { this.Set(25, value);}
		}	
	
		public string FreeK3
		{
			get { return this.Get(26); }
			set { this.Set(26, value);}
		}	
	
		public string FreeK4
		{
			get { return this.Get(27); }
			set { this.Set(27, value);}
		}	
	
		public string FreeK5
		{
			get { return this.Get(28); }
			set { this.Set(28, value);}
		}	
	
		public string FreeC1
		{
			get { return this.Get(29); }
			set { this.Set(29, value);}
		}	
	
		public string FreeC2
		{
			get { return this.Get(30); }
			set { this.Set(30, value);}
		}	
	
		public string FreeC3
		{
			get { return this.Get(31); }
			set { this.Set(31, value);}
		}	
	
		public string FreeC4
		{
			get { return this.Get(32); }
			set { this.Set(32, value);}
		}	
	
		public string FreeC5
		{
			get { return this.Get(33); }
			set { this.Set(33, value);}
		}	
	
		public Int32 FreeN1
		{
			get { return this.GetInt32(34); }
			set { this.Set(34, value);}
		}	
	
		public Int32 FreeN2
		{
			get { return this.GetInt32(35); }
			set { this.Set(35, value);}
		}	
	
		public Int32 FreeN3
		{
			get { return this.GetInt32(36); }
			set { this.Set(36, value);}
		}	
	
		public Int32 FreeN4
		{
			get { return this.GetInt32(37); }
			set { this.Set(37, value);}
		}	
	
		public Int32 FreeN5
		{
			get { return this.GetInt32(38); }
			set { this.Set(38, value);}
		}	
	
		public DateTime FreeD1
		{
			get { return this.GetDate(39); }
			set { this.Set(39, value);}
		}	
	
		public DateTime FreeD2
		{
			get { return this.GetDate(40); }
			set { this.Set(40, value);}
		}	
	
		public DateTime FreeD3
		{
			get { return this.GetDate(41); }
			set { this.Set(41, value);}
		}	
	
		public DateTime FreeD4
		{
			get { return this.GetDate(42); }
			set { this.Set(42, value);}
		}	
	
		public DateTime FreeD5
		{
			get { return this.GetDate(43); }
			set { this.Set(43, value);}
		}	
	
		public bool FreeL1
		{
			get { return this.GetBoolean(44); }
			set { this.Set(44, value);}
		}	
	
		public bool FreeL2
		{
			get { return this.GetBoolean(45); }
			set { this.Set(45, value);}
		}	
	
		public bool FreeL3
		{
			get { return this.GetBoolean(46); }
			set { this.Set(46, value);}
		}	
	
		public bool FreeL4
		{
			get { return this.GetBoolean(47); }
			set { this.Set(47, value);}
		}	
	
		public bool FreeL5
		{
			get { return this.GetBoolean(48); }
			set { this.Set(48, value);}
		}	
	
		public double FreeDec1
		{
			get { return this.GetDouble(49); }
			set { this.Set(49, value);}
		}	
	
		public double FreeDec2
		{
			get { return this.GetDouble(50); }
			set { this.Set(50, value);}
		}	
	
		public double FreeDec3
		{
			get { return this.GetDouble(51); }
			set { this.Set(51, value);}
		}	
	
		public double FreeDec4
		{
			get { return this.GetDouble(52); }
			set { this.Set(52, value);}
		}	
	
		public double FreeDec5
		{
			get { return this.GetDouble(53); }
			set { this.Set(53, value);}
		}	
	
		public string KK2VOutstandingAmount
		{
			get { return this.Get(54); }
			set { this.Set(54, value);}
		}	
	
		public string KK2VSumDeliveryValue
		{
			get { return this.Get(55); }
			set { this.Set(55, value);}
		}	
	
		public string KK2VSumSpecialOblig
		{
			get { return this.Get(56); }
			set { this.Set(56, value);}
		}	
	
		public string KK2VCreditLimit
		{
			get { return this.Get(57); }
			set { this.Set(57, value);}
		}	
	
		public string KK2VAmountLastPayment
		{
			get { return this.Get(58); }
			set { this.Set(58, value);}
		}	
	
		public DateTime New
		{
			get { return this.GetDate(4010); }
			set { this.Set(4010, value);}
		}	
	
		public DateTime Upd
		{
			get { return this.GetDate(4011); }
			set { this.Set(4011, value);}
		}	
	
		public bool DelCd
		{
			get { return this.GetBoolean(4013); }
			set { this.Set(4013, value);}
		}	
	
		public Int16 Astnr
		{
			get { return this.GetInt16(4012); }
			set { this.Set(4012, value);}
		}	
	
		public bool CmCd
		{
			get { return this.GetBoolean(4014); }
			set { this.Set(4014, value);}
		}	
	
		public TimeSpan NewTime
		{
			get { return this.GetTime(4015); }
			set { this.Set(4015, value);}
		}	
	
		public TimeSpan UpdTime
		{
			get { return this.GetTime(4016); }
			set { this.Set(4016, value);}
		}	
	
		#endregion


    }
}
#pragma warning restore 0618, 1591
