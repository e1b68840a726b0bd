/*
 * Sets the status description on an HTTP response.
 */
using System.Web;

namespace update.Server.Web.Interfaces
{
	interface IHttpResponseExtensions
	{
		void SetStatusDescription(HttpResponseBase response, string description);
	}
}
