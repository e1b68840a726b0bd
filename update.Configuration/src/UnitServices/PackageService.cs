/*
 * Serves package units by reading them through PackageTools instead of the entity hierarchy;
 * listing is allowed only for the Private scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Services.Maintenance;

namespace update.Configuration.UnitServices
{
	[UnitService(typeof(IPackageService), typeof(Package), UnitType.Package)]
	internal sealed class PackageService : UnitServiceBase<Package>, IPackageService
	{
		public PackageService()
			: base(UnitType.Package) { }

		public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
		{
			// The options are cast to UnitLookupScope; any scope other than Private throws
			// NotSupportedException.
			if ((UnitLookupScope)lookupOptions != UnitLookupScope.Private)
				throw new NotSupportedException("Getting packages is only supported for scope 'Private'.");
			// Each package read is cast to IUnitUid lazily, so a non-matching object would throw
			// only during enumeration.
			return PackageTools.ReadPackages(Configuration, false).Cast<IUnitUid>();
		}

		public override Package GetUnit(IUnitName unitName, UnitLookupOptions scope)
		{
			// The lookup scope is ignored; the package is read by name from this configuration.
			return PackageTools.ReadPackage(Configuration, unitName.UnitName);
		}
	}
}
