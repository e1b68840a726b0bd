/*
 * Shared base for offline HTTP request commands. At construction it captures the current
 * HttpContext and ServiceManager.BestLocator. It exposes request, response and service accessors,
 * an API version read from the x-version header, and an offline server manager that is created
 * lazily. It also has helpers to write a file list and to check authentication. Construction fails
 * when no offline server manager can be created, so subclasses can rely on one being present.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Xml;
using update.Crm.Contracts;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Web.Contracts;
using update.Web.Contracts.Offline;

namespace update.Web.Offline.Requests
{
   internal abstract class OfflineRequestBase : ICommand
   {
      private readonly HttpContext _context;
      private readonly IServiceLocator _services;
      private IOfflineServerManager _offlineServerManager;

      protected OfflineRequestBase(HttpContext context)
      {
         _context = context;
         _services = ServiceManager.BestLocator;

         // Reading the property here creates the manager at once, so a missing offline setup fails
         // before Execute runs.
         if (OfflineServerManager == null)
         {
            throw new InvalidOperationException("The offline mode has not been configured.");
         }

         Log = global::update.Lib.Logging.Log.CreateFacilityLog(LogFacilities.Offline, null);
      }

      public IFacilityLogWithIsLogged Log { get; set; }

      protected IServiceLocator Services
      {
         get { return _services; }
      }

      protected HttpRequest Request
      {
         get { return _context.Request; }
      }

      protected HttpResponse Response
      {
         get { return _context.Response; }
      }

      /// <summary>
      /// A missing or non-numeric header gives 1, "x-version: 2" gives 2, and no request at all
      /// gives 0.
      /// </summary>
      protected int ApiVersion
      {
         get
         {
            if (Request != null)
            {
               int majorVersion;
               if (!int.TryParse(Request.Headers["x-version"], out majorVersion))
               {
                  return 1;
               }
               return majorVersion;
            }
            return 0;
         }
      }

      protected IOfflineServerManager OfflineServerManager
      {
         // The manager is created on first use and then reused by this request object.
         get { return _offlineServerManager ?? (_offlineServerManager = _services.Create<IOfflineServerManager>()); }
      }

      #region ICommand Members

      public abstract void Execute();

      #endregion

      /// <summary>
      /// Clears any earlier output and replaces the response body with the XML list of files.
      /// </summary>
      protected void WriteFileList(IEnumerable<BrowsedFile> files)
      {
         Response.Clear();
         Response.ContentType = "application/xml";

         using (XmlWriter writer = XmlWriter.Create(Response.Output))
         {
            files.WriteXml(writer);
         }
      }

      protected static bool RequiresAuthentication(OfflineFileTypes fileTypes)
      {
         // True when any flag outside AnyDatabase is set; None, or AnyDatabase flags alone, need
         // no authentication.
         return (fileTypes & ~OfflineFileTypes.AnyDatabase) != OfflineFileTypes.None;
      }

      protected void AssertAuthenticated()
      {
         // Delegates to the current web session, which throws or otherwise handles the request
         // when it is not authenticated.
         _services.Get<IWebSession>().AssertAuthenticated(_context, null);
      }
   }
}
