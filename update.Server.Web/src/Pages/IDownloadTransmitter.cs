/*
 * Is initialized with a download request, then transmits the data for one auto-update entry.
 */
using System.Web;
using update.Server.Contracts;
using update.Web.Base.Contracts.Services;

namespace update.Server.Web.Pages
{
	public interface IDownloadTransmitter
	{
		void Initialize(DownloadRequest downloadRequest);
		void TransmitData(AutoUpdateInfo autoUpdateInfo);
	}
}
