/*
 * Exposes a channel method that moves a stored document from one record to another. It opens a
 * session as the "Special" user and runs the whole move inside one transaction begun from that
 * session's services. It copies the source document's name onto the destination record, streams
 * the source content into memory, deletes the source, then saves the content under the destination
 * key before committing.
 */
using System;
using System.ComponentModel;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Lib;
using update.Web.Base.Contracts.Channels;
using update.Web.Channels;
using System.IO;

namespace RenriRio
{
	#region Channel OBRAVO_D2Channel
	/// <summary>
	/// This class encapsulates the channel functionality and manages all channel methods.
	/// </summary>
	[Channel]
	public class OBRAVO_D2Channel : Channel
	{
		/// <summary>
		/// the logger member for writing log entries to the default crm log file
		/// </summary>
		private static IFacilityLogWithIsLogged _logger;

		/// <summary>
		/// Names the facility "RenriRio.MoveChannel"; neither this nor _logger is used by
		/// MoveD1toD2.
		/// </summary>
		private static LogFacility _logFacility = new LogFacility("RenriRio.MoveChannel");

		/// <summary>
		/// get the received values and return the values sent back to the client
		/// </summary>
		/// <returns>Returns the record uid of the destination document</returns>
		[ChannelMethod]
		public RecordUid MoveD1toD2(RecordUid d1Uid, RecordUid d2Uid)
		{
			var _application = Services.Get<ICrmBaseApplication>(); // -> CrmApplication
			// All later work uses this session's services, not the caller's.
			var _impersonatedSession = _application.CreateSpecialUserSession("Special");
			// Disposing the session ends it even when the move throws.
			using (_impersonatedSession)
			{
				var _loadedServices = ((update.Lib.Contracts.IComponent)_impersonatedSession).Services;
				using (var transaction = update.Crm.Data.Transactions.Begin(_loadedServices))
				{
					try
					{
						//get the parameters
						if (!d1Uid.IsValid || !d2Uid.IsValid)
						{
							// Validation runs inside the try, so this failure also reaches the
							// rollback in finally.
							throw new Exception("Invalid Uids. Check Params!");
						}

						//get the documents service
						var dsv = _loadedServices.Get<IDocumentsService>();

						//get the source information
						var gdio = new GetDocumentInfoOptions { Uid = d1Uid };
						var sourceDocInfo = dsv.GetDocumentInfo(gdio);

						//get the bo of the destination document
						var destinationBo = new BusinessObject(_loadedServices, d2Uid);
						// Field 6 of the destination record receives the source document's name.
						destinationBo.Set(6, sourceDocInfo.DocumentName);
						destinationBo.Update();

						//copy the document
						using (var memoryStream = new MemoryStream())
						{
							// The content is buffered in memory before the source is deleted.
							dsv.LoadDocument(dsv.ToDocumentKey(d1Uid), memoryStream, null);
							dsv.DeleteDocument(d1Uid);
							// Rewinds the buffer; otherwise SaveDocument would start reading at
							// the end of the written content.
							memoryStream.Position = 0;
							dsv.SaveDocument(dsv.ToDocumentKey(d2Uid), memoryStream, null);
						}

						transaction.Commit();
						return d2Uid;
					}
					catch (Exception e)
					{
						throw e;
					}
					finally
					{
						// Rolls back only while the transaction is still active, so an exception
						// anywhere before Commit leaves no committed changes from this
						// transaction.
						if (transaction != null && transaction.IsActive)
							transaction.Rollback();
					}
				}
			}
		}
	}
	#endregion
}
