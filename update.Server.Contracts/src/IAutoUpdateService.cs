namespace update.Server.Contracts
{
	using System;
	using System.Collections.Generic;

	using update.Lib.Contracts.Annotations;
	using update.Lib.Contracts.Services;

	/// <summary>
	/// The AutoUpdate service.
	/// </summary>
	public interface IAutoUpdateService : IInitAndDisposableService
	{
		/// <summary>
		/// Get updates list.
		/// </summary>
		/// <param name="existingVersions">
		/// The existing Versions.
		/// </param>
		/// <returns>
		/// The <see cref="IList"/>.
		/// </returns>
		[NotNull]
		IList<AutoUpdateInfo> GetUpdates(IList<AutoUpdateInfo> existingVersions);

		/// <summary>
		/// Get specified update.
		/// </summary>
		/// <param name="product"> The product.
		/// </param>
		/// <param name="version">
		/// The version.
		/// </param>
		/// <returns>
		/// The <see cref="AutoUpdateInfo"/>.
		/// </returns>
		AutoUpdateInfo GetUpdate(string product, Version version);
	}

}
