using System;
using update.Configuration.Contracts.Validation;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Validation.Validators
{
    /// <summary>
    /// Basisklasse für die Prüfung der Konfigurationsdaten auf fehlerhafte oder problematische Einstellungen.
    /// </summary>
    internal abstract class ValidatorBase : IValidator
    {
        #region Fields

        /// <summary>
        /// Never null after construction, because the constructor rejects a null context.
        /// </summary>
        private readonly ValidationContext _context;
        #endregion

        #region Properties

        /// <summary>
        /// Ruft den Kontext ab, in dem die Validierungslogik läuft.
        /// </summary>
        protected ValidationContext Context
        {
            get
            {
                return _context;
            }
        }

        /// <summary>
        /// Gets the configuration identifier.
        /// </summary>
        protected int ConfigId
        {
            get
            {
                return _context.ConfigId;
            }
        }

        /// <summary>
        /// Gets the vertical identifier.
        /// </summary>
        protected int VerticalId
        {
            get
            {
                return _context.VerticalId;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Erstellt eine neue Instanz der ValidatorBase-Klasse.
        /// </summary>
        /// <param name="context">Der Kontext, in dem die Validierungslogik läuft.</param>
        protected ValidatorBase([NotNull]ValidationContext context)
        {
            // Fails at once, so derived validators can use Context, ConfigId and VerticalId
            // without checking for null.
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            _context = context;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Prüft die vorhandenen Konfigurationsdaten auf fehlerhafte oder problematische Einstellungen.
        /// </summary>
        /// <returns>
        /// Alle <see cref="ValidationIssue"/>-Objekte der Prüfung an.
        /// </returns>
        public abstract System.Collections.Generic.IEnumerable<ValidationIssue> Validate();

        /// <summary>
        /// Löscht das angegebene <see cref="ValidationIssue"/>-Objekt.
        /// </summary>
        /// <param name="issue">Das zu löschende <see cref="ValidationIssue"/>-Objekt.</param>
        public virtual void Delete(ValidationIssue issue)
        {
            // By default no issue can be deleted. Validators that support deleting must override
            // this.
            throw new InvalidOperationException("Unable to delete the issue '" + issue.IssueId + "'");
        }
        #endregion
    }
}
