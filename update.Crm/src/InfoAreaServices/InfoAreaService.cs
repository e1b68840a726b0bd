/*
 * Declares the concrete find, accessor-get and save command types inside the partial
 * InfoAreaService class. Each is empty and takes all its behaviour from its base class. The
 * non-generic find and accessor-get commands fix the result collection to FindResultsCollection.
 * The generic ones let callers choose any FindResultsCollection subtype that has a parameterless
 * constructor.
 */
using System;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Extensions;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Linq;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.InfoAreaServices
{
    partial class InfoAreaService
    {
        public class FindCommand : FindCommand<FindResultsCollection>
        {
        }

        public class FindCommand<TResultCollection> : BaseFindCommand<TResultCollection>
            where TResultCollection : FindResultsCollection, new()
        {
        }

        public class AccessorGetCommand : AccessorGetCommand<FindResultsCollection>
        {
        }

        public class AccessorGetCommand<TResultCollection> : BaseAccessorGetCommand<TResultCollection>
            where TResultCollection : FindResultsCollection, new()
        {
        }

        /// <summary>
        /// Marked obsolete, so any use of it produces a compiler warning.
        /// </summary>
        [Obsolete]
        public class SaveCommand : BaseSaveCommand
        {
        }
    }
}
