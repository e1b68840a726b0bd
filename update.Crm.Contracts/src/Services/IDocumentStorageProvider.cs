using System.IO;
using update.Crm.Core.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Dokument-Storage-Provider
	/// </summary>
	public interface IDocumentStorageProvider : IInitAndDisposableService
	{
		/// <summary>
		/// Läd ein Dokument
		/// </summary>
		DocumentInfoBase Load(string documentKey, Stream writer, ReadDocumentOptions options);

		/// <summary>
		/// Speichert ein Dokument
		/// </summary>
		DocumentInfoBase Save(string documentKey, Stream reader, StoreDocumentOptions options);
	}
}
