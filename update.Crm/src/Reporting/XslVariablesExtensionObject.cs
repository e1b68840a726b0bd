/*
 * Gives XSL transformations two lookups for a named variable, its description and its value, each
 * resolved lazily and remembered by the instance. A private dictionary keyed by exact name holds
 * one Variable entry per name. GetVariable creates that entry on first use, and both public
 * methods write their results back into it. Description reads one record from an info area
 * filtered on the name, while Value asks the variable service. The cache lives as long as the
 * instance and is never cleared.
 */
namespace update.Crm.Reporting {
    #region Imports

    using System.Collections.Generic;
    using Contracts.Services;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Annotations;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using Extensions;
    using Filters;

    #endregion

    [Export(Name = @"ReportExtensions/Variables", Scope = @"$transient")]
    public sealed class XslVariablesExtensionObject {
        #region Fields

        private readonly IServiceLocator _services;
        /// <summary>
        /// Ordinal comparison: "Foo" and "foo" get separate entries and separate lookups.
        /// </summary>
        private readonly IDictionary<string, Variable> _variables = new Dictionary<string, Variable>(System.StringComparer.Ordinal);
        private readonly IVariableService _variablesService;

        #endregion

        #region Construction

        public XslVariablesExtensionObject([NotNull] IServiceLocator services) {
            if (services == null) {
                throw new System.ArgumentNullException("services");
            }
            this._services = services;

            this._variablesService = services.Get<IVariableService>();
        }

        #endregion

        #region Public Interface

        public string Description(string variableName) {
            var variable = this.GetVariable(variableName);
            // A non-null Text means an earlier call already resolved it, including to string.Empty
            // when no record was found, so the query runs at most once per name.
            if (variable.Text != null) {
                return variable.Text;
            }

            var record = this._services.FromInfoArea("Z5")
                .Where(Filter.Equals(4, variableName))
                .Select(new[] { 12 })
                .ExecuteSingle();
            // Storing string.Empty instead of null for a missing record marks the name as
            // resolved, so the check above stops a repeat query.
            variable.Text = record == null ? string.Empty : record.Get(12);

            return variable.Text;
        }

        public string Value(string variableName) {
            var variable = this.GetVariable(variableName);
            // GotValue, not a null check, marks the lookup as done, because the service may return
            // null and leave Value null; such a name is still not queried again.
            if (variable.GotValue) {
                return variable.Value ?? string.Empty;
            }

            var v = this._variablesService.GetVariableValue(variableName);
            if (v != null) {
                variable.Value = v.Value;
            }
            variable.GotValue = true;
            return variable.Value ?? string.Empty;
        }

        #endregion

        #region Implementation Deails

        /// <summary>
        /// Never returns null: an unknown name gets a fresh empty entry, which is added to the
        /// dictionary before it is returned.
        /// </summary>
        [NotNull]
        private Variable GetVariable(string variableName) {
            Variable result;
            if (this._variables.TryGetValue(variableName, out result)) {
                return result;
            }
            result = new Variable();
            this._variables.Add(variableName, result);
            return result;
        }

        #endregion

        #region Nested Types

        private class Variable {
            public string Text { get; set; }
            public string Value { get; set; }
            public bool GotValue { get; set; }
        }

        #endregion
    }
}
