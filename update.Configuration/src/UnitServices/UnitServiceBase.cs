/*
 * Provides the shared plumbing for unit services that turn configuration entities into units. Init
 * calls store a service locator and an optional explicit configuration. Configuration then
 * resolves from the explicit value or the session taken from the locator. GetUnit and GetUnits
 * route through GetUnitInternal, which the generic subclass overrides to call its typed GetUnit,
 * so callers using either type reach the same subclass lookup. The same routing lets
 * GetDependentUnits reach the subclass override. The base also builds uids stamped with the
 * current configuration and writes units as XML through a DataContractSerializer.
 */
namespace update.Configuration.UnitServices
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml;

    using update.Configuration.Contracts;
    using update.Configuration.Contracts.Services;
    using update.Configuration.Entities;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;

    internal abstract class UnitServiceBase : IInitAndDisposableService, IUnitService, IInitWithConfig
    {
        /// <summary>
        /// Only set by Dispose; nothing else in this class reads it.
        /// </summary>
        private bool _isDisposed;        
        private IConfiguration _config;
        private IConfigurationSession _session;

        protected UnitServiceBase()
        {
        }

        protected UnitServiceBase(UnitType unitType)
        {
            this.UnitType = unitType;
        }

        protected DataContractSerializer Serializer { get; set; }

        /// <summary>
        /// A configuration set through Init(Configuration) wins over the session's configuration;
        /// with neither, every access throws InvalidOperationException.
        /// </summary>
        public IConfiguration Configuration
        {
            get
            {
                if (_config != null)
                {
                    return _config;
                }
                else if (_session != null)
                {
                    return _session.Configuration;
                }
                else
                {
                    throw new InvalidOperationException("The unit service is called without a valid session.");
                }
            }

            private set
            {
                _config = value;
            }
        }

        public IServiceLocator Services { get; private set; }

        public virtual void Init(Configuration config)
        {
            if (config == null)
            {
                throw new ArgumentNullException("config");
            }

            this.Configuration = config;
            this.Services.TryGet<IConfigurationSession>();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Stores the locator and caches the IConfigurationSession it provides, which may be
        /// absent; Configuration falls back to that session.
        /// </summary>
        public virtual void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            this.Services = services;
            _session = this.Services.TryGet<IConfigurationSession>();
        }

        public UnitType UnitType { get; private set; }

        /// <summary>
        /// The default yields no uids, so GetUnits yields nothing unless a subclass overrides this.
        /// </summary>
        public virtual IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
        {
            yield break;
        }

        /// <summary>
        /// Builds lazily, one unit per uid, and silently skips uids whose unit resolves to null.
        /// </summary>
        public IEnumerable<UnitBase> GetUnits(UnitLookupOptions lookupOptions)
        {
            var uids = GetUnitUids(lookupOptions);

            foreach (var uid in uids)
            {
                var unit = GetUnit(uid, lookupOptions);

                if (unit != null)
                {
                    yield return unit;
                }
            }
        }
        
        public virtual bool HasUnit(IUnitName unitName, UnitLookupOptions scope)
        {
            return GetUnit(unitName, scope) != null;
        }
        
        /// <summary>
        /// Not virtual; subclasses change the lookup by overriding GetUnitInternal.
        /// </summary>
        public UnitBase GetUnit(IUnitName unitName, UnitLookupOptions scope)
        {
            return GetUnitInternal(unitName, scope);
        }

        /// <summary>
        /// Resolves the unit across the configuration hierarchy before asking for its dependencies;
        /// subclass overrides may return null for a missing unit.
        /// </summary>
        public IEnumerable<IUnitName> GetDependentUnits(IUnitName unitName)
        {
            var unit = GetUnit(unitName, UnitLookupOptions.ConfigurationHierarchy);
            return GetDependentUnits(unit);
        }

        public virtual IEnumerable<IUnitName> GetDependentUnits(UnitBase unit)
        {
            yield break;
        }

        public void WriteUnitXml(XmlWriter writer, UnitBase unit)
        {
            if (unit == null)
            {
                return;
            }

            // The serializer is created on the first call from that unit's runtime type and reused
            // on every later call.
            if (this.Serializer == null)
            {
                this.Serializer = new DataContractSerializer(unit.GetType());
            }

            this.Serializer.WriteObject(writer, unit);
        }

        /// <summary>
        /// Every command type is unsupported unless a subclass overrides this.
        /// </summary>
        public virtual T CreateCommand<T>() where T : IUnitCommand
        {
            throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Command '{0}' is not supported for unit type '{1}'", typeof(T).Name, this.UnitType));
        }

        /// <summary>
        /// Matching is case-insensitive; Enum.Parse throws for a name that is not a UnitType
        /// member.
        /// </summary>
        public static UnitType ToUnitType(string unitTypeName)
        {
            return (UnitType)Enum.Parse(typeof(UnitType), unitTypeName, true);
        }

        protected virtual UnitBase GetUnitInternal(IUnitName unitName, UnitLookupOptions scope)
        {
            return null;
        }

        protected virtual void Dispose(bool isDisposing)
        {
            // Runs its body at most once and only for explicit disposal, not from a finalizer.
            if (_isDisposed || !isDisposing)
            {
                return;
            }

            _isDisposed = true;
        }

        protected IUnitUid CreateUnitUid(string name)
        {
            return CreateUnitUid(name, null);
        }

        protected IUnitUid CreateUnitUid(string name, string subName)
        {
            // UnitId is always -1 here; only the configuration id and name identify where the unit
            // lives.
            var res = new UnitUid { UnitType = this.UnitType, UnitName = name, UnitSubName = subName, UnitId = -1 };

            if (this.Configuration != null)
            {
                res.ConfigurationId = this.Configuration.Id;
                res.ConfigurationName = this.Configuration.Name;
            }

            return res;
        }

        protected IEnumerable<IUnitUid> NamesToUids(IEnumerable<string> names)
        {
            return names.Select(name => this.CreateUnitUid(name));
        }

        protected IEnumerable<IUnitUid> ToUids(IEnumerable<IEntity> entities)
        {
            return entities.Select(e => this.CreateUnitUid(e.Name));
        }

        private class UnitUid : IUnitUid
        {
            public UnitType UnitType { get; set; }

            public string UnitName { get; set; }

            public string UnitSubName { get; set; }

            public string ConfigurationName { get; set; }

            public int ConfigurationId { get; set; }

            public int UnitId { get; set; }
        }
    }

    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Reviewed. Suppression is OK here.")]
    internal abstract class UnitServiceBase<TUnit> : UnitServiceBase, IUnitService<TUnit> where TUnit : UnitBase, new()
    {
        protected UnitServiceBase(UnitType unitType)
            : base(unitType)
        {
        }

        public IEnumerable<IUnitName> GetDependentUnits(TUnit unit)
        {
            return this.GetDependentUnits((UnitBase)unit);
        }

        public void WriteUnitXml(XmlWriter writer, TUnit unit)
        {
            base.WriteUnitXml(writer, unit);
        }

        /// <summary>
        /// Same lazy uid-to-unit flow as the base GetUnits, but yields TUnit.
        /// </summary>
        public virtual IEnumerable<TUnit> GetUnits(UnitLookupOptions lookupOptions)
        {
            var uids = GetUnitUids(lookupOptions);

            foreach (var uid in uids)
            {
                var unit = GetUnit(uid, lookupOptions);

                if (unit != null)
                {
                    yield return unit;
                }
            }
        }

        /// <summary>
        /// Subclasses override this; the default null makes HasUnit false and GetUnits empty.
        /// </summary>
        public virtual TUnit GetUnit(IUnitName unitName, UnitLookupOptions scope)
        {
            return null;
        }

        public virtual bool HasUnit(IUnitName unitName, UnitLookupOptions scope)
        {
            return GetUnit(unitName, scope) != null;
        }

        protected override UnitBase GetUnitInternal(IUnitName unitName, UnitLookupOptions scope)
        {
            return this.GetUnit(unitName, scope);
        }
    }
}
