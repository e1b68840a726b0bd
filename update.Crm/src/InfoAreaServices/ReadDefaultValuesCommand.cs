/*
 * Reads an info area's default field values through the session and returns them as field-value
 * pairs. Execute raises PreExecute, runs ExecuteInternal, then raises PostExecute, and the values
 * stay in Results. ExecuteInternal picks one of four session calls: one group for when links are
 * given and one for when they are not, each with a named or an unnamed default set. For a virtual
 * info area it then merges in the virtual info area's ident values. Init must run first, because
 * ExecuteInternal reads the services and schema from the info area.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using update.Crm.BusinessObjects;
using update.Crm.Collections;
using update.Crm.Contracts;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Schema.Virtual;
using update.Lib;
using update.Lib.Contracts.Exceptions;
using update.Lib.Extensions;
using FieldAndValue = update.Crm.Core.Contracts.FieldAndValue;

namespace update.Crm.InfoAreaServices {
    /// <summary>
    /// Default implementation for <see cref="IReadDefaultValuesCommand"/>.
    /// </summary>
    [update.Lib.Contracts.Export(typeof(IReadDefaultValuesCommand))]
    internal class ReadDefaultValuesCommand : IReadDefaultValuesCommand {
        private IInfoAreaService _infoArea;
        private bool _isDisposed;

        public ReadDefaultValuesCommand() {
            // Language is the default, and BaseLanguage is rejected later in ExecuteInternal.
            this.CatalogValueEncoding = CatalogValueEncoding.Language;
        }

        public IInfoAreaService InfoArea {
            get { return _infoArea; }
        }

        public event EventHandler PreExecute;
        public event EventHandler PostExecute;

        /// <summary>
        /// Overwritten by every Execute; callers can also set it directly.
        /// </summary>
        public FieldAndValue[] Results { get; set; }

        /// <summary>
        /// Only used when Links is non-empty, as the record the defaults are read for.
        /// </summary>
        public RecordId RecordId { get; set; }
        public string DefaultValueName { get; set; }
        public CatalogValueEncoding CatalogValueEncoding { get; set; }
        public IList<update.Crm.Contracts.Links.IBusinessObjectLink> Links { get; set; }

        public virtual FieldAndValue[] Execute() {
            OnPreExecute();
            ExecuteInternal();
            OnPostExecute();
            return Results;
        }

        public virtual void Init(IInfoAreaService infoArea) {
            if (infoArea == null)
                throw new ArgumentNullException("infoArea");
            if (_infoArea != null) {
                throw new InvalidOperationException(
                    "This command has already been initialized.");
            }
            _infoArea = infoArea;
        }

        void update.Lib.Contracts.ICommand.Execute() {
            this.Execute();
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clears the info area once; later calls and calls with isDisposing false do nothing.
        /// </summary>
        protected virtual void Dispose(bool isDisposing) {
            if (_isDisposed || !isDisposing)
                return;
            _infoArea = null;
            _isDisposed = true;
        }

        protected virtual void OnPreExecute() {
            if (PreExecute != null) {
                PreExecute(this, EventArgs.Empty);
            }
        }

        protected virtual void OnPostExecute() {
            if (PostExecute != null) {
                PostExecute(this, EventArgs.Empty);
            }
        }

        private void ExecuteInternal() {
            try {
                var session = InfoArea.Services.Get<ISession>();

                // Only Language turns on encoding; any other accepted setting passes false to the
                // session.
                bool encodeCatalogValues =
                    (this.CatalogValueEncoding == CatalogValueEncoding.Language)
                    ? true : false;
                
                if (this.CatalogValueEncoding == CatalogValueEncoding.BaseLanguage)
                    throw new NotSupportedException(
                        "Failed to read default values! " +
                        "Reading default values with catalog values in base language is not supported.");

                // With links, the record-relative overloads get RecordId as a long plus the link
                // references built by LinkTools. Without links, only the info area index is
                // passed.
                if ((Links != null) && (Links.Count > 0)) {
                    var links = BuildLinks();
                    var baseInfoAreaIndex = InfoArea.Schema.BaseInfoAreaIndex();
                    // A null or empty name selects the unnamed default set.
                    if (String.IsNullOrEmpty(this.DefaultValueName))
                        Results = session.GetDefaultValues(baseInfoAreaIndex,
                            RecordId.ToInt64(), links, encodeCatalogValues);
                    else
                        Results = session.GetDefaultValues(this.DefaultValueName, baseInfoAreaIndex,
                            RecordId.ToInt64(), links, encodeCatalogValues);
                }
                else {
                    var baseInfoAreaIndex = InfoArea.Schema.BaseInfoAreaIndex();
                    if (String.IsNullOrEmpty(this.DefaultValueName))
                        Results = session.GetDefaultValues(baseInfoAreaIndex, encodeCatalogValues);
                    else
                        Results = session.GetDefaultValues(this.DefaultValueName, baseInfoAreaIndex, encodeCatalogValues);
                }

                // For a virtual info area, ident values replace defaults that have the same field
                // id and are appended otherwise. For example, defaults for fields 3 and 5 plus
                // ident values for 5 and 7 give 3, then the ident value for 5, then 7.
                var virtInfoArea = InfoArea.Schema as IVirtualInfoAreaSchema;
                if (virtInfoArea != null) {
                    var virtualResult = new BusinessObject(InfoArea) { CatalogValueEncoding = this.CatalogValueEncoding };
                    virtInfoArea.VirtualInfoArea.SetIdentValues(virtualResult);
                    var virtualFieldValues = virtualResult.ToFieldAndValues();
                    // Copied into a list because the replace and append steps need a resizable
                    // collection.
                    var defaultValFields = new List<FieldAndValue>(Results);
                    foreach (var val in virtualFieldValues) {
                        var idx = defaultValFields.IndexOf(item => item.FieldId == val.FieldId);
                        if (idx > -1) {
                            // replace
                            defaultValFields[idx] = val;
                        }
                        else {
                            // add
                            defaultValFields.Add(val);
                        }
                    }
                    Results = defaultValFields.ToArray();
                }
            }
            catch(Exception ex) {
                // Every failure gets a message naming the info area and is passed with this
                // command to ThrowIfTransformed. If that returns, the bare throw rethrows the
                // original exception with its stack trace.
                var message = String.Format(CultureInfo.CurrentCulture,
                    "Failed to read default values for info area '{0}'.",
                    InfoArea.InfoAreaId);
                ex.ThrowIfTransformed(message, this);
                throw;
            }
        }

        /// <summary>
        /// Turns the Links list into the link record references the session expects, resolved
        /// against this info area.
        /// </summary>
        private update.Crm.Core.Contracts.LinkRecordReference[] BuildLinks() {
            return update.Crm.Links.LinkTools.BuildLinks(InfoArea, Links);
        }
    }
}
