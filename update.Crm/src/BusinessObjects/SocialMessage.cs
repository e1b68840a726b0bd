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
	///ソーシャル/メッセージ
	///</summary>
	/// <remarks>このファイルはコード生成ツールにより生成されました。
	/// 変更を行うと、誤った動作の原因となることがあります。</remarks>
	[global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[BusinessObject("SE")]
	public class SocialMessage : BusinessObjectBase
	{
		#region constructors
		///<summary>
		///Default Constructor.
		///</summary>
		public SocialMessage() : 
				base(BusinessObjectTools.GetInfoAreaService("SE"))
		{}

		/// <summary>
		/// Resolves the info area for the code "SE" through the service locator and opens a new,
		/// unsaved message record with no defaults set.
		/// </summary>
		public SocialMessage(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "SE"), null)
		{
		}

		/// <summary>
		/// Binds this object to the existing message given by recordId in the info area "SE".
		/// </summary>
		public SocialMessage(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "SE"), recordId)
		{
		}

		/// <summary>
		/// A null defaultsName means that no named set of defaults is applied to the new record.
		/// </summary>
		public SocialMessage(IInfoAreaService infoArea, string defaultsName = null) : 
				base(infoArea, defaultsName)
		{
		}

		public SocialMessage(IInfoAreaService infoArea, RecordId recordId) : 
				base(infoArea, recordId)
		{
		}

		///<summary>
		///BusinessObject Copy Constructor.
		///</summary>
		public SocialMessage(IBusinessObject bo) : base(bo)
		{
		}
		#endregion
		
		/// <summary>
		/// Creates an empty SocialMessage that shares this object's info area. Field values are not
		/// copied.
		/// </summary>
		public override IBusinessObject CreateInstance()
		{
			return new SocialMessage(this.InfoArea);
		}
		
		///<summary>説　明:ソーシャル/メッセージ/PEM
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
		///<summary>説　明:ソーシャル/メッセージ/メッセージ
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
		///<summary>説　明:ソーシャル/メッセージ/明細単位番号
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
		///<summary>説　明:ソーシャル/メッセージ/配布ｼｰｹﾝｽ番号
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
		///<summary>説　明:ソーシャル/メッセージ/明細単位番号
		///
		///データベース項目:COBJ.TwistStatNo 【 型:NUMERIC(5,0) 】 】</summary>
		public short TwistStatNo
		{
			get
			{
				// TwistStatNo and TwistSeqNo in fields 4 and 5 form a pair of numbers for the
				// record that Twist refers to in field 30. SocialProfileStatNo and
				// SocialProfileSeqNo in fields 6 and 7 pair the same way with SocialProfile in
				// field 31.
				return this.GetInt16(4);
			}
			set
			{
				this.Set(4, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/配布ｼｰｹﾝｽ番号
		///
		///データベース項目:COBJ.TwistSeqNo 【 型:NUMERIC(11,0) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public int TwistSeqNo
		{
			get
			{
				return this.GetInt32(5);
			}
			set
			{
				this.Set(5, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/明細単位番号
		///
		///データベース項目:COBJ.SocialProfileStatNo 【 型:NUMERIC(5,0) 】 】</summary>
		public short SocialProfileStatNo
		{
			get
			{
				return this.GetInt16(6);
			}
			set
			{
				this.Set(6, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/配布ｼｰｹﾝｽ番号
		///
		///データベース項目:COBJ.SocialProfileSeqNo 【 型:NUMERIC(11,0) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public int SocialProfileSeqNo
		{
			get
			{
				return this.GetInt32(7);
			}
			set
			{
				this.Set(7, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/ランダムグローバルユニークID
		///
		///データベース項目:COBJ.Guid 【 型:VARCHAR(200) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string Guid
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
		///<summary>説　明:ソーシャル/メッセージ/Author
		///
		///データベース項目:COBJ.Author 【 型:VARCHAR(254) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string Author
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
		///<summary>説　明:ソーシャル/メッセージ/外部ID
		///
		///データベース項目:COBJ.TopicExtId 【 型:NUMERIC(18,0) 】 】</summary>
		public long TopicExtId
		{
			get
			{
				// TopicExtId is declared as a long over a NUMERIC(18,0) column, and the value is
				// read as a 64-bit integer, matching the full long that the setter passes to Set.
				return this.GetInt64(10);
			}
			set
			{
				this.Set(10, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/トピック
		///
		///データベース項目:COBJ.Topic 【 型:VARCHAR(254) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string Topic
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
		///<summary>説　明:ソーシャル/メッセージ/外部ID
		///
		///データベース項目:COBJ.SourceExtId 【 型:VARCHAR(30) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string SourceExtId
		{
			get
			{
				return this.Get(12);
			}
			set
			{
				this.Set(12, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/ソース
		///
		///データベース項目:COBJ.Source 【 型:VARCHAR(30) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string Source
		{
			get
			{
				return this.Get(13);
			}
			set
			{
				this.Set(13, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/外部ID
		///
		///データベース項目:COBJ.SiteExtId 【 型:VARCHAR(30) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string SiteExtId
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
		///<summary>説　明:ソーシャル/メッセージ/サイト
		///
		///データベース項目:COBJ.Site 【 型:VARCHAR(30) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string Site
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
		///<summary>説　明:ソーシャル/メッセージ/タイトル
		///
		///データベース項目:COBJ.Title 【 型:VARCHAR(200) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string Title
		{
			get
			{
				return this.Get(16);
			}
			set
			{
				this.Set(16, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/本文
		///
		///データベース項目:COBJ.Content 【 型:VARCHAR(2000) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string Content
		{
			get
			{
				return this.Get(17);
			}
			set
			{
				this.Set(17, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/URL
		///
		///データベース項目:COBJ.Url 【 型:VARCHAR(1000) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string Url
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
		///<summary>説　明:ソーシャル/メッセージ/気づいた日
		///
		///データベース項目:COBJ.CreatedOn 【 型:DATE(10) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public DateTime CreatedOn
		{
			get
			{
				// CreatedOn in field 19 holds the date and CreatedAt in field 20 holds the time of
				// day. Both have to be read together to give one point in time.
				return this.GetDate(19);
			}
			set
			{
				this.Set(19, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/気づいた時
		///
		///データベース項目:COBJ.CreatedAt 【 型:VARCHAR(8) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public TimeSpan CreatedAt
		{
			get
			{
				return this.GetTime(20);
			}
			set
			{
				this.Set(20, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/メッセージ タイプ
		///
		///データベース項目:COBJ.Type 【 型:VARCHAR(254) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		[BusinessObjectField("Type")]
		public string Type_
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
		///<summary>説　明:ソーシャル/メッセージ/GUID
		///
		///データベース項目:COBJ.GuidMsg 【 型:VARCHAR(254) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string GuidMsg
		{
			get
			{
				return this.Get(22);
			}
			set
			{
				this.Set(22, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/セ状態
		///
		///データベース項目:COBJ.ReadStatus 【 型:VARCHAR(254) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string ReadStatus
		{
			get
			{
				return this.Get(23);
			}
			set
			{
				this.Set(23, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/センチメント
		///
		///データベース項目:COBJ.Sentiment 【 型:VARCHAR(254) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string Sentiment
		{
			get
			{
				return this.Get(24);
			}
			set
			{
				this.Set(24, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/関連性
		///
		///データベース項目:COBJ.Relevance 【 型:VARCHAR(254) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string Relevance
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
		///<summary>説　明:ソーシャル/メッセージ/メッセージ コンテンツ タイプ
		///
		///データベース項目:COBJ.ContentType 【 型:VARCHAR(254) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string ContentType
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
		///<summary>説　明:ソーシャル/メッセージ/Spamに入りました
		///
		///データベース項目:COBJ.Spam 【 型:VARCHAR(1) 】 】</summary>
		public bool Spam
		{
			get
			{
				return this.GetBoolean(27);
			}
			set
			{
				this.Set(27, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/テナント番号
		///
		///データベース項目:COBJ.TenantNo 【 型:NUMERIC(11,0) 】 】</summary>
		public int TenantNo
		{
			get
			{
				// TenantNo uses field 4003 in the same numbered system block as the record stamps
				// in fields 4010 to 4016.
				return this.GetInt32(4003);
			}
			set
			{
				this.Set(4003, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/[PEM]（または主キー）の参照
		///
		///データベース項目:COBJ.Person 【 型:VARCHAR(8) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string Person
		{
			get
			{
				// Person, Twist, SocialProfile and Company call Set without "this.", but it is the
				// same inherited member that the other setters call.
				return this.Get(29);
			}
			set
			{
				Set(29, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/ソーシャル记录（或明细区块行ID）の参照
		///
		///データベース項目:COBJ.Twist 【 型:VARCHAR(8) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string Twist
		{
			get
			{
				return this.Get(30);
			}
			set
			{
				Set(30, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/ソーシャル记录（或明细区块行ID）の参照
		///
		///データベース項目:COBJ.SocialProfile 【 型:VARCHAR(8) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string SocialProfile
		{
			get
			{
				return this.Get(31);
			}
			set
			{
				Set(31, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/記録（作成）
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
		///<summary>説　明:ソーシャル/メッセージ/記録（修正）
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
		///<summary>説　明:ソーシャル/メッセージ/削除フラグ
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
		///<summary>説　明:ソーシャル/メッセージ/削除マーク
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
		///<summary>説　明:ソーシャル/メッセージ/変更フラグ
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
		///<summary>説　明:ソーシャル/メッセージ/Replyを許可する
		///
		///データベース項目:COBJ.AllowReply 【 型:VARCHAR(1) 】 】</summary>
		public bool AllowReply
		{
			get
			{
				return this.GetBoolean(37);
			}
			set
			{
				this.Set(37, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/[PMsgを許可する]
		///
		///データベース項目:COBJ.AllowPrivateMsg 【 型:VARCHAR(1) 】 】</summary>
		public bool AllowPrivateMsg
		{
			get
			{
				return this.GetBoolean(38);
			}
			set
			{
				this.Set(38, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/外部メッセージ ID
		///
		///データベース項目:COBJ.MessageExtId 【 型:NUMERIC(18,0) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public long MessageExtId
		{
			get
			{
				// MessageExtId, like TopicExtId and AuthorExtId, is a long property over
				// NUMERIC(18,0) that is read as a 64-bit integer.
				return this.GetInt64(39);
			}
			set
			{
				this.Set(39, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/外部AuthorID
		///
		///データベース項目:COBJ.AuthorExtId 【 型:NUMERIC(18,0) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public long AuthorExtId
		{
			get
			{
				return this.GetInt64(40);
			}
			set
			{
				this.Set(40, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/これは外向きのメッセージです
		///
		///データベース項目:COBJ.IsOutbound 【 型:VARCHAR(1) 】 】</summary>
		public bool IsOutbound
		{
			get
			{
				return this.GetBoolean(41);
			}
			set
			{
				this.Set(41, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/[CO-PEM]
		///
		///データベース項目:COBJ.CoGrp 【 型:NUMERIC(5,0) 】 】</summary>
		public short CoGrp
		{
			get
			{
				// CoGrp in field 42 and CoNo in field 43 are the numeric pair that goes with the
				// Company reference in field 44.
				return this.GetInt16(42);
			}
			set
			{
				this.Set(42, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/[CO]（または主キー）の参照
		///
		///データベース項目:COBJ.CoNo 【 型:NUMERIC(11,0) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public int CoNo
		{
			get
			{
				return this.GetInt32(43);
			}
			set
			{
				this.Set(43, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/[アカウント]
		///
		///データベース項目:COBJ.Company 【 型:VARCHAR(50) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string Company
		{
			get
			{
				return this.Get(44);
			}
			set
			{
				Set(44, value);
			}
		}
		///<summary>説　明:ソーシャル/ソーシャル[メッセージ]/ Source User ID
		///
		///データベース項目:COBJ.SourceUserId 【 型:VARCHAR(200) 】 】
		///<remarks>Non-mandatory</remarks></summary>
		public string SourceUserId
		{
			get
			{
				return this.Get(45);
			}
			set
			{
				this.Set(45, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/記録（作成, 時刻）
		///
		///データベース項目:COBJ.NewTime 【 型:VARCHAR(8) 】 】</summary>
		public TimeSpan NewTime
		{
			get
			{
				return this.GetTime(4015);
			}
			set
			{
				this.Set(4015, value);
			}
		}
		///<summary>説　明:ソーシャル/メッセージ/記録（修正, 時刻）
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
