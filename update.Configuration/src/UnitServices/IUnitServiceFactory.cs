/*
 * Creates unit services and maps unit types to service contract types. Register links a contract
 * type, its implementation, a unit type Type and a UnitType value, so later calls can resolve an
 * instance from the contract type, from a unit type Type or from a UnitType value. The factory has
 * an init and dispose lifetime through IInitAndDisposableService.
 */
using System;
using update.Configuration.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;

namespace update.Configuration.UnitServices {
internal interface IUnitServiceFactory : IInitAndDisposableService {
	[NotNull]
	IUnitService CreateInstance([NotNull] Type contractType);

    [NotNull]
    IUnitService CreateInstanceByUnitType([NotNull] Type unitType);

	[NotNull]
	IUnitService CreateInstanceByUnitType(UnitType unitType);

	/// <summary>
	/// One call supplies all four keys, so every lookup route can use the same entry.
	/// </summary>
	void Register(Type contractType, Type implementingType, Type unitTypeType, UnitType unitType);

	/// <summary>
	/// The two overloads resolve the same contract type, one starting from a Type and one from a
	/// UnitType value.
	/// </summary>
	Type UnitTypeToContractType(Type unitTypeType);

	Type UnitTypeToContractType(UnitType unitType);
}
}
