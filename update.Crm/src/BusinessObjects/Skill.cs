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
	///プロダクトモデル/技術レベル
	///</summary>
	/// <remarks>このファイルはコード生成ツールにより生成されました。
	/// 変更を行うと、誤った動作の原因となることがあります。</remarks>
	[global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[BusinessObject("SI")]
	public class Skill : BusinessObjectBase
	{
		#region constructors
		///<summary>
		///Default Constructor.
		///</summary>
		public Skill() : 
				base(BusinessObjectTools.GetInfoAreaService("SI"))
		{}

		/// <summary>
		/// Resolves the info area for the code "SI" through the given service locator and opens a
		/// new, unsaved record with no defaults set.
		/// </summary>
		public Skill(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "SI"), null)
		{
		}

		/// <summary>
		/// Binds this object to the existing record given by recordId in the info area "SI", which
		/// is resolved through the service locator.
		/// </summary>
		public Skill(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "SI"), recordId)
		{
		}

		/// <summary>
		/// Passing a defaultsName lets the base class apply a named set of defaults to the new
		/// record. When it is null, no defaults set is named.
		/// </summary>
		public Skill(IInfoAreaService infoArea, string defaultsName = null) : 
				base(infoArea, defaultsName)
		{
		}

		public Skill(IInfoAreaService infoArea, RecordId recordId) : 
				base(infoArea, recordId)
		{
		}

		///<summary>
		///BusinessObject Copy Constructor.
		///</summary>
		public Skill(IBusinessObject bo) : base(bo)
		{
		}
		#endregion
		
		/// <summary>
		/// Creates an empty Skill in the same info area as this one. No field values are carried
		/// over, so this is not a copy; use the IBusinessObject constructor to copy.
		/// </summary>
		public override IBusinessObject CreateInstance()
		{
			return new Skill(this.InfoArea);
		}
		
		///<summary>説　明:プロダクトモデル/技術レベル/リスト参照/お客様番号
		///
		///データベース項目:COBJ.RepID 【 型:NUMERIC(11,0) 】 】</summary>
		public int RepID
		{
			get
			{
				return this.GetInt32(0);
			}
			set
			{
				this.Set(0, value);
			}
		}
		///<summary>説　明:プロダクトモデル/技術レベル/明細単位番号
		///
		///データベース項目:COBJ.StatNo 【 型:NUMERIC(5,0) 】 】</summary>
		public short StatNo
		{
			get
			{
				return this.GetInt16(1);
			}
			set
			{
				this.Set(1, value);
			}
		}
		///<summary>説　明:プロダクトモデル/技術レベル/配布ｼｰｹﾝｽ番号
		///
		///データベース項目:COBJ.SeqNo 【 型:NUMERIC(11,0) 】 】</summary>
		public int SeqNo
		{
			get
			{
				// The field numbers used by the accessors are indexes into the field list of the
				// info area, not column names. Renumbering one makes it read or write a different
				// column.
				return this.GetInt32(2);
			}
			set
			{
				this.Set(2, value);
			}
		}
		///<summary>説　明:プロダクトモデル/技術レベル/問題種類
		///
		///データベース項目:COBJ.ProblemGroup 【 型:VARCHAR(5) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string ProblemGroup
		{
			get
			{
				return this.Get(8);
			}
			set
			{
				this.Set(8, value);
			}
		}
		///<summary>説　明:プロダクトモデル/技術レベル/問題
		///
		///データベース項目:COBJ.Problem 【 型:VARCHAR(5) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string Problem
		{
			get
			{
				return this.Get(9);
			}
			set
			{
				this.Set(9, value);
			}
		}
		///<summary>説　明:プロダクトモデル/技術レベル/セクター
		///
		///データベース項目:COBJ.Sector 【 型:VARCHAR(5) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string Sector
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
		///<summary>説　明:プロダクトモデル/技術レベル/言語
		///
		///データベース項目:COBJ.Language 【 型:VARCHAR(5) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string Language
		{
			get
			{
				return this.Get(14);
			}
			set
			{
				this.Set(14, value);
			}
		}
		///<summary>説　明:プロダクトモデル/技術レベル/[コメント]
		///
		///データベース項目:COBJ.Comment 【 型:VARCHAR(240) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string Comment
		{
			get
			{
				return this.Get(15);
			}
			set
			{
				this.Set(15, value);
			}
		}
		///<summary>説　明:プロダクトモデル/技術レベル/番号タイプ
		///
		///データベース項目:COBJ.LinkType 【 型:VARCHAR(5) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string LinkType
		{
			get
			{
				// Fields 4006 to 4016 lie in a numbered block apart from the ordinary fields 0 to
				// 20. The SocialMessage and SocialProfile classes use the same numbers for the
				// same system columns.
				return this.Get(4006);
			}
			set
			{
				this.Set(4006, value);
			}
		}
		///<summary>説　明:プロダクトモデル/技術レベル/明細単位番号（番号タイプの参照）
		///
		///データベース項目:COBJ.LinkStatNo 【 型:NUMERIC(5,0) 】 】</summary>
		public short LinkStatNo
		{
			get
			{
				return this.GetInt16(4007);
			}
			set
			{
				this.Set(4007, value);
			}
		}
		///<summary>説　明:プロダクトモデル/技術レベル/配布ｼｰｹﾝｽ番号（番号タイプの参照）
		///
		///データベース項目:COBJ.LinkSeqNo 【 型:NUMERIC(11,0) 】 】</summary>
		public int LinkSeqNo
		{
			get
			{
				return this.GetInt32(4008);
			}
			set
			{
				this.Set(4008, value);
			}
		}
		///<summary>説　明:プロダクトモデル/技術レベル/番号
		///
		///データベース項目:COBJ.Link 【 型:VARCHAR(180) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string Link
		{
			get
			{
				return this.Get(19);
			}
			set
			{
				this.Set(19, value);
			}
		}
		///<summary>説　明:プロダクトモデル/技術レベル/番号（[番号タイプ]の参照）
		///
		///データベース項目:COBJ.Rep 【 型:VARCHAR(8) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string Rep
		{
			get
			{
				return this.Get(20);
			}
			set
			{
				this.Set(20, value);
			}
		}
		///<summary>説　明:プロダクトモデル/技術レベル/記録（作成）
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
		///<summary>説　明:プロダクトモデル/技術レベル/記録（修正）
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
		///<summary>説　明:プロダクトモデル/技術レベル/削除フラグ
		///
		///データベース項目:COBJ.DelCd 【 型:VARCHAR(1) 】 】</summary>
		public bool DelCd
		{
			get
			{
				// The column is a one-character VARCHAR, but GetBoolean turns it into a bool. The
				// base class decides how the stored text maps to true or false.
				return this.GetBoolean(4013);
			}
			set
			{
				this.Set(4013, value);
			}
		}
		///<summary>説　明:プロダクトモデル/技術レベル/削除マーク
		///
		///データベース項目:COBJ.Astnr 【 型:VARCHAR(1) 】 】</summary>
		public short Astnr
		{
			get
			{
				// The column is declared as VARCHAR(1), yet the value is read as a short through
				// GetInt16. Any change to the property type has to keep the base-class conversion
				// in mind.
				return this.GetInt16(4012);
			}
			set
			{
				this.Set(4012, value);
			}
		}
		///<summary>説　明:プロダクトモデル/技術レベル/変更フラグ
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
		///<summary>説　明:プロダクトモデル/技術レベル/記録（作成, 時刻）
		///
		///データベース項目:COBJ.NewTime 【 型:VARCHAR(8) 】 】</summary>
		public TimeSpan NewTime
		{
			get
			{
				// NewTime is a VARCHAR(8) column read as a TimeSpan, while the matching date is
				// stored apart in field 4010. Both are needed to give the full creation moment.
				return this.GetTime(4015);
			}
			set
			{
				this.Set(4015, value);
			}
		}
		///<summary>説　明:プロダクトモデル/技術レベル/記録（修正, 時刻）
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
