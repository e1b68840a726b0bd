/*
 * Stores and retrieves snapshots of query results as records in the Q1 info area, one service
 * instance per CRM base session. Init must run before the other methods, because each of them uses
 * the service locator or the session that Init stores; Dispose clears both. New runs a query and
 * writes a Q1 header record, then column, row and per-cell record entries linked under it. The
 * read methods build QueryResultSnapshotDescription objects from one shared field list. Visibility
 * is split by the boolean in field 5, and private lookups are also matched on field 3 against the
 * current user's formatted rep id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Data.Queries;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Collections;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;


namespace update.Crm.Services
{
    [Export(typeof(IQueryResultSnapshotsService), Scope = "update/Session/CrmBase")]
    internal sealed class QueryResultSnapshotsService : IQueryResultSnapshotsService, IInitAndDisposableService
    {
        /// <summary>
        /// Throws on a null locator and on a second call, so an instance stays bound to the first
        /// locator it is given.
        /// </summary>
        public void Init( IServiceLocator services )
        {
            if( services == null )
            {
                throw new ArgumentNullException( "services" );
            }
            if( _services != null )
            {
                throw new InvalidOperationException( "The service has alreeady been initialized." );
            }

            _services = services;
            _session = _services.Get<ICrmBaseSession>();
        }

        public void Dispose()
        {
            _services = null;
            _session = null;

            GC.SuppressFinalize( this );
        }

        /// <summary>
        /// A null isPrivate matches the name across private and public snapshots of any user. True
        /// adds the private flag and the current user's rep id; false adds only the public flag.
        /// The method returns true when the find yields a record.
        /// </summary>
        public bool Exists( string name, bool? isPrivate )
        {
            var qrService = _services.GetInfoAreaService( "Q1" );

            FilterNodeBase filter = Filter.Equals( 2, name );
            if( isPrivate != null )
            {
                if( (bool)isPrivate )
                {
                    filter &= Filter.Equals( 5, _session.TypeConverter.ToString( true ) ) & Filter.Equals( 3, RepTools.FormatId( _session.User.RepId ) );
                }
                else
                {
                    filter &= Filter.Equals( 5, _session.TypeConverter.ToString( false ) );
                }
            }
            var cmd = qrService.CreateCommand<IFindCommand>().Where( filter );

            var existingQrBo = cmd.ExecuteSingle();

            return existingQrBo != null;

        }

        /// <summary>
        /// Only binds the uid; any loading happens inside QueryResultSnapshot.Init.
        /// </summary>
        public IQueryResultSnapshot Read( RecordUid uid )
        {
            var qr = new QueryResultSnapshot( _services );
            qr.Init( uid );
            return qr;
        }

        /// <summary>
        /// Applies the same filters as Exists with an explicit flag, and ExecuteSingle yields at
        /// most the one record it returns.
        /// </summary>
        public QueryResultSnapshotDescription ReadDescription( string name, bool isPrivate )
        {
            var qrService = _services.GetInfoAreaService( "Q1" );
            var cmd = qrService.CreateCommand<IFindCommand>();
            if( isPrivate )
            {
                cmd.Where( Filter.And(
                     Filter.Equals( 2, name ),
                     Filter.Equals( 3, RepTools.FormatId( _session.User.RepId ) ),
                     Filter.Equals( 5, _session.TypeConverter.ToString( true ) ) ) );
            }
            else
            {
                cmd.Where( Filter.And(
                    Filter.Equals( 2, name ),
                    Filter.Equals( 5, _session.TypeConverter.ToString( false ) ) ) );
            }

            // This field list covers every field the description reads; ReadDescription by uid,
            // GetList and New use the same list.
            var bo = cmd.Select( new int[] { 5, 2, 4010, 4015, 4011, 4016, 24, 11 } ).ExecuteSingle();

            // bo may be null, e.g. when a snapshot is queried, which has been deleted in between

            if (bo == null)
            {
                return null;
            }

            // Both times come from field pairs combined by GetDateTime, and an empty field 11
            // gives a count of 0.
            return new QueryResultSnapshotDescription
            {
                Name = bo.Get( 2 ),
                Private = bo.GetBoolean( 5 ),
                Uid = bo.Uid,
                LastWriteTime = bo.GetDateTime( 4011, 4016 ),
                CreationTime = bo.GetDateTime( 4010, 4015 ),
                User = bo.Get( 24 ),
                NumberOfResults = bo.GetInt32( 11, 0 )
            };

        }

        public QueryResultSnapshotDescription ReadDescription( RecordUid uid )
        {

            // Reads by uid alone, with no private-flag or owner filter.
            var bo = _services.GetInfoAreaService( "Q1" ).Read( uid, new int[] { 5, 2, 4010, 4015, 4011, 4016, 24, 11 } );

            // bo may be null, e.g. when a snapshot is queried, which has been deleted in between

            if (bo == null)
            {
                return null;
            }

            return new QueryResultSnapshotDescription
            {
                Name = bo.Get( 2 ),
                Private = bo.GetBoolean( 5 ),
                Uid = bo.Uid,
                LastWriteTime = bo.GetDateTime( 4011, 4016 ),
                CreationTime = bo.GetDateTime( 4010, 4015 ),
                User = bo.Get( 24 ),
                NumberOfResults = bo.GetInt32( 11, 0 )
            };

        }

        /// <summary>
        /// Private lists only the current user's private snapshots; public lists every public
        /// snapshot, whoever owns it.
        /// </summary>
        public IList<QueryResultSnapshotDescription> GetList( bool isPrivate )
        {
            var infoService = _services.GetInfoAreaService( "Q1" );
            var cmd = infoService.CreateCommand<IFindCommand>();

            if( isPrivate )
            {
                cmd.Where( Filter.And(
                    Filter.Equals( 3, RepTools.FormatId( _session.User.RepId ) ),
                    Filter.Equals( 5, _session.TypeConverter.ToString( true ) ) ) );
            }
            else
            {
                cmd.Where( Filter.Equals( 5, _session.TypeConverter.ToString( false ) ) );
            }

            cmd.Select( new int[] { 5, 2, 4010, 4015, 4011, 4016, 24, 11 } )
                .LimitTo( 10000 ) // there's actually no need to have this limitation, we limit to a high number (10000) to be more explicit
                .Execute();

            // Rows are taken from cmd.Results after the chained Execute.
            var results = cmd.Results;

            var result = new List<QueryResultSnapshotDescription>();

            foreach( var item in results )
            {
                var qrsDesc = new QueryResultSnapshotDescription
                {
                    Name = item.Get( 2 ),
                    Private = item.GetBoolean( 5 ),
                    Uid = item.Uid,
                    LastWriteTime = item.GetDateTime( 4011, 4016 ),
                    CreationTime = item.GetDateTime( 4010, 4015 ),
                    User = item.Get( 24 ),
                    NumberOfResults = item.GetInt32( 11, 0 )
                };

                result.Add( qrsDesc );
            }

            return result;
        }

        /// <summary>
        /// Returns null and writes nothing when the query yields no rows. Otherwise the header is
        /// created first, so its link can parent the column and row entries.
        /// </summary>
        public QueryResultSnapshotDescription New( string name, bool isPrivate, IQueryCommand query )
        {
            query.Prepare( _services, new QueryPrepareOptions( QueryPrepareOptions.Default.ExpressionEvaluationPolicy, false ) );

            IQueryResultSet rs = query.Execute( _services );

            if ( rs.IsEmpty() )
            {
                return null;
            }

            var qr = new QueryResult( _services )
            {
                Queryname = name,
                Private = isPrivate,
                Result = 0
            };

            qr.New();

            var qrLink = qr.AsLink();

            // SeqNo runs across all columns. For example, with three field ids in column 0 and two
            // in column 1, the entries get 0, 1 and 2, then 3 and 4.
            int seqNo = 0;

            foreach( var column in rs.Columns )
            {
                foreach( var fieldId in column.FieldIds )
                {
                    var qrc = new QueryResultColumn( _services )
                    {
                        FileCode = column.InfoAreaId,
                        ColumnGrp = column.ColumnIndex,
                        FieldNumber = (short)fieldId,
                        SeqNo = seqNo
                    };

                    seqNo++;

                    qrc.New(qrLink);
                }
            }

            if( rs.Rows.Count > 0 )
            {
                int rowIdx = -1; // Index is likewise row's seqNo
                foreach( var row in rs.Rows )
                {
                    rowIdx++;

                    // Each row entry is linked to the header and carries its zero-based index,
                    // which its record entries repeat in QueryResultRowSeqNo.
                    var qrrow = new QueryResultRow( _services ) {
                        SeqNo = rowIdx
                    };

                    qrrow.New( qrLink );

                    var qrrowLink = qrrow.AsLink();


                    foreach( var column in rs.Columns )
                    {

                        var bo = row[column.ColumnIndex];

                        // Columns without field ids got no column entry above, so they get no
                        // record entry here either.
                        if( column.FieldIds.Length != 0 )
                        {
                            var qrrecord = new QueryResultRecord( _services )
                            {
                                QueryResultRowSeqNo = rowIdx,
                                ColumnGrp = column.ColumnIndex
                            };

                            // A missing cell, or one whose uid is invalid, is stored as record id
                            // 0.
                            if( bo == null || !bo.Uid.IsValid )
                            {
                                qrrecord.RecordID_ = 0;
                            }
                            else
                            {
                                qrrecord.RecordID_ = bo.Uid.RecordId.ToInt64();
                            }

                            qrrecord.New( qrrowLink );
                        }
                    }

                    // The header count is saved at indexes 0, 50, 100 and so on. With 120 rows it
                    // is written as 0, 50 and 100, then as 120 by the update after the loop.
                    if (rowIdx % 50 == 0)
                    {
                        qr.Result = rowIdx;
                        qr.Update();
                    }

                }

                qr.Result = rs.Rows.Count;
                qr.Update();
            }

            // Rereads the header with the shared field list, so the time and user fields, which
            // were never set here, can go into the description.
            qr.Read( new int[] { 5, 2, 4010, 4015, 4011, 4016, 24, 11 } );

            var description = new QueryResultSnapshotDescription
            {
                Name = qr.Queryname,
                Private = qr.Private,
                Uid = qr.Uid,
                LastWriteTime = qr.GetDateTime( 4011, 4016 ),
                CreationTime = qr.GetDateTime( 4010, 4015 ),
                User = qr.User,
                NumberOfResults = qr.Result
            };

            return description;

        }

        public void Delete( RecordUid uid )
        {
            // Rejects an invalid uid before any call reaches the Q1 service.
            if (!uid.IsValid)
            {
                throw new ArgumentException("Operation 'Delete' requires a valid record id.", "uid");
            }

            _services.GetInfoAreaService( "Q1" ).Delete( uid );
        }

        /// <summary>
        /// Set by Init and cleared by Dispose; the session is resolved from this locator during
        /// Init.
        /// </summary>
        private IServiceLocator _services;
        private ICrmBaseSession _session;
    }
}
