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
    [BusinessObject( "V2" )]
    public class Topic : BusinessObjectBase
    {
        public Topic( ) : base( BusinessObjectTools.GetInfoAreaService( "V2" ) ) { }
        public Topic( IServiceLocator services ) 
            : this( BusinessObjectTools.GetInfoAreaService( services, "V2" ), (string) null ) { }
        public Topic( IServiceLocator services, RecordId recordId ) 
            : this( BusinessObjectTools.GetInfoAreaService( services, "V2" ), recordId ) { }
        public Topic( IInfoAreaService infoArea, string defaultsName = null ) 
            : base( infoArea, defaultsName ) { }
        public Topic( IInfoAreaService infoArea, RecordId recordId ) : base( infoArea, recordId ) { }
        public Topic( IBusinessObject bo ) : base( bo ) { }

        public override IBusinessObject CreateInstance( ) => new Topic( InfoArea );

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

        /// <summary>Field identifier: Category</summary>
        public string Category
        {
            get => Get( 2 );
            set => Set( 2, value );
        }

        /// <summary>Field identifier: Title</summary>
        public string Title
        {
            get => Get( 3 );
            set => Set( 3, value );
        }

        /// <summary>Field identifier: Description</summary>
        public string Description
        {
            get => Get( 4 );
            set => Set( 4, value );
        }

        /// <summary>Field identifier: Text</summary>
        public string Text
        {
            get => Get( 5 );
            set => Set( 5, value );
        }

        /// <summary>Field identifier: Presentable</summary>
        public bool Presentable
        {
            get => this.GetBoolean( 6 );
            set => this.Set( 6, value );
        }

        /// <summary>Field identifier: Unit</summary>
        public string Unit
        {
            get => Get( 7 );
            set => Set( 7, value );
        }

        /// <summary>Field identifier: Duration</summary>
        public Int32 Duration
        {
            get => this.GetInt32( 8 );
            set => this.Set( 8, value );
        }

        /// <summary>Field identifier: Language</summary>
        public string Language
        {
            get => Get( 9 );
            set => Set( 9, value );
        }

        /// <summary>Field identifier: TenantNo</summary>
        public Int32 TenantNo
        {
            get => this.GetInt32( 4003 );
            set => this.Set( 4003, value );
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
