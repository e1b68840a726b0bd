/*
 * Registers, unregisters and looks up an enum Type per fixed catalog number; TryGet reports
 * absence through its bool result.
 */
using System;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services
{
	public interface IVerticalService : IInitAndDisposableService
	{
		void RegisterFixedCatalogEnumType(int catalogNo, Type enumType);

		void UnregisterFixedCatalogEnumType(int catalogNo);

		bool TryGetFixedCatalogEnumType(int catalogNo, out Type enumType);
	}
}
