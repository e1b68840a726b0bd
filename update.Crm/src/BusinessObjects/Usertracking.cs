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
    [BusinessObject( "T1" )]
    public class Usertracking : BusinessObjectBase
    {
        public Usertracking( ) : base( BusinessObjectTools.GetInfoAreaService( "T1" ) ) { }
        public Usertracking( IServiceLocator services ) 
            : this( BusinessObjectTools.GetInfoAreaService( services, "T1" ), (string) null ) { }
        public Usertracking( IServiceLocator services, RecordId recordId ) 
            : this( BusinessObjectTools.GetInfoAreaService( services, "T1" ), recordId ) { }
        public Usertracking( IInfoAreaService infoArea, string defaultsName = null ) 
            : base( infoArea, defaultsName ) { }
        public Usertracking( IInfoAreaService infoArea, RecordId recordId ) : base( infoArea, recordId ) { }
        public Usertracking( IBusinessObject bo ) : base( bo ) { }

        public override IBusinessObject CreateInstance( ) => new Usertracking( InfoArea );

        /// <summary>Field identifier: StatNo</summary>
        public Int16 StatNo
        {
            get => this.GetInt16( 0 );
            set => this.Set( 0, value );
        }

        /// <summary>Field identifier: Username</summary>
        public string Username
        {
            get => Get( 1 );
            set => Set( 1, value );
        }

        /// <summary>Field identifier: Module</summary>
        public string Module
        {
            get => Get( 2 );
            set => Set( 2, value );
        }

        /// <summary>Field identifier: Dateoffirstlogin</summary>
        public DateTime Dateoffirstlogin
        {
            get => this.GetDate( 3 );
            set => this.Set( 3, value );
        }

        /// <summary>Field identifier: Timeoffirstlogin</summary>
        public TimeSpan Timeoffirstlogin
        {
            get => this.GetTime( 4 );
            set => this.Set( 4, value );
        }

        /// <summary>Field identifier: Dateoflastlogin</summary>
        public DateTime Dateoflastlogin
        {
            get => this.GetDate( 5 );
            set => this.Set( 5, value );
        }

        /// <summary>Field identifier: Timeoflastlogin</summary>
        public TimeSpan Timeoflastlogin
        {
            get => this.GetTime( 6 );
            set => this.Set( 6, value );
        }

        /// <summary>Field identifier: Totaldurationofloginmsec</summary>
        public double Totaldurationofloginmsec
        {
            get => this.GetDouble( 7 );
            set => this.Set( 7, value );
        }

        /// <summary>Field identifier: Durationoflastloginmsec</summary>
        public double Durationoflastloginmsec
        {
            get => this.GetDouble( 8 );
            set => this.Set( 8, value );
        }

        /// <summary>Field identifier: Nologons</summary>
        public Int32 Nologons
        {
            get => this.GetInt32( 9 );
            set => this.Set( 9, value );
        }

        /// <summary>Field identifier: Nologouts</summary>
        public Int32 Nologouts
        {
            get => this.GetInt32( 10 );
            set => this.Set( 10, value );
        }

        /// <summary>Field identifier: Useractive</summary>
        public Int16 Useractive
        {
            get => this.GetInt16( 11 );
            set => this.Set( 11, value );
        }

        /// <summary>Field identifier: Timetrackerstartmsec</summary>
        public TimeSpan Timetrackerstartmsec
        {
            get => this.GetTime( 12 );
            set => this.Set( 12, value );
        }

        /// <summary>Field identifier: Datetrackerstart</summary>
        public DateTime Datetrackerstart
        {
            get => this.GetDate( 13 );
            set => this.Set( 13, value );
        }

        /// <summary>Field identifier: Lastactionmsec</summary>
        public TimeSpan Lastactionmsec
        {
            get => this.GetTime( 14 );
            set => this.Set( 14, value );
        }

        /// <summary>Field identifier: Nokeyboardhits</summary>
        public Int32 Nokeyboardhits
        {
            get => this.GetInt32( 15 );
            set => this.Set( 15, value );
        }

        /// <summary>Field identifier: Nomouseclicks</summary>
        public Int32 Nomouseclicks
        {
            get => this.GetInt32( 16 );
            set => this.Set( 16, value );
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

        /// <summary>Field identifier: Totaldurationoflogin</summary>
        public string Totaldurationoflogin
        {
            get => Get( 22 );
            set => Set( 22, value );
        }

        /// <summary>Field identifier: Durationoflastlogin</summary>
        public string Durationoflastlogin
        {
            get => Get( 23 );
            set => Set( 23, value );
        }

        /// <summary>Field identifier: Timetrackerstart</summary>
        public string Timetrackerstart
        {
            get => Get( 24 );
            set => Set( 24, value );
        }

        /// <summary>Field identifier: Lastaction</summary>
        public string Lastaction
        {
            get => Get( 25 );
            set => Set( 25, value );
        }

        /// <summary>Field identifier: LanguageNooflastlogin</summary>
        public Int16 LanguageNooflastlogin
        {
            get => this.GetInt16( 26 );
            set => this.Set( 26, value );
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
