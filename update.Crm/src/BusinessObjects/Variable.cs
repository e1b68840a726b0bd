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
    [BusinessObject( "Z5" )]
    public class Variable : BusinessObjectBase
    {
        public Variable( ) : base( BusinessObjectTools.GetInfoAreaService( "Z5" ) ) { }
        public Variable( IServiceLocator services ) 
            : this( BusinessObjectTools.GetInfoAreaService( services, "Z5" ), (string) null ) { }
        public Variable( IServiceLocator services, RecordId recordId ) 
            : this( BusinessObjectTools.GetInfoAreaService( services, "Z5" ), recordId ) { }
        public Variable( IInfoAreaService infoArea, string defaultsName = null ) 
            : base( infoArea, defaultsName ) { }
        public Variable( IInfoAreaService infoArea, RecordId recordId ) : base( infoArea, recordId ) { }
        public Variable( IBusinessObject bo ) : base( bo ) { }

        public override IBusinessObject CreateInstance( ) => new Variable( InfoArea );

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

        /// <summary>Field identifier: VariableStatNo</summary>
        public Int16 VariableStatNo
        {
            get => this.GetInt16( 2 );
            set => this.Set( 2, value );
        }

        /// <summary>Field identifier: VariableSeqNo</summary>
        public Int32 VariableSeqNo
        {
            get => this.GetInt32( 3 );
            set => this.Set( 3, value );
        }

        /// <summary>Field identifier: Name</summary>
        public string Name
        {
            get => Get( 4 );
            set => Set( 4, value );
        }

        /// <summary>Field identifier: GlobalTextsStatNo</summary>
        public Int16 GlobalTextsStatNo
        {
            get => this.GetInt16( 5 );
            set => this.Set( 5, value );
        }

        /// <summary>Field identifier: GlobalTextsSeqNo</summary>
        public Int32 GlobalTextsSeqNo
        {
            get => this.GetInt32( 6 );
            set => this.Set( 6, value );
        }

        /// <summary>Field identifier: TenantNo</summary>
        public Int32 TenantNo
        {
            get => this.GetInt32( 4003 );
            set => this.Set( 4003, value );
        }

        /// <summary>Field identifier: TableId</summary>
        public string TableId
        {
            get => Get( 8 );
            set => Set( 8, value );
        }

        /// <summary>Field identifier: FieldId</summary>
        public Int32 FieldId
        {
            get => this.GetInt32( 9 );
            set => this.Set( 9, value );
        }

        [BusinessObjectField( "Type" )]
        public string Type_
        {
            get => Get( 10 );
            set => Set( 10, value );
        }

        /// <summary>Field identifier: Lock</summary>
        public bool Lock
        {
            get => this.GetBoolean( 11 );
            set => this.Set( 11, value );
        }

        /// <summary>Field identifier: Description</summary>
        public string Description
        {
            get => Get( 12 );
            set => Set( 12, value );
        }

        /// <summary>Field identifier: TableName</summary>
        public string TableName
        {
            get => Get( 13 );
            set => Set( 13, value );
        }

        /// <summary>Field identifier: FieldName</summary>
        public string FieldName
        {
            get => Get( 14 );
            set => Set( 14, value );
        }

        /// <summary>Field identifier: RefVariable</summary>
        public string RefVariable
        {
            get => Get( 15 );
            set => Set( 15, value );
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
