namespace update.Crm.BusinessObjects
{
	using System;
	using update.Lib.Contracts.Services;
	using update.Crm.Contracts;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Extensions;
	using update.Crm.BusinessObjects;

	///<summary>
	///Social/プロファイル
	///</summary>
	/// <remarks>このファイルはコード生成ツールにより生成されました。
	/// 変更を行うと、誤った動作の原因となることがあります。</remarks>
	[global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[BusinessObject("SC")]
	public class SocialProfile : BusinessObjectBase
	{
		#region constructors
		///<summary>
		///Default Constructor.
		///</summary>
		public SocialProfile() : 
				base(BusinessObjectTools.GetInfoAreaService("SC"))
		{}

		/// <summary>
		/// Resolves the info area for the code "SC" through the service locator and opens a new,
		/// unsaved profile record with no defaults set.
		/// </summary>
		public SocialProfile(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "SC"), null)
		{
		}

		/// <summary>
		/// Binds this object to the existing profile given by recordId in the info area "SC".
		/// </summary>
		public SocialProfile(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "SC"), recordId)
		{
		}

		/// <summary>
		/// A null defaultsName means that no named set of defaults is applied to the new record.
		/// </summary>
		public SocialProfile(IInfoAreaService infoArea, string defaultsName = null) : 
				base(infoArea, defaultsName)
		{
		}

		public SocialProfile(IInfoAreaService infoArea, RecordId recordId) : 
				base(infoArea, recordId)
		{
		}

		///<summary>
		///BusinessObject Copy Constructor.
		///</summary>
		public SocialProfile(IBusinessObject bo) : base(bo)
		{
		}
		#endregion
		
		/// <summary>
		/// Creates an empty SocialProfile in the same info area. Nothing is copied from this
		/// object.
		/// </summary>
		public override IBusinessObject CreateInstance()
		{
			return new SocialProfile(this.InfoArea);
		}
		
		///<summary>説　明:Social/プロファイル/PEM
		///
		///データベース項目:COBJ.PeGrp 【 型:NUMERIC(5,0) 】 】</summary>
		public short PeGrp
		{
			get
			{
				return this.GetInt16(0);
			}
			set
			{
				this.Set(0, value);
			}
		}
		///<summary>説　明:Social/プロファイル/プロフィール
		///
		///データベース項目:COBJ.PeNo 【 型:NUMERIC(11,0) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public int PeNo
		{
			get
			{
				return this.GetInt32(1);
			}
			set
			{
				this.Set(1, value);
			}
		}
		///<summary>説　明:Social/プロファイル/明細単位番号
		///
		///データベース項目:COBJ.StatNo 【 型:NUMERIC(5,0) 】 】</summary>
		public short StatNo
		{
			get
			{
				return this.GetInt16(2);
			}
			set
			{
				this.Set(2, value);
			}
		}
		///<summary>説　明:Social/プロファイル/配布ｼｰｹﾝｽ番号
		///
		///データベース項目:COBJ.SeqNo 【 型:NUMERIC(11,0) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public int SeqNo
		{
			get
			{
				return this.GetInt32(3);
			}
			set
			{
				this.Set(3, value);
			}
		}
		///<summary>説　明:Social/プロファイル/外部ID
		///
		///データベース項目:COBJ.SourceExtId 【 型:VARCHAR(30) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string SourceExtId
		{
			get
			{
				// The field numbers here differ from SocialMessage for columns of the same name:
				// SourceExtId is field 4 here and field 12 there. Each class keeps to its own
				// numbering, so the numbers cannot be shared between the two classes.
				return this.Get(4);
			}
			set
			{
				this.Set(4, value);
			}
		}
		///<summary>説　明:Social/プロファイル/ソース
		///
		///データベース項目:COBJ.Source 【 型:VARCHAR(30) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string Source
		{
			get
			{
				return this.Get(5);
			}
			set
			{
				this.Set(5, value);
			}
		}
		///<summary>説　明:Social/プロファイル/Author
		///
		///データベース項目:COBJ.Author 【 型:VARCHAR(254) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string Author
		{
			get
			{
				return this.Get(6);
			}
			set
			{
				this.Set(6, value);
			}
		}
		///<summary>説　明:Social/プロファイル/OptInステータス
		///
		///データベース項目:COBJ.OptInStatus 【 型:VARCHAR(254) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string OptInStatus
		{
			get
			{
				return this.Get(7);
			}
			set
			{
				this.Set(7, value);
			}
		}
		///<summary>説　明:Social/プロファイル/テナント番号
		///
		///データベース項目:COBJ.TenantNo 【 型:NUMERIC(11,0) 】 】</summary>
		public int TenantNo
		{
			get
			{
				// Fields 4003 and 4010 to 4016 use the same numbers as in SocialMessage and Skill.
				// Only the ordinary fields are numbered separately for each info area.
				return this.GetInt32(4003);
			}
			set
			{
				this.Set(4003, value);
			}
		}
		///<summary>説　明:Social/プロファイル/[PEM]（或主键）の参照
		///
		///データベース項目:COBJ.Person 【 型:VARCHAR(8) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string Person
		{
			get
			{
				return this.Get(9);
			}
			set
			{
				Set(9, value);
			}
		}
		///<summary>説　明:Social/プロファイル/記録（作成）
		///
		///データベース項目:COBJ.New 【 型:DATE(10) 】 】</summary>
		public DateTime New
		{
			get
			{
				return this.GetDate(4010);
			}
			set
			{
				this.Set(4010, value);
			}
		}
		///<summary>説　明:Social/プロファイル/記録（修正）
		///
		///データベース項目:COBJ.Upd 【 型:DATE(10) 】 】</summary>
		public DateTime Upd
		{
			get
			{
				return this.GetDate(4011);
			}
			set
			{
				this.Set(4011, value);
			}
		}
		///<summary>説　明:Social/プロファイル/削除フラグ
		///
		///データベース項目:COBJ.DelCd 【 型:VARCHAR(1) 】 】</summary>
		public bool DelCd
		{
			get
			{
				return this.GetBoolean(4013);
			}
			set
			{
				this.Set(4013, value);
			}
		}
		///<summary>説　明:Social/プロファイル/削除マーク
		///
		///データベース項目:COBJ.Astnr 【 型:VARCHAR(1) 】 】</summary>
		public short Astnr
		{
			get
			{
				return this.GetInt16(4012);
			}
			set
			{
				this.Set(4012, value);
			}
		}
		///<summary>説　明:Social/プロファイル/変更フラグ
		///
		///データベース項目:COBJ.CmCd 【 型:VARCHAR(1) 】 】</summary>
		public bool CmCd
		{
			get
			{
				return this.GetBoolean(4014);
			}
			set
			{
				this.Set(4014, value);
			}
		}
		///<summary>説　明:Social/プロファイル/外部AuthorID
		///
		///データベース項目:COBJ.AuthorExtId 【 型:NUMERIC(18,0) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public long AuthorExtId
		{
			get
			{
				// AuthorExtId is a long over a NUMERIC(18,0) column, so it is read as a 64-bit
				// integer.
				return this.GetInt64(15);
			}
			set
			{
				this.Set(15, value);
			}
		}
		///<summary>説　明:Social/プロファイル/[CO-PEM]
		///
		///データベース項目:COBJ.CoGrp 【 型:NUMERIC(5,0) 】 】</summary>
		public short CoGrp
		{
			get
			{
				// CoGrp in field 16 and CoNo in field 17 are the numeric pair that goes with the
				// Company reference in field 18.
				return this.GetInt16(16);
			}
			set
			{
				this.Set(16, value);
			}
		}
		///<summary>説　明:Social/プロファイル/[CO]（或主键）の参照
		///
		///データベース項目:COBJ.CoNo 【 型:NUMERIC(11,0) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public int CoNo
		{
			get
			{
				return this.GetInt32(17);
			}
			set
			{
				this.Set(17, value);
			}
		}
		///<summary>説　明:Social/プロファイル/[アカウント]
		///
		///データベース項目:COBJ.Company 【 型:VARCHAR(50) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string Company
		{
			get
			{
				return this.Get(18);
			}
			set
			{
				Set(18, value);
			}
		}
		///<summary>説　明:Social/プロファイル/記録（作成, 時刻）
		///
		///データベース項目:COBJ.NewTime 【 型:VARCHAR(8) 】 】</summary>
		public TimeSpan NewTime
		{
			get
			{
				// NewTime is read as a TimeSpan, and together with New in field 4010 it gives the
				// creation date and time.
				return this.GetTime(4015);
			}
			set
			{
				this.Set(4015, value);
			}
		}
		///<summary>説　明:Social/プロファイル/記録（修正, 時刻）
		///
		///データベース項目:COBJ.UpdTime 【 型:VARCHAR(8) 】 】</summary>
		public TimeSpan UpdTime
		{
			get
			{
				return this.GetTime(4016);
			}
			set
			{
				this.Set(4016, value);
			}
		}
	}
}
