using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;
// Generated with update.datamodel.codegenerator 8.0
namespace update.Crm.BusinessObjects
{
    [GeneratedCode( "update.datamodel.codegenerator", "8.0" )]
    [ExcludeFromCodeCoverage]
    [BusinessObject( "TW" )]
    public class Twist : BusinessObjectBase
    {
        public Twist( ) : base( BusinessObjectTools.GetInfoAreaService( "TW" ) ) { }
        public Twist( IServiceLocator services ) 
            : this( BusinessObjectTools.GetInfoAreaService( services, "TW" ), (string) null ) { }
        public Twist( IServiceLocator services, RecordId recordId ) 
            : this( BusinessObjectTools.GetInfoAreaService( services, "TW" ), recordId ) { }
        public Twist( IInfoAreaService infoArea, string defaultsName = null ) 
            : base( infoArea, defaultsName ) { }
        public Twist( IInfoAreaService infoArea, RecordId recordId ) : base( infoArea, recordId ) { }
        public Twist( IBusinessObject bo ) : base( bo ) { }

        public override IBusinessObject CreateInstance( ) => new Twist( InfoArea );

        /// <summary>Field identifier: StatNo</summary>
        public Int16 StatNo
        {
            get => this.GetInt16( 0 );
            set => this.Set( 0, value );
        }

        /// <summary>Field identifier: SeqNo</summary>
        public Int32 SeqNo
        {
            get => this.GetInt32( 1 );
            set => this.Set( 1, value );
        }

        /// <summary>Field identifier: IdeaStatNo</summary>
        public Int16 IdeaStatNo
        {
            get => this.GetInt16( 2 );
            set => this.Set( 2, value );
        }

        /// <summary>Field identifier: IdeaSeqNo</summary>
        public Int32 IdeaSeqNo
        {
            get => this.GetInt32( 3 );
            set => this.Set( 3, value );
        }

        /// <summary>Field identifier: ProblemResolutionStatNo</summary>
        public Int16 ProblemResolutionStatNo
        {
            get => this.GetInt16( 4 );
            set => this.Set( 4, value );
        }

        /// <summary>Field identifier: ProblemResolutionSeqNo</summary>
        public Int32 ProblemResolutionSeqNo
        {
            get => this.GetInt32( 5 );
            set => this.Set( 5, value );
        }

        /// <summary>Field identifier: Guid</summary>
        public string Guid
        {
            get => Get( 6 );
            set => Set( 6, value );
        }

        /// <summary>Field identifier: Stage</summary>
        public string Stage
        {
            get => Get( 7 );
            set => Set( 7, value );
        }

        /// <summary>Field identifier: TenantNo</summary>
        public Int32 TenantNo
        {
            get => this.GetInt32( 4003 );
            set => this.Set( 4003, value );
        }

        /// <summary>Field identifier: Idea</summary>
        public string Idea
        {
            get => Get( 9 );
            set => Set( 9, value );
        }

        /// <summary>Field identifier: ProblemResolution</summary>
        public string ProblemResolution
        {
            get => Get( 10 );
            set => Set( 10, value );
        }

        /// <summary>Field identifier: New</summary>
        public DateTime New
        {
            get => this.GetDate( 4010 );
            set => this.Set( 4010, value );
        }

        /// <summary>Field identifier: Upd</summary>
        public DateTime Upd
        {
            get => this.GetDate( 4011 );
            set => this.Set( 4011, value );
        }

        /// <summary>Field identifier: DelCd</summary>
        public bool DelCd
        {
            get => this.GetBoolean( 4013 );
            set => this.Set( 4013, value );
        }

        /// <summary>Field identifier: Astnr</summary>
        public Int16 Astnr
        {
            get => this.GetInt16( 4012 );
            set => this.Set( 4012, value );
        }

        /// <summary>Field identifier: CmCd</summary>
        public bool CmCd
        {
            get => this.GetBoolean( 4014 );
            set => this.Set( 4014, value );
        }

        /// <summary>Field identifier: Feedback</summary>
        public string Feedback
        {
            get => Get( 16 );
            set => Set( 16, value );
        }

        /// <summary>Field identifier: RepID</summary>
        public Int32 RepID
        {
            get => this.GetInt32( 17 );
            set => this.Set( 17, value );
        }

        /// <summary>Field identifier: RepGrpID</summary>
        public Int32 RepGrpID
        {
            get => this.GetInt32( 18 );
            set => this.Set( 18, value );
        }

        /// <summary>Field identifier: Rep</summary>
        public string Rep
        {
            get => Get( 19 );
            set => Set( 19, value );
        }

        /// <summary>Field identifier: RepGrp</summary>
        public string RepGrp
        {
            get => Get( 20 );
            set => Set( 20, value );
        }

        /// <summary>Field identifier: FeedbackCreatedOn</summary>
        public DateTime FeedbackCreatedOn
        {
            get => this.GetDate( 21 );
            set => this.Set( 21, value );
        }

        /// <summary>Field identifier: FeedbackCreatedAt</summary>
        public TimeSpan FeedbackCreatedAt
        {
            get => this.GetTime( 22 );
            set => this.Set( 22, value );
        }

        /// <summary>Field identifier: ContentType</summary>
        public string ContentType
        {
            get => Get( 23 );
            set => Set( 23, value );
        }

        /// <summary>Field identifier: NewTime</summary>
        public TimeSpan NewTime
        {
            get => this.GetTime( 4015 );
            set => this.Set( 4015, value );
        }

        /// <summary>Field identifier: UpdTime</summary>
        public TimeSpan UpdTime
        {
            get => this.GetTime( 4016 );
            set => this.Set( 4016, value );
        }
    }
}
