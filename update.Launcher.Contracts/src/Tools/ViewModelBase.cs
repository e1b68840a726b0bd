using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace update.Launcher.Contracts.Tools
{
    /// <summary>
    /// View-model base that raises property change notifications and stores validation errors per
    /// property name for WPF binding.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo
    {
        /// <summary>
        /// Keys ignore case, so "Name" and "name" share one error list; a null key throws, so
        /// entity-level errors need String.Empty, not null.
        /// </summary>
        private readonly IDictionary<string, IList<string>> _errors
            = new Dictionary<string, IList<string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event for the specified property.
        /// </summary>
        /// <remarks>
        /// The WPF binding engine will invoke the setter of a property, but will only bother
        /// looking for changes once the setter has returned. If the value of a property is
        /// calculated from other properties, the consumer may not be aware of the change.
        /// In that specific case, this method is called on the "master" property and it will
        /// in turn call this method for the calculated properties.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        protected void RaisePropertyChanged(string propertyName)
        {
            // The null check keeps the raise from failing when no handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raised when a property on this object has a new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the validation errors for a specified property or for the entire entity.
        /// </summary>
        /// <param name="propertyName"> The name of the property to retrieve validation errors for, or null or String.Empty to retrieve
        ///     entity-level errors. </param>
        /// <returns> The validation errors for the property or entity. </returns>
        public IEnumerable GetErrors(string propertyName)
        {
            IList<string> errors;
            // A property with no stored errors yields an empty array, never null, so a binding can
            // enumerate the result without a check.
            if (!_errors.TryGetValue(propertyName ?? String.Empty, out errors))
            {
                return new string[0];
            }
            return errors;
        }

        /// <summary>
        /// Gets a value indicating whether the entity has validation errors.
        /// </summary>
        /// <value>
        /// If true the entity currently has validation errors, otherwise false.
        /// </value>
        public bool HasErrors
        {
            // Any key that is present counts as an error, even one that holds an empty list.
            get { return _errors.Count > 0; }
        }

        /// <summary>
        /// Occurs when the validation errors have changed for a property or for the entire entity.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Set the error for a property or for the entire entity.
        /// </summary>
        /// <param name="propertyName">
        /// The name of the property used to associate the error information with, or null or String.Empty to associate the information with the entire entity.
        /// </param>
        /// <param name="errors">
        /// The error information to associate with the property or entity, or null to remove the error information.
        /// </param>
        protected void SetError(string propertyName, IList<string> errors)
        {
            propertyName = propertyName ?? String.Empty;
            if (errors == null)
            {
                // Removing a key that was never set returns early, so ErrorsChanged is raised only
                // when the stored state really changed.
                if (!_errors.Remove(propertyName))
                {
                    return;
                }
            }
            else
            {
                // The list is stored as given, not copied, so later changes the caller makes to it
                // show up here without an event.
                _errors[propertyName] = errors;
            }
            // Raised after the dictionary is updated, so handlers that call GetErrors see the new
            // state.
            OnErrorsChanged(propertyName);
        }

        /// <summary>
        /// Clears any previously set error for a property.
        /// </summary>
        /// <param name="propertyName"> The name of the property to clear any previously set errors for, or null or String.Empty to clear any errors associated with
        ///     the entire entity. </param>
        protected void ClearError(string propertyName)
        {
            // Passing null means remove; this is the only path that deletes an entry.
            SetError(propertyName, null);
        }

        /// <summary>
        /// Raises the <see cref="ErrorsChanged" /> event for the specified property or for the entire entity.
        /// </summary>
        /// <param name="propertyName">The name of the property to raise change notifications for, or String.Empty for the entire entity.</param>
        protected virtual void OnErrorsChanged(string propertyName)
        {
            if (ErrorsChanged != null)
            {
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }
    }
}
