using System;
namespace update.Crm.BusinessObjects
{
  using System.CodeDom.Compiler;
  using System.Diagnostics.CodeAnalysis;
  using update.Crm.Extensions;
  using update.Crm.Contracts.BusinessObjects;
  
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  [ExcludeFromCodeCoverage]
  [BusinessObject("I2")]
  public class ProspectComment : BusinessObjectBase
  {
    public ProspectComment()
      : base(BusinessObjectTools.GetInfoAreaService("I2"))
    {
    }

    public ProspectComment(update.Lib.Contracts.Services.IServiceLocator services)
      : this(BusinessObjectTools.GetInfoAreaService(services, "I2"))
    {
    }

    public ProspectComment(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId)
      : this(BusinessObjectTools.GetInfoAreaService(services, "I2"), recordId)
    {
    }

    public ProspectComment(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null)
      : base(infoArea, defaultsName)
    {
    }

    public ProspectComment(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId)
      : base(infoArea, recordId)
    {
    }
    
    public ProspectComment(IBusinessObject bo)
      : base(bo)
    {
    }

    public override IBusinessObject CreateInstance()
    {
      return new ProspectComment(this.InfoArea, (string)null);
    }

		public Int16 CoGrp
		{
			get { return this.GetInt16(0); }
			set { this.Set(0, value); }
		}

		public Int32 CoNo
		{
			get { return this.GetInt32(1); }
			set { this.Set(1, value); }
		}

		public Int16 PeGrp
		{
			get { return this.GetInt16(2); }
			set { this.Set(2, value); }
		}

		public Int32 PeNo
		{
			get { return this.GetInt32(3); }
			set { this.Set(3, value); }
		}

		public Int16 ProspectStatNo
		{
			get { return this.GetInt16(4); }
			set { this.Set(4, value); }
		}

		public Int32 ProspectSeqNo
		{
			get { return this.GetInt32(5); }
			set { this.Set(5, value); }
		}

		public DateTime Date
		{
			get { return this.GetDate(6); }
			set { this.Set(6, value); }
		}

		public TimeSpan Time
		{
			get { return this.GetTime(7); }
			set { this.Set(7, value); }
		}

		public String Page
		{
			get { return this.Get(8) as String; }
			set { this.Set(8, value); }
		}

		public String Comment
		{
			get { return this.Get(9) as String; }
			set { this.Set(9, value); }
		}

		public Boolean Answer
		{
			get { return this.GetBoolean(10); }
			set { this.Set(10, value); }
		}

		public Boolean Done
		{
			get { return this.GetBoolean(11); }
			set { this.Set(11, value); }
		}

		public Int32 RepID
		{
			get { return this.GetInt32(12); }
			set { this.Set(12, value); }
		}

		public DateTime DoneDate
		{
			get { return this.GetDate(13); }
			set { this.Set(13, value); }
		}

		public TimeSpan DoneTime
		{
			get { return this.GetTime(14); }
			set { this.Set(14, value); }
		}

		public String DoneComment
		{
			get { return this.Get(15) as String; }
			set { this.Set(15, value); }
		}

		public Int16 StatNo
		{
			get { return this.GetInt16(16); }
			set { this.Set(16, value); }
		}

		public Int32 SeqNo
		{
			get { return this.GetInt32(17); }
			set { this.Set(17, value); }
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
    
    public Boolean DelCd
    {
      get { return this.GetBoolean(4013); }
      set { this.Set(4013, value); }
    }
    
    public Int16 Astnr
    {
      get { return this.GetInt16(4012); }
      set { this.Set(4012, value); }
    }
    
    public Boolean CmCd
    {
      get { return this.GetBoolean(4014); }
      set { this.Set(4014, value); }
    }

		public String Subject
		{
			get { return this.Get(23) as String; }
			set { this.Set(23, value); }
		}

		public Int16 ProspectMessageStatNo
		{
			get { return this.GetInt16(24); }
			set { this.Set(24, value); }
		}

		public Int32 ProspectMessageSeqNo
		{
			get { return this.GetInt32(25); }
			set { this.Set(25, value); }
		}

		public Int32 RepGrpID
		{
			get { return this.GetInt32(26); }
			set { this.Set(26, value); }
		}

		public String Rep
		{
			get { return this.Get(27) as String; }
			set { this.Set(27, value); }
		}

		public String RepGrp
		{
			get { return this.Get(28) as String; }
			set { this.Set(28, value); }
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
	}
}
