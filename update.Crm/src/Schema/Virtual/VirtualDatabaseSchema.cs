/*
 * Keeps every virtual info area by its id and groups the areas under the base info area they map
 * onto. Definitions arrive through the Add overloads, from XML nodes or from code. Init then
 * initializes each base area with one shared VirtualInitializer, which reaches the ident fields.
 * It also registers an info-area service for each virtual id that has none, built from the base
 * area's service type. Lookups resolve either a virtual id or a base id to its BaseInfoArea, and
 * the static Current holds the instance in use.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml;
using JetBrains.Annotations;
using update.Crm.Contracts;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.Extensions;
using update.Crm.InfoAreaServices;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Reflection;

namespace update.Crm.Schema.Virtual
{
	internal sealed class VirtualDatabaseSchema
	{
		/// <summary>
		/// Sorted by virtual id with the default string comparer, so InfoAreas enumerates in that
		/// order; adding an id twice throws.
		/// </summary>
		private readonly SortedDictionary<string, VirtualInfoArea> _virtualInfoAreas = new SortedDictionary<string, VirtualInfoArea>();
		/// <summary>
		/// One entry per base id, created when the first virtual area that names it is added.
		/// </summary>
		private readonly Dictionary<string, BaseInfoArea> _baseInfoAreas = new Dictionary<string, BaseInfoArea>();

		public static VirtualDatabaseSchema Current { get; set; }

		/// <summary>
		/// True until the first virtual area is added, because every Add creates or reuses a base
		/// entry.
		/// </summary>
		public bool IsEmpty => _baseInfoAreas.Count == 0;

		public void Init([NotNull] IServiceLocator services)
		{
			try
			{
				var initializer = new VirtualInitializer(services);
				foreach (var infoArea in _baseInfoAreas.Values)
				{
					infoArea.Init(initializer);
				}
				RegisterInfoAreaServices(services);
			}
			catch (Exception ex)
			{
				// Any failure while initializing fields or registering services is rethrown as a
				// SchemaException that keeps the cause as its inner exception.
				throw new SchemaException("Failed to create schema for virtual info areas!", ex);
			}
		}

		public void Add(XmlNode node)
		{
			if (node == null)
				return;

			// Only direct children named "InfoArea" are read; other children are ignored, and a
			// null node does nothing.
			foreach (XmlNode child in node.ChildNodes)
				if (child.Name == "InfoArea")
					Add(new VirtualInfoArea(child));
		}

		public VirtualInfoArea Add(string infoAreaId, string baseInfoAreaId, string name = null)
		{
			var infoArea = new VirtualInfoArea(infoAreaId, baseInfoAreaId, name);
			Add(infoArea);
			return infoArea;
		}

		public void Add([NotNull] VirtualInfoArea infoArea)
		{
			// A duplicate virtual id throws here, before the base grouping is touched.
			_virtualInfoAreas.Add(infoArea.InfoAreaId, infoArea);

			BaseInfoArea baseInfoArea;
			if (!_baseInfoAreas.TryGetValue(infoArea.BaseInfoAreaId, out baseInfoArea))
			{
				baseInfoArea = new BaseInfoArea(infoArea.BaseInfoAreaId);
				_baseInfoAreas.Add(infoArea.BaseInfoAreaId, baseInfoArea);
			}
			baseInfoArea.Add(infoArea);
			// Back-link used by GetBaseInfoAreaOrDefault to map a virtual id to its base.
			infoArea.Base = baseInfoArea;
		}

		/// <summary>
		/// Throws KeyNotFoundException for an unknown id; TryGetInfoArea returns null instead.
		/// </summary>
		public VirtualInfoArea this[string infoAreaId] => _virtualInfoAreas[infoAreaId];

		public bool HasVirtualInfoAreas(string infoAreaId)
		{
			// Looks only at base ids: true when at least one virtual area maps onto the given id,
			// and false for a virtual id.
			return _baseInfoAreas.ContainsKey(infoAreaId);
		}

		[CanBeNull]
		public VirtualInfoArea TryGetInfoArea(string infoAreaId)
		{
			VirtualInfoArea result;
			return _virtualInfoAreas.TryGetValue(infoAreaId, out result) ? result : null;
		}

		public IEnumerable<VirtualInfoArea> InfoAreas
		{
			get
			{
				foreach (var value in _virtualInfoAreas.Values)
				{
					yield return value;
				}
			}
		}

		[CanBeNull]
		public BaseInfoArea GetBaseInfoAreaOrDefault(string infoAreaId)
		{
			if (infoAreaId == null)
			{
				throw new ArgumentNullException(nameof(infoAreaId));
			}

			BaseInfoArea baseInfoArea;
			// A base id is tried first, then a virtual id is mapped to its Base; an id matching
			// neither gives null.
			if (_baseInfoAreas.TryGetValue(infoAreaId, out baseInfoArea))
			{
				return baseInfoArea;
			}

			VirtualInfoArea virtualInfoArea;
			return _virtualInfoAreas.TryGetValue(infoAreaId, out virtualInfoArea) ? virtualInfoArea.Base : null;
		}

		[NotNull]
		public BaseInfoArea GetBaseInfoArea([update.Lib.Contracts.Annotations.NotNull]string infoAreaId)
		{
			var baseInfoArea = GetBaseInfoAreaOrDefault(infoAreaId);
			if (baseInfoArea == null)
			{
				throw new UnknownInfoAreaException(string.Format(CultureInfo.InvariantCulture, "Unknown info area '{0}'. The info area is not part of the virtual database schema.", infoAreaId));
			}
			return baseInfoArea;
		}

		/// <summary>
		/// Base areas with no service registration, or whose constructor's type is
		/// InfoAreaServiceBase itself, are skipped, so their virtual areas get no service from
		/// here. Any other base type must have a public (IServiceLocator, string) constructor. Each
		/// virtual id without its own registration then gets a creator that calls that constructor
		/// with the virtual id.
		/// </summary>
		private void RegisterInfoAreaServices([NotNull] IServiceLocator services)
		{
			var factory = services.Get<IServiceFactory>();

			foreach (var baseInfoArea in _baseInfoAreas.Values)
			{
				var baseInfoAreaId = InfoAreaTools.InfoAreaToServiceId(baseInfoArea.InfoAreaId);
				ServiceFactoryRegistration registration;
				if (!factory.TryGetRegistration(baseInfoAreaId, out registration))
				{
					continue;
				}

				var baseType = registration.Constructor.ReflectedType;
				if (baseType == null || baseType == typeof(InfoAreaServiceBase))
				{
					continue;
				}

				var parameters = new[] { typeof(IServiceLocator), typeof(string) };
				var baseClassInfoAreaConstructor = baseType.GetConstructor(parameters);
				if (baseClassInfoAreaConstructor == null)
				{
					throw new SchemaException(string.Format(CultureInfo.InvariantCulture, "Failed to use info area '{0}' as base-info area for virtual info areas! Type '{1}' does not implement the required constructor with parameters [IServiceLocator,string].", baseInfoArea.InfoAreaId, baseType.Name));
				}

				foreach (var virtualInfoArea in baseInfoArea.VirtualInfoAreas)
				{
					InstanceCreator<IInfoAreaService> createInstance;
					var virtualInfoAreaId = virtualInfoArea.InfoAreaId;
					var virtualServiceId = InfoAreaTools.InfoAreaToServiceId(virtualInfoAreaId);
					// An existing registration for a virtual id is left untouched, so a dedicated
					// service takes precedence over the base type.
					if (!factory.TryGetRegistration(virtualServiceId, out registration))
					{
						createInstance = ReflectionTools.BuildInstanceCreator<IInfoAreaService>(baseClassInfoAreaConstructor);
						factory.Register(new ServiceFactoryRegistration
						{
							Id = virtualServiceId,
							Constructor = baseClassInfoAreaConstructor,
							Scope = InfoAreaServiceBase.Scope,
							Creator = (object s, IFactoryRegistration r, object[] a) =>
								createInstance(a[0], virtualInfoAreaId)
						});
					}
				}
			}
		}
	}
}
