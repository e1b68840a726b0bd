/*
 * Builds unit services on demand from registrations kept in three maps, all pointing at the same
 * Registration objects: one keyed by contract type, one by unit class and one by the UnitType enum
 * value. Register checks for a parameterless constructor of the implementing type at registration
 * time and stores a creator delegate, so each CreateInstance call only looks up a map and invokes
 * that delegate, giving a new instance per call. Lookups by unit class return null on a miss,
 * while lookups by contract type or enum value throw NotSupportedException. Unregister removes a
 * registration from the secondary maps only while it is still their current entry. Dispose clears
 * and drops all maps.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using update.Configuration.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Logging;

#endregion

namespace update.Configuration.UnitServices
{
    /// <summary>
    /// This class is a factory for unit services.
    /// </summary>
    [Export(typeof(IUnitServiceFactory))]
    internal class UnitServiceFactory : IUnitServiceFactory
    {
        #region Types

        /// <summary>
        /// Wraps the parameterless constructor of an implementing type so that a missing
        /// constructor is reported when the type is registered, not when a service is first
        /// requested.
        /// </summary>
        private class ReflectionCreator
        {
            #region Fields

            private readonly ConstructorInfo _constructor;

            #endregion

            #region Constructors and Destructor

            public ReflectionCreator(Type key, Type type)
            {
                if (null == key)
                {
                    throw new ArgumentNullException("key");
                }
                if (null == type)
                {
                    throw new ArgumentNullException("type");
                }

                // Public and non-public instance constructors both qualify, and the empty Type
                // array selects only the one without parameters. A class with only constructors
                // that take arguments ends up here as null.
                _constructor = type.GetConstructor(
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.CreateInstance,
                    null,
                    new Type[0],
                    null);
                // The message names both the contract key and the implementing type's full name,
                // so the failing registration can be found in the log or exception.
                if (null == _constructor)
                {
                    throw new ArgumentException(
                        string.Format(
                            CultureInfo.InvariantCulture,
                            "Unit service '{0}' ({1}) does not implement the required parameterless constructor.",
                            key,
                            type.FullName));
                }
            }

            #endregion

            #region Public Methods and Operators

            /// <summary>
            /// Each call invokes the constructor again, so every request gets a new object. The
            /// 'as' cast yields null if the constructed type does not implement IUnitService.
            /// </summary>
            public IUnitService CreateInstance()
            {
                return _constructor.Invoke(null) as IUnitService;
            }

            #endregion
        }

        /// <summary>
        /// One entry shared by all three maps, so the three lookups agree on the same implementing
        /// type and creator.
        /// </summary>
        private class Registration
        {
            #region Properties

            public Type ContractType { get; set; }
            public UnitType UnitType { get; set; } 
            public Type UnitTypeType { get; set; }
            public Type ImplementingType { get; set; }
            public UnitServiceCreatorCallback Creator { get; set; }

            #endregion
        }

        /// <summary>
        /// Parameterless factory stored in Registration.Creator; Register binds it to
        /// ReflectionCreator.CreateInstance.
        /// </summary>
        public delegate IUnitService UnitServiceCreatorCallback();

        #endregion

        private bool _isDisposed;
        /// <summary>
        /// Primary map from contract type to registration; Unregister and Dispose treat it as the
        /// authoritative set, and a second registration for the same contract type replaces the
        /// first.
        /// </summary>
        [SuppressMessage("CodeFlow", "CF0003")]
        private IDictionary<Type, Registration> _registrations = new Dictionary<Type, Registration>();
        /// <summary>
        /// Map from unit class to registration; the last registration made for a given unit class
        /// wins.
        /// </summary>
        [SuppressMessage("CodeFlow", "CF0003")]
        private IDictionary<Type, Registration> _registrationByUnitTypeType = new Dictionary<Type, Registration>();
        /// <summary>
        /// Map from UnitType enum value to registration; the last registration made for a given
        /// value wins.
        /// </summary>
        [SuppressMessage("CodeFlow", "CF0003")]
        private IDictionary<UnitType, Registration> _registrationByUnitType = new Dictionary<UnitType, Registration>();

        #region IUnitServiceFactory Members

        /// <summary>
        /// Unlike the other lookups, a miss here is not an error: registration stays null and the
        /// shared helper returns null.
        /// </summary>
        public IUnitService CreateInstanceByUnitType(Type unitType)
        {
                Registration registration;
                _registrationByUnitTypeType.TryGetValue(unitType, out registration);
                return CreateInstance(registration);
        }

        /// <summary>
        /// A miss throws NotSupportedException naming the enum value.
        /// </summary>
        public IUnitService CreateInstanceByUnitType(UnitType unitType)
        {
            Registration registration;
            if (!_registrationByUnitType.TryGetValue(unitType, out registration))
            {
                throw new NotSupportedException(String.Format(CultureInfo.InvariantCulture, "Failed to create unit service for unit type '{0}'! No unit service is available for this unit type.", unitType));
            }
            return CreateInstance(registration);
        }

        /// <summary>
        /// A miss throws NotSupportedException naming the contract type's short name.
        /// </summary>
        public IUnitService CreateInstance([NotNull] Type contractType)
        {
            if (contractType == null) throw new ArgumentNullException("contractType");

            Registration registration;
            if (!_registrations.TryGetValue(contractType, out registration))
            {
                throw new NotSupportedException(
                    String.Format(
                        CultureInfo.InvariantCulture,
                        "Failed to create unit service for type '{0}'! No unit service is available for this type.",
                        contractType.Name));
            }

            return CreateInstance(registration);
        }

        /// <inheritdoc />
        public void Register(Type contractType, Type implementingType, Type unitTypeType, UnitType unitType)
        {
            if (contractType == null) throw new ArgumentNullException("contractType");
            if (implementingType == null) throw new ArgumentNullException("implementingType");
            // For example, contractType IWizardStepService, implementingType WizardStepService,
            // unitTypeType WizardStep and unitType UnitType.WizardStep make all three lookups, by
            // IWizardStepService, by typeof(WizardStep) and by UnitType.WizardStep, create a new
            // WizardStepService. ReflectionCreator is built before any map is touched, so a
            // missing constructor leaves the maps unchanged.
            Register(contractType, new Registration
            {
                ContractType = contractType,
                ImplementingType = implementingType,
                UnitType = unitType,
                UnitTypeType = unitTypeType,
                Creator = new ReflectionCreator(contractType, implementingType).CreateInstance
            });
        }

        /// <summary>
        /// Returns null when no registration exists for the unit class.
        /// </summary>
        public Type UnitTypeToContractType(Type unitTypeType)
        {
            Registration registration;
            return !_registrationByUnitTypeType.TryGetValue(unitTypeType, out registration) ? null : registration.ContractType;
        }

        /// <summary>
        /// Returns null when no registration exists for the enum value.
        /// </summary>
        public Type UnitTypeToContractType(UnitType unitType)
        {
            Registration registration;
            return !_registrationByUnitType.TryGetValue(unitType, out registration) ? null : registration.ContractType;
        }

        public bool Unregister(Type contractType, Type implementingType)
        {
            if (contractType == null) throw new ArgumentNullException("contractType");
            if (implementingType == null) throw new ArgumentNullException("implementingType");
            Registration registration;
            // An unknown contract type returns false without changing any map.
            if (!_registrations.TryGetValue(contractType, out registration) || (registration == null))
            {
                return false;
            }

            // The registration is also removed from the unit type and unit class maps where it is
            // still the current entry.
            if ((registration.ImplementingType != implementingType) || !_registrations.Remove(contractType))
            {
                return false;
            }

            Registration other;
            // A later Register for the same unit class or enum value replaces that map entry, so
            // the reference comparison keeps the newer registration from being dropped when an
            // older contract is removed.
            if ((registration.UnitTypeType != null) && _registrationByUnitTypeType.TryGetValue(registration.UnitTypeType, out other) && (other == registration))
            {
                _registrationByUnitTypeType.Remove(registration.UnitTypeType);
            }
            if (_registrationByUnitType.TryGetValue(registration.UnitType, out other) && (other == registration))
            {
                _registrationByUnitType.Remove(registration.UnitType);
            }

            return true;
        }
      
        #endregion

        #region IInitAndDisposableService Members

        /// <inheritdoc />
        public void Init(IServiceLocator services) { }

        /// <summary>
        /// Dispose object. 
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Called when object is disposed of..
        /// </summary>
        /// <param name="isDisposing">Disposing flag.</param>
        protected virtual void Dispose(bool isDisposing)
        {
            // Repeated calls do nothing once disposed. When called with false, nothing is released
            // and the flag stays unset.
            if (_isDisposed) return;
            if (!isDisposing) return;

            // Only the primary map is cleared; the other two are just dropped, since they hold the
            // same Registration objects.
            if (_registrations != null)
            {
                _registrations.Clear();
                _registrations = null;
                _registrationByUnitType = null;
                _registrationByUnitTypeType = null;
            }

            _isDisposed = true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a unit service using the specified registration.
        /// </summary>
        /// <param name="registration">The registration.</param>
        /// <returns>The unit service, or null if there is no registration.</returns>
        private static IUnitService CreateInstance(Registration registration)
        {
            // A null registration, which only the unit-class lookup passes in, gives null instead
            // of calling a creator.
            return registration != null ? registration.Creator() : null;
        }

        /// <summary>
        /// Registers the specified registration.
        /// </summary>
        /// <param name="contractType">The contract type.</param>
        /// <param name="registration">The registration.</param>
        private void Register(Type contractType, Registration registration)
        {
            // All three maps are overwritten without a check, so re-registering any key replaces
            // the earlier entry.
            _registrations[contractType] = registration;
            _registrationByUnitTypeType[registration.UnitTypeType] = registration;
            _registrationByUnitType[registration.UnitType] = registration;

            Log log = Log.Current;
            // The log level is checked first so the type names are never formatted when Info is
            // not logged.
            if (!log.IsLogged(LogFacilities.Default, LogLevel.Info)) return;
            if (registration.ImplementingType != null)
            {
                string implementingTypeName = registration.ImplementingType.FullName;
                // Implementing types whose full name starts with "update." are not logged; only
                // other implementations produce an Info line.
                if (implementingTypeName != null && implementingTypeName.StartsWith("update.", StringComparison.CurrentCulture)) return;
                log.Info(
                    LogFacilities.Default,
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "The info area service for '{0}' is implemented by '{1}'.",
                        contractType.FullName,
                        implementingTypeName));
                return;
            }

            // Reached only for registrations with no implementing type; the creator delegate's
            // declaring class and method name describe the implementation instead.
            string creatorClass = registration.Creator.Method.DeclaringType.FullName;
            if (creatorClass != null && creatorClass.StartsWith("update.", StringComparison.CurrentCulture)) return;
            log.Info(
                LogFacilities.Default,
                string.Format(
                    CultureInfo.InvariantCulture,
                    "The info area service for '{0}' is implemented by the class created using method '{1}.{2}'.",
                    contractType.FullName,
                    creatorClass,
                    registration.Creator.Method.Name));
        }
        #endregion
    }
}
