using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Services;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using System;
using System.Globalization;
using System.Linq;

namespace update.Crm.Extensions
{
    public static class MailMergeInfoExtensions
    {
        /// <summary>
        /// Loads a document configuration from the configuration hierarchy.
        /// </summary>
        /// <param name="results">The results on which <see cref="MailMergeResultsBase.DocumentGroup"/>, 
        /// <see cref="MailMergeResultsBase.Document"/> and, if not yet set, <see cref="MailMergeResultsBase.InfoAreaId"/> 
        /// are set when this method successfully completes.</param>
        /// <param name="services">The service locator which has references to the configuration service, document service, etc.</param>
        /// <param name="documentGroupName">The name of the document group.</param>
        /// <param name="documentId">The identifier of the document within the document group.</param>
        /// <exception cref="CrmException">Thrown if the document group or the document could not be loaded.</exception>
        public static void LoadDocumentConfiguration(this MailMergeResultsBase results, IServiceLocator services,
            string documentGroupName, string documentId)
        {
            // Group and document are looked up along the configuration hierarchy, not only in the
            // current unit.
            var groupService      = services.Get<IConfigurationSession>().GetUnitService<IDocumentGroupService>();

            results.DocumentGroup = groupService.GetUnit(documentGroupName, false, UnitLookupOptions.ConfigurationHierarchy);
            // The document is looked up only when the group exists, so the error text below can
            // tell a missing group from a missing document.
            if (results.DocumentGroup != null)
                results.Document  = groupService.GetDocumentUnit(documentGroupName, documentId, UnitLookupOptions.ConfigurationHierarchy);
            else
                results.Document  = null;

            // Document is cleared when the group did not load, so this check covers a group that
            // did not load as well.
            if (results.Document == null)
            {
                var message = results.DocumentGroup == null ?
                    String.Format(CultureInfo.InvariantCulture, "Document Group '{0}' could not be loaded", documentGroupName) :
                    String.Format(CultureInfo.InvariantCulture, "Document '{0}' not found in document group '{1}'",
                        documentId, documentGroupName);

                throw new CrmException(message);
            }

            // An InfoAreaId set by the caller takes precedence over the group's.
            if (results.InfoAreaId == null && results.DocumentGroup != null)
                results.InfoAreaId = results.DocumentGroup.InfoAreaId;
        }
    }
}
